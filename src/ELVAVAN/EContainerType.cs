/*
 * Container kinds with implicit values, from Left as 0 to FullScreen as 5.
 */
namespace ELVAVAN
{
    public enum EContainerType
    {
        Left,
        Right,
        Answer,
        Narrative,
        NarrativeMultiple,
        FullScreen
    }
}
