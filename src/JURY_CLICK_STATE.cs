/// <summary>
/// Jury click states; NONE is 0, so a default value means NONE, and the trailing comma is legal C#.
/// </summary>
public enum JURY_CLICK_STATE
{
    NONE,
    ALLY,
    ENEMY,
    CHARISMA,
    ENDURANCE,
    INTEL,
    HACK,
    PHISHING,
    SHAMING,
    FOSTER,
    BIG_DATA,
    LOBBY,
    HAWK_EYE_ALLY,
    HAWK_EYE_ENEMY,
    POLARIZATION,
}
