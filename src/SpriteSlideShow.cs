/*
 * While enabled, sets targetImage to a random sprite after each random delay between ChangeMinTime
 * and ChangeMaxTime, until the object goes inactive.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteSlideShow : MonoBehaviourWait
{

    public Image targetImage;

    public Sprite[] sprites;

    public float ChangeMinTime,ChangeMaxTime;

    void OnEnable()
    {
        ChangeSpriteRandomly();
    }

    void ChangeSpriteRandomly()
    {
        Wait(Random.Range(ChangeMinTime, ChangeMaxTime),
        () =>
        {
            // Needs a non-empty array; the integer Range excludes Length.
            targetImage.sprite = sprites[UnityEngine.Random.Range(0, sprites.Length)];

            if(this.gameObject.activeSelf)
            {
                ChangeSpriteRandomly();
            }
        }
        );
    }
}
