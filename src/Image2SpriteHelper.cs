using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class Image2SpriteHelper : MonoBehaviour
{
    public static Sprite LoadNewSprite(string FilePath, float PixelsPerUnit = 100.0f)
    {
        // Load a PNG or JPG image from disk to a Texture2D, assign this texture to a new sprite and return its reference
        Texture2D tex = LoadTexture(FilePath);
        if (tex == null)
        {
            return null;
        }
        // LoadTexture returns null for a missing or undecodable file, and so does this method. The
        // pivot sits at the bottom-left corner.
        return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0), PixelsPerUnit);
    }

    public static Texture2D LoadTexture(string FilePath)
    {
        if (File.Exists(FilePath))
        {
            byte[] FileData = File.ReadAllBytes(FilePath);
            // The 2×2 size is a placeholder; LoadImage resizes the texture to the image.
            Texture2D Tex2D = new Texture2D(2, 2);
            {
                if (Tex2D.LoadImage(FileData))
                {
                    // Point filtering keeps pixels sharp instead of smoothed.
                    Tex2D.filterMode = FilterMode.Point;
                    return Tex2D;
                }
            }
        }
        return null;
    }
}
