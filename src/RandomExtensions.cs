/*
 * Shuffles an array in place with Fisher-Yates. Arrays of length 0 or 1 are left as they are.
 */
using System;

internal static class RandomExtensions
{
    public static void Shuffle<T>(this System.Random rng, T[] array)
    {
        int n = array.Length;
        while (n > 1)
        {
            // Next gets n before it drops, so k is between 0 and the new n, and slot n swaps with
            // itself or an earlier slot.
            int k = rng.Next(n--);
            T temp = array[n];
            array[n] = array[k];
            array[k] = temp;
        }
    }
}
