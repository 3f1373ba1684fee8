/*
 * Serializable list of entries, each holding one uniqueEntityID string.
 */
using System.Collections.Generic;

[System.Serializable]
public class StatCheckSuccessEntities
{
    public List<StatCheckSuccessEntity> successEntities;
}
[System.Serializable]
public class StatCheckSuccessEntity
{ 
    public string uniqueEntityID;
}
