/*
 * A serializable MonoBehaviour, so it lives on a GameObject, holding a list of notifications.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class NotificationsEntity : MonoBehaviour
{
    public List<NotificationEntity> notifications;
}
