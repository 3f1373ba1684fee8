/*
 * Serializable data for one case: participant names, story text, a required reputation, a fee
 * range and deck limit, plus lists of highlight messages, results, characters and dialogue items.
 * Each result pairs a goodwill score and text with credit, XP and reputation earnings.
 */
using System.Collections.Generic;

[System.Serializable]
public class CaseEntity
{
    public string CaseName;
    public string ClientName;
    public string ProsecutorName;
    public string JudgeName;
    public string CharacterImageName;
    public string Brief;
    public string EndOfStory;
    public float NecessaryReputation;
    public string CaseDate;
    public string CaseSideClient;
    public string CaseSideEnemy;
    public int ServiceFeeMin;
    public int ServiceFeeMax;
    public int DeckLimit;

    public List<HighlightMessageEntity> HighlightMessages;
    public List<CaseResultEntity> CaseResults;
    /// <summary>
    /// These six lists all hold DialogueItemEntity, so the field an item sits in is what marks it
    /// as a start, dialogue, key dialogue, mail, argument or evidence.
    /// </summary>
    public List<DialogueItemEntity> CaseDialogueStarts;
    public List<DialogueItemEntity> Dialogues;
    public List<CharacterEntity> Characters;
    public List<DialogueItemEntity> KeyDialogues;
    public List<DialogueItemEntity> Mails;
    public List<DialogueItemEntity> Arguments;
    public List<DialogueItemEntity> Evidences;
    public string Emotion;
}

[System.Serializable]
public class CaseResultEntity
{
    public int GoodWillPoint;
    public string GoodWillTitle;
    public string GoodWillDescription;

    public int EarnCredit;
    public int EarnXP;
    public float EarnReputation;
}
