/*
 * An empty TextMeshPro example component with no fields or behaviour.
 */
using UnityEngine;

namespace TMPro.Examples
{
    public class TMP_TextInfoDebugTool : MonoBehaviour
    {
		
	}

}
