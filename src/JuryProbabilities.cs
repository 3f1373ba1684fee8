/*
 * Plain record of one juror's agree and convert probabilities plus a goodwill range.
 */
using UnityEngine;

public class JuryProbabilities
{
    public int juryIndex;

    public float AgreeProbability;
    public float ConvertProbability;
    public Vector2 GoodwillRange;
}
