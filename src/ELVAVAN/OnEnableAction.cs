/*
 * Raises OnEnabled every time the component becomes enabled, including the first activation.
 */
using UnityEngine;
using UnityEngine.Events;

namespace ELVAVAN
{
    public class OnEnableAction : MonoBehaviour
    {
        public UnityEvent OnEnabled;

        private void OnEnable()
        {
            OnEnabled.Invoke();
        }
    }
}
