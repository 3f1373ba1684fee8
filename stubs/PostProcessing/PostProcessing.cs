// Stand-in for Unity's post-processing stack v2 (UnityEngine.Rendering.PostProcessing): effect settings
// that hold their parameter values, the [PostProcess] registration attribute, volumes and profiles.
// Nothing is drawn. The RLPro settings declared by src (RLProWarp, RLPro_NTSC, RLProAnalogTVNoise,
// RLProArtefacts) derive from these types.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering.PostProcessing
{
    public enum PostProcessEvent { BeforeStack, AfterStack }

    /// <summary>Names the renderer of a settings class and where in the stack it would be drawn.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class PostProcessAttribute : Attribute
    {
        public readonly Type renderer;
        public readonly PostProcessEvent eventType;
        public readonly string menuItem;
        public readonly bool allowInSceneView;

        public PostProcessAttribute(Type renderer, PostProcessEvent eventType, string menuItem, bool allowInSceneView)
        {
            this.renderer = renderer;
            this.eventType = eventType;
            this.menuItem = menuItem;
            this.allowInSceneView = allowInSceneView;
        }
    }

    [Serializable]
    public abstract class ParameterOverride<T>
    {
        public T value;
    }

    [Serializable] public sealed class FloatParameter : ParameterOverride<float> { }
    [Serializable] public sealed class BoolParameter : ParameterOverride<bool> { }
    [Serializable] public sealed class ColorParameter : ParameterOverride<Color> { }
    [Serializable] public sealed class Vector2Parameter : ParameterOverride<Vector2> { }
    [Serializable] public sealed class TextureParameter : ParameterOverride<Texture> { }

    /// <summary>An effect's settings (a ScriptableObject in Unity); subclasses hold parameter fields.</summary>
    [Serializable]
    public abstract class PostProcessEffectSettings : Object { }

    /// <summary>
    /// A set of effect settings. TryGetSettings finds one of the given type; AddSettings is for the
    /// host, which builds the profiles a scene's volumes use.
    /// </summary>
    public sealed class PostProcessProfile : Object
    {
        public readonly List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();

        public T AddSettings<T>() where T : PostProcessEffectSettings, new()
        {
            var added = new T { name = typeof(T).Name };
            settings.Add(added);
            return added;
        }

        public bool TryGetSettings<T>(out T outSettings) where T : PostProcessEffectSettings
        {
            foreach (var s in settings)
                if (s is T found && found)
                {
                    outSettings = found;
                    return true;
                }
            outSettings = null;
            return false;
        }
    }

    /// <summary>A volume only holds its profile; switching its object on and off is all src does with it.</summary>
    public sealed class PostProcessVolume : MonoBehaviour
    {
        public PostProcessProfile profile;
    }

    [Serializable]
    public sealed class DepthOfField : PostProcessEffectSettings
    {
        public FloatParameter focusDistance = new FloatParameter { value = 10f };
    }

    [Serializable]
    public sealed class ChromaticAberration : PostProcessEffectSettings
    {
        public FloatParameter intensity = new FloatParameter { value = 0f };
    }
}
