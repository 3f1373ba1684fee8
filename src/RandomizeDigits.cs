/*
 * Makes the Text on this object flicker with a new 35-character string of random 0s and 1s at
 * random intervals while the component is enabled; OnEnable starts the coroutine and OnDisable
 * stops it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RandomizeDigits : MonoBehaviour
{
    private Text textComp;

    bool startUpdating = false;
    private Coroutine printRoutine;

    private void Awake() 
    {
        textComp = GetComponent<Text>();
    }

    private void OnEnable() 
    {
        startUpdating = true;
        printRoutine = StartCoroutine(WaitAndPrint());
    }

    private void OnDisable() 
    {
        startUpdating = false;
        if (printRoutine != null)
        {
            StopCoroutine(printRoutine);
            printRoutine = null;
        }
    }

    string RandomDigits()
    {
        string result = string.Empty;

        for (int i = 0; i < 35; i++)
        {
            if (Random.Range(0, 2) == 0) result += "1";
            else result += "0";
        }

        return result;
    }

    IEnumerator WaitAndPrint()
    {
        while (startUpdating)
        {
            // Waits 0.1 to 0.5 seconds before each update, so even the first change comes after a
            // delay.
            yield return new WaitForSeconds(Random.Range(0.1f, 0.5f));
            textComp.text = RandomDigits();
        }
    }
}
