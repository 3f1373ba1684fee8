/*
 * Each JuryFloat adds itself to a shared static list in Awake, so other code can reach every
 * instance without searching the scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class JuryFloat : MonoBehaviour
{
    public float GWValue;
    public int index;
    public int place;
    public static List<JuryFloat> allJuryFloats;
    private void Awake()
    {
        if (allJuryFloats == null)
            allJuryFloats = new List<JuryFloat>();
        allJuryFloats.Add(this);
    }
}
