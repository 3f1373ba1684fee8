/*
 * Serializable data holder pairing a character's name with a picture string.
 */
using UnityEngine;
[System.Serializable]
public class CharacterEntity
{
    public string characterName;
    public string characterPic;

    public CharacterEntity() { }
}
