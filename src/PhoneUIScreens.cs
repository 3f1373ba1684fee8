/// <summary>
/// Describes all the available views within the UI.
/// </summary>
public enum PhoneUIScreens
{
    /// <summary>
    /// Nectar is 0 and so the default value of this type.
    /// </summary>
    Nectar,Contacts
}
