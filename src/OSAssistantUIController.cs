/*
 * Shows a single assistant message box reached through the static self, and animates a speech
 * waveform while isSpeaking is set. Generate fills and shows the box; StopSpeaking ends the
 * waveform.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class OSAssistantUIController : MonoBehaviourWait
{
    public static OSAssistantUIController self;

    public TMP_Text title;
    public TMP_Text context;
    public Image speechImage;
    public Sprite[] soundWaveStates;

    public float speechRefreshRate = 0.02f;
    float currentCooldown;

    string originalTitle;
    string originalMessage;
    public bool isSpeaking;

    /// <summary>
    /// Awake sets self and hides the object, so Generate only works once Awake has run.
    /// </summary>
    public void Awake()
    {
        self = GetComponent<OSAssistantUIController>();
        gameObject.SetActive(false);
    }

    public static void Generate(string titleText, string descriptionText)
    {
        // Deactivating before reactivating makes Unity run the disable and enable callbacks again,
        // even when the box is already visible.
        self.gameObject.SetActive(false);
        self.currentCooldown = self.speechRefreshRate;
        self.title.text = titleText;
        self.context.text = descriptionText;
        self.gameObject.SetActive(true);
        self.isSpeaking = true;
        self.originalMessage = descriptionText;
        self.originalTitle = titleText;
    }

    public void StopSpeaking()
    {
        self.isSpeaking = false;
        speechImage.sprite = soundWaveStates[0];
    }

    private void Update()
    {
        if (isSpeaking)
        {
            currentCooldown = currentCooldown - Time.deltaTime;
            if (currentCooldown < 0)
            {
                // Random.Range with ints excludes 4, so frames 0 to 3 are picked and
                // soundWaveStates needs at least four sprites.
                speechImage.sprite = soundWaveStates[Random.Range(0, 4)];
                currentCooldown = speechRefreshRate;
            }
        }
    }
}
