/*
 * Serializable wrapper that holds a deck as a list of dialogue items.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DeckJsonObject{
    public List<DialogueItemEntity> deckItems;
}
