/// <summary>
/// The value indexes the notification icon arrays: 0 default, 1 to 4 the stats, 5 argument,
/// 6 evidence, 7 new case. None and OS are the default icon, whose title may name an image.
/// </summary>
public enum ENotificationIcon
{
    Default,
    None = Default,
    OS = Default,
    Perception,
    Charisma,
    Intelligence,
    Vigor,
    Argument,
    Evidence,
    NewCase
}
