/*
 * Declares two Post Processing Stack v2 effect settings. The PostProcess attribute ties each one
 * to its renderer type and runs it after the stack, and lists it under "Retro Look Pro". Through
 * the final false, each is kept out of the Scene view. The parameter fields hold the values the
 * renderers read, with inspector defaults and slider ranges set here.
 */
using UnityEngine.Rendering.PostProcessing;

namespace UnityEngine.Rendering.PostProcessing
{
    [System.Serializable]
    [PostProcess(typeof(RLPRO_SRP_Warp_Renderer), PostProcessEvent.AfterStack, "Retro Look Pro/Warp", false)]
    public sealed class RLProWarp : PostProcessEffectSettings
    {
        /// <summary>
        /// Range only limits the inspector slider, so values assigned from script are not clamped
        /// by it.
        /// </summary>
        [Range(0.0f, 1f), Tooltip("Dark areas adjustment.")]
        public FloatParameter fade = new FloatParameter { value = 1f };
        [Tooltip("Warp mode.")]
        public WarpModeParameter warpMode = new WarpModeParameter();
        [Tooltip("Warp picture.")]
        public Vector2Parameter warp = new Vector2Parameter { value = new Vector2(0.03125f, 0.04166f) };
        public FloatParameter scale = new FloatParameter { value = 1f };

        /// <summary>
        /// Each effect pairs an optional mask texture with a mask channel setting.
        /// </summary>
        [Space]
        [Tooltip("Mask texture")]
        public TextureParameter mask = new TextureParameter();
        public maskChannelModeParameter maskChannel = new maskChannelModeParameter();
    }

    [System.Serializable]
    [PostProcess(typeof(RLPRO_SRP_NTSC_Renderer), PostProcessEvent.AfterStack, "Retro Look Pro/NTSC", false)]
    public sealed class RLPro_NTSC : PostProcessEffectSettings
    {
        [Range(1f, 40.0f), Tooltip("Brightness.")]
        public FloatParameter brightness = new FloatParameter { value = 39.1f };
        [Range(0.01f, 2f), Tooltip("Blur size.")]
        public FloatParameter blur = new FloatParameter { value = 0.83f };
        [Range(0f, 10f), Tooltip("Floating lines speed")]
        public FloatParameter lineSpeed = new FloatParameter { value = 0.01f };

        [Space]
        [Tooltip("Mask texture")]
        public TextureParameter mask = new TextureParameter();
        public maskChannelModeParameter maskChannel = new maskChannelModeParameter();
    }
}
