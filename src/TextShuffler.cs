/*
 * Plays a scramble-and-reveal effect on a Text. Each step replaces every unrevealed, non-space
 * character with a random one. Once the countdown falls to limitTime, random positions are
 * restored to their original characters until none remain. Finishing raises OnSentenceFinished
 * through the SentenceFinished setter, and disabling puts the original text back. With shotOnce
 * set, only the first enable runs the effect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TextShuffler : MonoBehaviour
{
	public Text exampleText;
	public float speed;
	public float finishAt;
	public bool shotOnce;
	private bool sentenceFinished;
	/// <summary>
	/// The setter invokes OnSentenceFinished only when the value is set to true.
	/// </summary>
	public bool SentenceFinished
	{
		get
		{
			return sentenceFinished;
		}
		set
		{
			sentenceFinished = value;
			if (sentenceFinished)
			{
				OnSentenceFinished.Invoke();
			}
		}
	}
	public UnityEvent OnSentenceFinished;
	char[] exString;
	char[] originalText;
	float limitTime;
	float finishAtOriginal;
	List<int> charSizeIndex;
	int returnCounter;
	bool shoot;
	private void OnEnable()
	{
		if (!shotOnce || !shoot)
		{
			// Restores the countdown from the first run, because Shuffle counts finishAt down. A
			// zero finishAt defaults to speed * length + 1; for example, speed 0.05 with 20
			// characters gives 2, and reveals begin once it falls to a limitTime of 1.
			if (finishAtOriginal != 0)
			{
				finishAt = finishAtOriginal;
			}
			if (finishAt == 0)
			{
				finishAt = (speed * exampleText.text.Length) + 1;
			}
			finishAtOriginal = finishAt;
            SentenceFinished = false;
			limitTime = (speed * exampleText.text.Length);
			exString = exampleText.text.ToCharArray();
			originalText = exampleText.text.ToCharArray();
			charSizeIndex = new List<int>();
			for (int i = 0; i < exampleText.text.Length; i++)
			{
				charSizeIndex.Add(i);
			}
			returnCounter = 1;
			StartCoroutine("Shuffle");
			if (shotOnce)
			{
				shoot = true;
			}
		}
	}

	private void OnDisable()
	{
		if (originalText != null)
		{
			exampleText.text = new string(originalText);
		}
	}

	IEnumerator Shuffle()
	{
		// Keeps running until the countdown is spent and every character has been restored.
		while (finishAt > 0 || !SentenceFinished)
		{
			for (int i = 0; i < exString.Length; i++)
			{
				if (exString[i] != ' ' && charSizeIndex.Contains(i))
				{
					// Random character codes from 65 to 121, because the int upper bound of
					// Random.Range is exclusive.
					exString[i] = Convert.ToChar(UnityEngine.Random.Range(65, 122));
				}
			}
			if (finishAt <= limitTime && !SentenceFinished)
			{
				// Reveals returnCounter characters per step. The counter starts at 1 and grows by
				// one each step after finishAt drops below zero, so the reveal speeds up near the
				// end.
				for (int i = 0; i < returnCounter; i++)
				{
					if (charSizeIndex.Count > 0)
					{
						int val = UnityEngine.Random.Range(0, charSizeIndex.Count);
						exString[charSizeIndex[val]] = originalText[charSizeIndex[val]];
						charSizeIndex.RemoveAt(val);
					}
					else
					{
                        SentenceFinished = true;
						break;
					}
				}
			}
			exampleText.text = new string(exString);
			if (finishAt > 0)
			{
				// Each step subtracts frame time plus speed, so the countdown runs faster than
				// real time.
				finishAt -= (Time.deltaTime + speed);
			}
			if (finishAt < 0)
			{
				yield return new WaitForSeconds(speed);
				returnCounter++;
			}
			else
			{
				yield return new WaitForSeconds(speed);
			}
		}
	}
}
