/*
 * Serializable translation data. Each entry has a uniqueName, variation names and content strings,
 * and the entries are gathered in UITranslationsEntity.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TranslationEntity
{
    public string uniqueName;
    public List<string> variationName;
    public List<string> content;
}[System.Serializable]
public class UITranslationsEntity
{
    public List<TranslationEntity> translations;
}
