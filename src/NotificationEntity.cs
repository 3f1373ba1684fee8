/*
 * Holds one notification's title, text and read state, unread by default.
 */
using System;
using UnityEngine;

[Serializable]
public class NotificationEntity
{
    public string title;
    public string description;
    public bool isRead = false;
}
