/*
 * Holds the settings for a post-processing effect in Unity's Post Processing Stack. The
 * PostProcess attribute binds these values to the RLPRO_SRP_AnalogTVNoise_Renderer type, runs it
 * at BeforeStack, lists it under the given menu path and, because its last argument is false,
 * leaves it out of the scene view. Each field is a ParameterOverride, so volumes can override or
 * blend it.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

[System.Serializable]
[PostProcess(typeof(RLPRO_SRP_AnalogTVNoise_Renderer), PostProcessEvent.BeforeStack, "Retro Look Pro/Analog TV Noise", false)]
public sealed class RLProAnalogTVNoise : PostProcessEffectSettings
{
    [Tooltip("Option enables static noise (without movement).")]
    public BoolParameter staticNoise = new BoolParameter();
    [Tooltip("Horizontal/Vertical Noise lines.")]
    public BoolParameter Horizontal = new BoolParameter { value = true };
    /// <summary>
    /// Range only limits the inspector slider to 0 to 1. Code can still assign values outside it.
    /// </summary>
    [Range(0, 1), Tooltip("Effect Fade.")]
    public FloatParameter Fade = new FloatParameter { value = 1f };
    [Range(0, 60), Tooltip("Noise bar width.")]
    public FloatParameter barHeight = new FloatParameter { value = 21f };
    [Range(0, 60), Tooltip("Noise tiling.")]
    public Vector2Parameter tile = new Vector2Parameter { value = new Vector2(1, 1) };
    [Range(0, 1), Tooltip("Noise texture angle.")]
    public FloatParameter textureAngle = new FloatParameter { value = 1f };
    [Range(0, 100), Tooltip("Noise bar edges cutoff.")]
    public FloatParameter edgeCutOff = new FloatParameter { value = 0f };
    [Range(-1, 1), Tooltip("Noise cutoff.")]
    public FloatParameter CutOff = new FloatParameter { value = 1f };
    /// <summary>
    /// The lower bound is negative, so the slider allows negative speeds as well as positive ones.
    /// </summary>
    [Range(-10, 100), Tooltip("Noise bars speed.")]
    public FloatParameter barSpeed = new FloatParameter { value = 1f };
    [Tooltip("Noise texture.")]
    public TextureParameter texture = new TextureParameter();

    [Space]
    [Tooltip("Mask texture")]
    public TextureParameter mask = new TextureParameter();
    public maskChannelModeParameter maskChannel = new maskChannelModeParameter();

}

/// <summary>
/// This is a concrete, non-generic subclass, because Unity does not serialize an open generic
/// ParameterOverride&lt;T&gt; field directly.
/// </summary>
[System.Serializable]
public sealed class maskChannelModeParameter : ParameterOverride<RetroLookPro.Enums.maskChannelMode> { }

/// <summary>
/// Wraps BleedMode in the same way, so it can be serialized and overridden like the built-in
/// parameter types.
/// </summary>
[System.Serializable]
public sealed class bleedModeParameter : ParameterOverride<BleedMode> { }
