// Stand-in for DOTween's DG.Tweening namespace. src only imports it (CourtroomCalculations has the
// `using` and calls nothing from it); a namespace resolves only if it holds a type, hence the placeholder.
namespace DG.Tweening
{
    internal static class ImportedOnly { }
}
