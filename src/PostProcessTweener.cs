/*
 * Drives two groups of post-processing effects by tweening their settings through Pixelplacement's
 * Tween.Value: a fast-forward glitch look and a study-mode depth-of-field and vignette look. Start
 * must run first, because it sets the static instance and caches the effect settings that the
 * static methods and the private setters use. Each tween pushes its current value into one small
 * setter method, which writes it into a cached effect parameter. The fast-forward tweens keep
 * their handles so the stop method can halt them. The study methods stop fast-forward first and
 * then chain their tweens through completion callbacks.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.PostProcessing;
using TMPro;
using Pixelplacement;
using Pixelplacement.TweenSystem;
using UnityEngine.Events;

public class PostProcessTweener : MonoBehaviour
{
    public static PostProcessTweener instance;
    public PostProcessVolume FastForwardVolumePhone, FastForwardVolumeScreen;
    /// <summary>
    /// Only the phone volume's profile is read, so every fast-forward setter writes to effects
    /// found in that profile.
    /// </summary>
    PostProcessProfile fastForwardProfile;
    RLProArtefacts fastForwardArtifacts;
    RLProBleed fastForwardBleed;
    RLProGlitch1 fastForwardGlitch;

    TweenBase fastForwardArtifactsTween, fastForwardBleedTween, fastForwardBleedPingPongTween, fastForwardGlitchAmountTween, fastForwardGlitchStretchTween;
    public PostProcessVolume StudyVolumeScreen, StudyGlobalVignette;
    PostProcessProfile studyVignetteProfile;
    DepthOfField studyVignetteDepthOfField;
    ChromaticAberration studyVignetteChromaticAberration;
    RLProUltimateVignette studyVignetteUltimateVignette;
    public GameObject StudySlidesObj;

    private void Start()
    {
        instance = this;

        instance.fastForwardProfile = instance.FastForwardVolumePhone.profile;
        // The bool results are not checked, so the setters below need these effects to be present
        // in the profiles.
        instance.fastForwardProfile.TryGetSettings(out fastForwardArtifacts);
        instance.fastForwardProfile.TryGetSettings(out fastForwardBleed);
        instance.fastForwardProfile.TryGetSettings(out fastForwardGlitch);

        instance.studyVignetteProfile = instance.StudyGlobalVignette.profile;
        instance.studyVignetteProfile.TryGetSettings(out studyVignetteDepthOfField);
        instance.studyVignetteProfile.TryGetSettings(out studyVignetteChromaticAberration);
        instance.studyVignetteProfile.TryGetSettings(out studyVignetteUltimateVignette);
    }

    public static void FastForwardTweener()
    {
        // Bleed, glitch amount and glitch stretch ramp up over the controller's max-speed time, so
        // the effect peaks when playback reaches full speed.
        float powerOnDuration = FastForwardTweenController.instance.maxSpeedReachTime;
        instance.FastForwardVolumePhone.gameObject.SetActive(true);
        instance.FastForwardVolumeScreen.gameObject.SetActive(true);
        instance.fastForwardArtifactsTween = Tween.Value(0, 1, instance.SetFFArtifactsAmount, 0.25f, 0, Tween.EaseLinear);
        // When the 0 to 0.8 ramp ends, bleed starts swinging between 0.8 and 2 every 0.5 s until
        // the stop method halts the tween.
        instance.fastForwardBleedTween = Tween.Value(0, 0.8f, instance.SetFFBleedAmount, powerOnDuration, 0, Tween.EaseLinear, Tween.LoopType.None, null, () =>
        {
            instance.fastForwardBleedPingPongTween = Tween.Value(0.8f, 2, instance.SetFFBleedAmount, 0.5f, 0, Tween.EaseLinear, Tween.LoopType.PingPong);
        });
        instance.fastForwardGlitchAmountTween = Tween.Value(0, 0.3f, instance.SetFFGlitchAmount, powerOnDuration, 0, Tween.EaseLinear);
        instance.fastForwardGlitchStretchTween = Tween.Value(0, 0.3f, instance.SetFFGlitchStretch, powerOnDuration, 0, Tween.EaseLinear);
    }

    public static void StopFastForwardTweener()
    {
        // The null checks let this run even if fast-forward was never started, for example when it
        // is called from the study methods.
        if (instance.fastForwardArtifactsTween != null)
            instance.fastForwardArtifactsTween.Stop();
        if (instance.fastForwardBleedTween != null)
            instance.fastForwardBleedTween.Stop();
        if (instance.fastForwardBleedPingPongTween != null)
            instance.fastForwardBleedPingPongTween.Stop();
        if (instance.fastForwardGlitchAmountTween != null)
            instance.fastForwardGlitchAmountTween.Stop();
        if (instance.fastForwardGlitchStretchTween != null)
            instance.fastForwardGlitchStretchTween.Stop();

        // These fade-outs start from fixed values and not from the current ones. Glitch stretch
        // has no fade and keeps its last value.
        instance.fastForwardArtifactsTween = Tween.Value(1, 0, instance.SetFFArtifactsAmount, 0.25f, 0, Tween.EaseLinear);
        instance.fastForwardBleedTween = Tween.Value(0.8f, 0, instance.SetFFBleedAmount, 0.25f, 0, Tween.EaseLinear);
        // The volumes are switched off only when the glitch fade finishes, 0.25 s after the call.
        instance.fastForwardGlitchAmountTween = Tween.Value(2, 0, instance.SetFFGlitchAmount, 0.25f, 0, Tween.EaseLinear, Tween.LoopType.None, null, () =>
        {
            instance.FastForwardVolumePhone.gameObject.SetActive(false);
            instance.FastForwardVolumeScreen.gameObject.SetActive(false);
        });
    }

    public static void StudyTweener(UnityAction onComplete)
    {
        StopFastForwardTweener();
        instance.StudyVolumeScreen.gameObject.SetActive(true);
        instance.StudyGlobalVignette.gameObject.SetActive(true);
        instance.StudySlidesObj.SetActive(true);
        // After a 2 s delay, chromatic aberration rises from 0 to 0.58 over 5 s. Once that
        // finishes, focus distance falls to 0 and vignette amount rises to 73, each over 1.5 s.
        Tween.Value(new Vector2(1, 0), new Vector2(1, 0.58f), instance.StudyGlobalVignetteSetter, 5, 2, Tween.EaseLinear, Tween.LoopType.None, null, () =>
        {
            // The caller's onComplete runs when the focus tween ends. The vignette tween has the
            // same length.
            Tween.Value(new Vector2(0, 4.65f), new Vector2(0, 0), instance.StudyGlobalVignetteSetter, 1.5f, 0, Tween.EaseLinear, Tween.LoopType.None, null, () => { onComplete(); });
            Tween.Value(new Vector2(2, 0), new Vector2(2, 73), instance.StudyGlobalVignetteSetter, 1.5f);
        });
    }

    public static void StopStudyTweener(UnityAction onComplete)
    {
        StopFastForwardTweener();
        // All three 3 s fades start together. Only the focus tween's callback hides the objects
        // and calls onComplete.
        Tween.Value(new Vector2(0, 0), new Vector2(0, 4.65f), instance.StudyGlobalVignetteSetter, 3, 0, Tween.EaseLinear, Tween.LoopType.None, null, () =>
        {
            instance.StudyVolumeScreen.gameObject.SetActive(false);
            instance.StudyGlobalVignette.gameObject.SetActive(false);
            instance.StudySlidesObj.SetActive(false);
            onComplete();
        });
        Tween.Value(new Vector2(1, 1), new Vector2(1, 0), instance.StudyGlobalVignetteSetter, 3, 0, Tween.EaseLinear);
        Tween.Value(new Vector2(2, 73), new Vector2(2, 0), instance.StudyGlobalVignetteSetter, 3, 0, Tween.EaseLinear);
    }

    /// <summary>
    /// The x of each tween's Vector2 is the same at both ends, so it stays a whole number that
    /// picks the parameter, and y carries the value. For example, (1, 0.29) sets chromatic
    /// aberration intensity to 0.29. Any other x is ignored.
    /// </summary>
    private void StudyGlobalVignetteSetter(Vector2 v)
    {
        if (v.x == 0)
            studyVignetteDepthOfField.focusDistance.value = v.y;
        if (v.x == 1)
            studyVignetteChromaticAberration.intensity.value = v.y;
        if (v.x == 2)
            studyVignetteUltimateVignette.vignetteAmount.value = v.y;
    }

    void SetFFBleedAmount(float v) { fastForwardBleed.bleedAmount.value = v; }
    void SetFFGlitchAmount(float v) { fastForwardGlitch.amount.value = v; }
    void SetFFGlitchStretch(float v) { fastForwardGlitch.stretch.value = v; }
    void SetFFArtifactsAmount(float v) { fastForwardArtifacts.amount.value = v; }
}
