/*
 * While enabled, swaps a half-grey Image to a random sprite every 0.06 s. Stop or OnDisable clears
 * isEnabled so the coroutine loop exits, and Stop leaves the given sprite showing.
 */
using Pixelplacement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CommodoreSprite : MonoBehaviour
{
    public Image current;
    public Sprite[] sprites;
    public bool isEnabled;

    private void OnEnable()
    {
        InitEffect();
    }

    public void InitEffect()
	{
        isEnabled = true;
		if(current == null)
			current = GetComponent<Image>();
        current.color = new Color(0.5f, 0.5f, 0.5f, 1);

        StartCoroutine(ChangeSprites());
	}

    public void Stop(Sprite bgSprite)
    {
        isEnabled = false;
        current.sprite = bgSprite;
    }

	private void OnDisable()
	{
		isEnabled = false;
	}

	IEnumerator ChangeSprites()
	{
		while(isEnabled)
		{
            // The int overload of Random.Range excludes its upper bound, so the index stays inside
            // sprites.
            current.sprite = sprites[Random.Range(0, sprites.Length)];
            yield return new WaitForSeconds(0.06f);
        }
    }
}
