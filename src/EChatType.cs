/// <summary>
/// Who speaks a chat line, or what kind of line it is. The chat prefabs and bubble colours are
/// chosen by it.
/// </summary>
public enum EChatType
{
    AttorneyDialogue,
    ClientDialogue,
    EvidenceDialogue,
    JudgeDialogue,
    ProsecutorDialogue,
    WitnessDialogue,
    Narrative,
    Highlight,
    WitnessFoundDialogue,
    KeyDialogueFound,
    SuccessDialogue,
    FailDialogue
}
