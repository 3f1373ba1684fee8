/*
 * Pairs an argument ID with four rows of two colors and four rates.
 */
using UnityEngine;

public class ArgumentColorAsset
{
    public string uniqueArgumentID;
    public Color[,] colors;
    public float[] rates;

    public ArgumentColorAsset()
    {
        uniqueArgumentID = string.Empty;
        colors = new Color[4, 2];
        rates = new float[4];
    }
}
