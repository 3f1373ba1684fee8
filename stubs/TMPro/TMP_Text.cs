// Stand-in for TextMesh Pro's UI text (TMP_Text, TextMeshProUGUI) and its text info. The text info
// is worked out from the current text when read: rich-text tags (<...>) are left out, except that
// <sprite=N> / <sprite index=N> become one sprite character and <br> a line break. Characters are
// laid out monospace (advance fontSize/2, line height fontSize) from the rectangle's upper left
// corner, wrapping at its right edge; positions are in the text object's local space.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] string m_text = "";
        [SerializeField] float m_fontSize = 36f;
        [SerializeField] int m_maxVisibleCharacters = 99999;

        readonly TMP_TextInfo info = new TMP_TextInfo();
        (string text, Vector2 size, float fontSize)? infoKey;

        public virtual string text { get => m_text; set => m_text = value ?? ""; }
        public float fontSize { get => m_fontSize; set => m_fontSize = value; }

        /// <summary>Kept only: nothing is drawn.</summary>
        public int maxVisibleCharacters { get => m_maxVisibleCharacters; set => m_maxVisibleCharacters = value; }

        public TMP_TextInfo textInfo
        {
            get
            {
                var key = (m_text, rectTransform.rect.size, m_fontSize);
                if (infoKey != key) ForceMeshUpdate();
                return info;
            }
        }

        public void ForceMeshUpdate()
        {
            infoKey = (m_text, rectTransform.rect.size, m_fontSize);
            var characters = new List<TMP_CharacterInfo>();
            foreach (var (c, isSprite, spriteIndex) in Parse(m_text))
                characters.Add(new TMP_CharacterInfo
                {
                    character = c,
                    isVisible = isSprite || !(char.IsWhiteSpace(c) || char.IsControl(c)),
                    spriteIndex = spriteIndex,
                    spriteAsset = isSprite ? TMP_SpriteAsset.Default : null
                });
            var rect = rectTransform.rect;
            Layout(characters, rect.xMin, rect.xMax, rect.yMax);
            info.characterCount = characters.Count;
            info.characterInfo = characters.ToArray();
        }

        static readonly Regex SpriteTag = new Regex(@"^sprite\s*(?:=\s*""?(\d+)""?|.*\bindex\s*=\s*""?(\d+)""?)?", RegexOptions.IgnoreCase);

        // A sprite given by name gets index -1: there is no sprite asset to look the name up in.
        static IEnumerable<(char c, bool isSprite, int spriteIndex)> Parse(string text)
        {
            for (int i = 0; i < text.Length; i++)
            {
                int close = text[i] == '<' ? text.IndexOf('>', i + 1) : -1;
                if (close < 0)
                {
                    yield return (text[i], false, 0);
                    continue;
                }
                string tag = text.Substring(i + 1, close - i - 1).Trim();
                i = close;
                if (tag.Equals("br", System.StringComparison.OrdinalIgnoreCase)) yield return ('\n', false, 0);
                else if (tag.StartsWith("sprite", System.StringComparison.OrdinalIgnoreCase))
                {
                    var m = SpriteTag.Match(tag);
                    var digits = m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Success ? m.Groups[2].Value : null;
                    yield return ('\uE000', true, digits == null ? -1 : int.Parse(digits, CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>The size the text takes when laid out in the given width (the height is not a limit).</summary>
        public Vector2 GetPreferredValues(string text, float width, float height)
        {
            var characters = Parse(text ?? "").Select(p => new TMP_CharacterInfo { character = p.c }).ToList();
            return Layout(characters, 0f, width, 0f);
        }

        // Places the characters in lines from (xMin, top) and returns the extent they take.
        Vector2 Layout(List<TMP_CharacterInfo> characters, float xMin, float xMax, float top)
        {
            if (characters.Count == 0) return Vector2.zero;
            float advance = m_fontSize * 0.5f, lineHeight = m_fontSize;
            float x = xMin, lineTop = top, widest = 0f;
            bool lineEmpty = true;
            for (int i = 0; i < characters.Count; i++)
            {
                var ci = characters[i];
                if (ci.character == '\n')
                {
                    x = xMin;
                    lineTop -= lineHeight;
                    lineEmpty = true;
                }
                else
                {
                    if (!lineEmpty && x + advance > xMax + 0.001f)
                    {
                        x = xMin;
                        lineTop -= lineHeight;
                    }
                    lineEmpty = false;
                }
                ci.bottomLeft = new Vector3(x, lineTop - lineHeight);
                ci.topLeft = new Vector3(x, lineTop);
                ci.topRight = new Vector3(x + advance, lineTop);
                if (ci.character != '\n') x += advance;
                widest = Mathf.Max(widest, x - xMin);
                characters[i] = ci;
            }
            return new Vector2(widest, top - lineTop + lineHeight);
        }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_TextInfo
    {
        public int characterCount;
        public TMP_CharacterInfo[] characterInfo = new TMP_CharacterInfo[0];
    }

    public struct TMP_CharacterInfo
    {
        public char character;
        public bool isVisible;
        public int spriteIndex;
        public TMP_SpriteAsset spriteAsset;
        public Vector3 bottomLeft, topLeft, topRight;
    }

    /// <summary>Stands for the sprite asset a &lt;sprite&gt; tag draws from.</summary>
    public sealed class TMP_SpriteAsset : UnityEngine.Object
    {
        internal static readonly TMP_SpriteAsset Default = new TMP_SpriteAsset { name = "Default Sprite Asset" };
    }
}
