/// <summary>
/// Four language codes with implicit values; en is 0 and so the default.
/// </summary>
public enum Language
{
    en, ch,tr,jp
}
