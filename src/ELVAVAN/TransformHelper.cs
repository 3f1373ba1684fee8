/*
 * Destroys all children of a transform. Destroy is deferred to the end of the frame, so childCount
 * and the child indexes stay fixed while the loop runs.
 */
using UnityEngine;

namespace ELVAVAN
{
    public class TransformHelper : MonoBehaviour
    {
        public static void DeleteChilds(Transform parent)
        {
            for (var i = 0; i < parent.childCount; i++)
            {
                Destroy(parent.GetChild(i).gameObject);
            }
        }
    }
}
