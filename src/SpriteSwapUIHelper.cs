/*
 * Activate shows ActiveSprite on TargetImage; Deactivate shows PassiveSprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteSwapUIHelper : MonoBehaviour
{
    public Image TargetImage;

    public Sprite ActiveSprite,PassiveSprite;

    public void Activate()
    {
        TargetImage.sprite = ActiveSprite;
    }

    public void Deactivate()
    {
        TargetImage.sprite = PassiveSprite;
    }
}
