/*
 * Aspect ratio options with implicit values; Unknown, declared last, is 5.
 */
namespace ELVAVAN
{
    public enum EAspectRatio
    {
        _16_9,
        _16_10,
        _3_2,
        _4_3,
        _5_4,
        Unknown
    }
}
