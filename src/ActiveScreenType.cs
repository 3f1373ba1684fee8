/// <summary>
/// The desktop screen on show. The values are NavUIController's screen indexes, which also number
/// its ClickStates flags: 1 call, 2 mail, 3 case files, 4 profile, 5 arguments; 0 is no screen.
/// </summary>
public enum ActiveScreenType
{
    Call = 1,
    Mail = 2,
    Profile = 4,
    Arguments = 5
}
