/*
 * Reveals a TextMeshPro text one character at a time once the component is enabled, and lets any
 * key press skip to the full text. The coroutine and Update share the isFinished flag: either one
 * can set it, and the coroutine then leaves its loop and invokes OnTypingFinished.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;


namespace TMPro.Examples
{
    public class TeleType : MonoBehaviour
    {
        public UnityEvent OnTypingFinished;
        public float TeleTypeSpeed = 0.02f;
        private TMP_Text m_textMeshPro;
        bool isFinished;
        void Awake()
        {
            m_textMeshPro = GetComponent<TMP_Text>();
        }

        void OnEnable()
        {
            StartCoroutine("Typing");
        }

        IEnumerator Typing()
        {
            isFinished = false;
            // This forces the text mesh to get fully initialized right away as otherwise it doesn't until the next frame.
            m_textMeshPro.ForceMeshUpdate();

            // The stop point is the raw string length, which counts any rich text tags as well as
            // visible characters.
            int totalVisibleCharacters = m_textMeshPro.text.Length;
            m_textMeshPro.maxVisibleCharacters = 0; // How many characters should TextMeshPro display?

            while (!isFinished)
            {
                m_textMeshPro.maxVisibleCharacters += 1;
                if (m_textMeshPro.maxVisibleCharacters >= totalVisibleCharacters)
                {
                    Debug.Log("isFinished true");
                    isFinished = true;
                }

                yield return new WaitForSeconds(TeleTypeSpeed);
            }
            OnTypingFinished.Invoke();
        }

        private void Update()
        {
            if(Input.anyKeyDown)
            {
                if (!isFinished)
                {
                    // Skipping shows every character in the text info, but the coroutine still
                    // finishes its current wait before invoking OnTypingFinished.
                    m_textMeshPro.maxVisibleCharacters = m_textMeshPro.textInfo.characterCount;
                    isFinished = true;
                }
            }
        }
    }
}
