/// <summary>
/// Five typewriter sound styles, from Attorney as 0 to Business as 4.
/// </summary>
public enum TypeWriterSoundStyle
{
    Attorney, Client, NoteTaking, Other, Business
}
