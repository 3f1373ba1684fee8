/// <summary>
/// Three stat check modes with implicit values; Full is 0 and so the default.
/// </summary>
public enum EStatCheckType
{
    Full,
    OnlyMinMax,
    OnlyModifier
}
