/*
 * Restrict rules with the same shape as the allow rules: a case name and, for each subject, object
 * names, group IDs and isPassed integers.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class JSONRestrictEntities
{
    public string CaseName;
    public List<JSONRestrict> restricts;
}
[System.Serializable]
public class JSONRestrict
{
    public string SubjectName;
    public List<string> ObjectNames;
    public List<int> GroupIDs;
    public List<int> isPassed;

}
