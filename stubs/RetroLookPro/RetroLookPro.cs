// Stand-in for the Retro Look Pro post-processing effects: the enums, the warp-mode parameter, the
// renderer types that src's settings name in [PostProcess(typeof(...))], and the settings
// PostProcessTweener drives (RLProBleed, RLProGlitch1, RLProUltimateVignette). The settings only hold
// their values; nothing is drawn. src uses BleedMode, WarpModeParameter and the renderers without a
// namespace, so they live in the global one, next to src's own maskChannelModeParameter.
using System;
using UnityEngine.Rendering.PostProcessing;

namespace RetroLookPro.Enums
{
    public enum maskChannelMode { alphaChannel, redChannel }

    public enum WarpMode { SimpleWarp, CubicDistortion }
}

public enum BleedMode { NTSC, PAL }

[Serializable]
public sealed class WarpModeParameter : ParameterOverride<RetroLookPro.Enums.WarpMode> { }

// Renderers are only named by the settings' [PostProcess] attributes.
public sealed class RLPRO_SRP_AnalogTVNoise_Renderer { }
public sealed class RLProArtefactsRenderer { }
public sealed class RLPRO_SRP_Warp_Renderer { }
public sealed class RLPRO_SRP_NTSC_Renderer { }

[Serializable]
public sealed class RLProBleed : PostProcessEffectSettings
{
    public FloatParameter bleedAmount = new FloatParameter { value = 1f };
}

[Serializable]
public sealed class RLProGlitch1 : PostProcessEffectSettings
{
    public FloatParameter amount = new FloatParameter { value = 0f };
    public FloatParameter stretch = new FloatParameter { value = 0f };
}

[Serializable]
public sealed class RLProUltimateVignette : PostProcessEffectSettings
{
    public FloatParameter vignetteAmount = new FloatParameter { value = 0f };
}
