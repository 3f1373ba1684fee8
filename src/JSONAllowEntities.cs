/*
 * Serializable allow rules for one case. Each subject lists object names, group IDs and integer
 * isPassed values.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class JSONAllowEntities
{
    public string CaseName;
    public List<JSONAllow> allows;
}[System.Serializable]
public class JSONAllow
{
    public string SubjectName;
    public List<string> ObjectNames;
    public List<int> GroupIDs;
    public List<int> isPassed;
}
