/*
 * Serializable wrapper that holds a list of MailEntity items.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class MailsEntity
{
    public List<MailEntity> mails;
}
