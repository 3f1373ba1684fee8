/*
 * Serializable message data: speaker, title, content, an image string and an integer level.
 */
using UnityEngine;

[System.Serializable]
public class HighlightMessageEntity
{
    public string Speaker;
    public string Title;
    public string Content;
    public string Image;
    public int Level;

}
