/// <summary>
/// Two fade directions; FadeIn is 0, so an unassigned field reads as FadeIn.
/// </summary>
public enum FadeType
{
    FadeIn,
    FadeOut
}
