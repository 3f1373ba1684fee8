/*
 * Holds one mail item's data for serialization, unread by default.
 */
using System;
using UnityEngine;

[Serializable]
public class MailEntity
{
    public string caseName;
    public string entityUniqueID;
    public string arrivedAt;
    public bool isRead = false;
}
