/*
 * Serializable data for named argument variants: each entry carries a list of text variations and
 * five float lists, and a wrapper object holds the entries.
 */
using System.Collections.Generic;

[System.Serializable]
public class ArgumentVariationEntity
{
    public string uniqueName;
    public List<string> textVariations;

    public List<float> careHarmVariations;
    public List<float> fairnessCheationgVariations;
    public List<float> loyaltyBetrayalVariations;
    public List<float> authoritySubversionVariations;
    public List<float> sanctityDegredationVariations;
}

[System.Serializable]
public class ArgumentVariationsEntity
{
    public List<ArgumentVariationEntity> variations;
}
