/*
 * Holds the settings for an artefacts post-processing effect. The PostProcess attribute binds them
 * to RLProArtefactsRenderer, runs it at BeforeStack and keeps it out of the scene view, and each
 * value can be overridden per volume.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

[System.Serializable]
[PostProcess(typeof(RLProArtefactsRenderer), PostProcessEvent.BeforeStack, "Retro Look Pro/Artefacts Effect", false)]
public sealed class RLProArtefacts : PostProcessEffectSettings
{
    [Range(0, 1), Tooltip("Brightness threshold of input.")]
    public FloatParameter cutOff = new FloatParameter { value = 0.5f };
    /// <summary>
    /// Range limits only the inspector slider to 0 to 3. Code can still assign other values.
    /// </summary>
    [Range(0, 3), Tooltip("Amplifies the input amount after cutoff.")]
    public FloatParameter amount = new FloatParameter { value = 1f };
    [Range(0, 1), Tooltip("Value represents how fast trail fades.")]
    public FloatParameter fade = new FloatParameter { value = 0.5f };

    [Tooltip("Artefacts color.")]
    public ColorParameter color = new ColorParameter();
    [Tooltip("Render Artefacts only.")]
    public BoolParameter debugArtefacts = new BoolParameter { value = false };
}
