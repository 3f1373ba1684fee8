/*
 * Serializable stat check data with the same three levels as the contact checks: binding, groups
 * and rules. Here each rule has float bounds and a modifier.
 */
using System.Collections.Generic;

[System.Serializable]
public class StatCheckRuleEntity
{
    public string stat;
    public float minVal;
    public float maxVal;
    public float modifier;
}
[System.Serializable]
public class StatCheckRuleGroupBindingEntity
{
    public List<StatCheckRuleGroupEntity> StatCheckRuleGroups;
    public string bindingType;
}
[System.Serializable]
public class StatCheckRuleGroupEntity
{
    public List<StatCheckRuleEntity> StatChecks;
    public string bindingType;
}
