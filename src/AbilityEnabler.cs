/*
 * Turns an ability on or off as a linked slider moves. Awake subscribes to the slider, and each
 * change maps the value onto the readable stat scale and tests it against a range. EnableAbility
 * or DisableAbility runs only when the value crosses into or out of that range. Both fade the
 * button to full or half opacity and pulse its scale. isAbilityEnabled remembers the current
 * state, so staying inside or outside the range starts no new tweens.
 */
using UnityEngine;
using UnityEngine.UI;
using Pixelplacement;

public class AbilityEnabler : MonoBehaviour
{
    public bool isAbilityEnabled;
    public Slider relatedSlider;
    public Vector2 abilityEnabledRange;
    public Image buttonFrame;
    public Image buttonImage;
    public Transform buttonTransform;
    void Awake()
    {
        relatedSlider.onValueChanged.AddListener(SliderValChange);
    }

    private void SliderValChange(float x)
    {
        Debug.Log("Current Val: " + x);
        // Maps the raw slider value onto the stat scale used by
        // BarSliderController.HumanValCurrent, so a value of 0.5 gives 6.5.
        float val = (x * 5.0f) + 4.0f;
        Debug.Log("Real Val: " + val);
        // The range includes its lower bound and excludes its upper one: with a range of (6, 8),
        // 6.0 enables the ability and 8.0 disables it.
        if (val >= abilityEnabledRange.x && val < abilityEnabledRange.y){
            if (!isAbilityEnabled){
                EnableAbility();
            }
        }
        else{
            if (isAbilityEnabled){
                DisableAbility();
            }
        }
    }

    private void EnableAbility(){
        isAbilityEnabled = true;
        Debug.Log("Enabling ability " + transform.name);
        Tween.Color(buttonFrame, new Color(1, 1, 1, 1), 0.3f, 0, Tween.EaseLinear, Tween.LoopType.None);
        Tween.Color(buttonImage, new Color(1, 1, 1, 1), 0.3f, 0, Tween.EaseLinear, Tween.LoopType.None);
        // The scale grows to 1.2 over 0.25 s, and the completion callback then shrinks it back to
        // 1, so the whole pulse takes 0.5 s.
        Tween.LocalScale(buttonTransform, new Vector3(1.2f, 1.2f, 1.2f), 0.25f, 0, Tween.EaseLinear, Tween.LoopType.None, null, () => {
            Tween.LocalScale(buttonTransform, new Vector3(1f, 1f, 1f), 0.25f, 0, Tween.EaseLinear, Tween.LoopType.None);
        });
    }

    private void DisableAbility()
    {
        isAbilityEnabled = false;
        Debug.Log("Disabling ability " + transform.name);
        Tween.Color(buttonFrame, new Color(1, 1, 1, 0.5f), 0.3f, 0, Tween.EaseLinear, Tween.LoopType.None);
        Tween.Color(buttonImage, new Color(1, 1, 1, 0.5f), 0.3f, 0, Tween.EaseLinear, Tween.LoopType.None);
        Tween.LocalScale(buttonTransform, new Vector3(1.2f, 1.2f, 1.2f), 0.25f, 0, Tween.EaseLinear, Tween.LoopType.None, null, () => {
            Tween.LocalScale(buttonTransform, new Vector3(1f, 1f, 1f), 0.25f, 0, Tween.EaseLinear, Tween.LoopType.None);
        });
    }
}
