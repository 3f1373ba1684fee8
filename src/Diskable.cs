/// <summary>
/// What an argument disk carries: the dialogue item that a DiskUIController shows.
/// </summary>
public interface Diskable
{
}
