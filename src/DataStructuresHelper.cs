/*
 * Static random helpers: Shuffle reorders a string array in place, and RandomNumbers recursively
 * fills a float array with values that add up to sum.
 */
using UnityEngine;

public class DataStructuresHelper
{
    public static void Shuffle(ref string[] texts) {
        for (int i = 0; i < texts.GetLength(0); i++) {
            string imgReference = texts[i];
            // The int overload of Random.Range excludes its upper bound, so slot i swaps with
            // itself or a later slot.
            int randomIndex = Random.Range(i, texts.GetLength(0));
            texts[i] = texts[randomIndex];
            texts[randomIndex] = imgReference;
        }
    }

    public static void RandomNumbers(float lowerBound, float upperBound, float sum, int index, ref float[] numbers) {
        int j = index + 1;
        if (j == numbers.Length) {
            numbers[index] = sum;
            return;
        }
        int k = numbers.Length - j;
        float max = lowerBound * k;
        float min = upperBound * k;
        // E.g. two slots, bounds 0..10, sum 12: slot 0 draws from 2..10, say 5, and the last slot
        // takes the remaining 7.
        float min2 = Mathf.Max(lowerBound, sum - min);
        float max2 = Mathf.Min(upperBound, sum - max);
        numbers[index] = Random.Range(min2, max2);
        RandomNumbers(min2, max2, (sum - numbers[index]), j, ref numbers);
    }


}
