/*
 * Serializable data for contact checks, nested three deep: a binding lists groups, and each group
 * lists rules made of a Contact string with integer min and max bounds.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class ContactCheckRuleEntity
{
    public string Contact;
    public int minVal;
    public int maxVal;
}

[System.Serializable]
public class ContactCheckRuleGroupBindingEntity
{
    public List<ContactCheckRuleGroupEntity> contactChekRuleGroups;
    public string bindingType;
}[System.Serializable]
public class ContactCheckRuleGroupEntity
{
    public List<ContactCheckRuleEntity> contactCheckRules;
    public string bindingType;
}
