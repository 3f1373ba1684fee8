/*
 * Controls the tablet screen and its assistant panel. A plugged USB item selects the current case
 * file, and static calls show spoken lines or titled notifications in the panel. Every static
 * method goes through self, which Start sets, so each needs an instance that has started. Stat
 * increases arrive as a dictionary, are summed per stat and turned into one notification each.
 * From tutorial step 45 on, every message arms an auto-hide that fires a set time after the
 * typewriter finishes, and a shared request counter ensures only the newest message can close the
 * panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using ELVAVAN;
using System.IO;

public class TabletUIController : MonoBehaviourWait
{
    public Color NotificationColor;
    public Color NormalColor;
    public NavUIController navUIController;
    public CallPageUIController callUIController;
    public TutorialController tutorialController;
    public CurrentCaseController currentCaseController;

    public Button caseFileButton;

    public GameObject TabletNectar;
    public Text NectarSpeechText;
    public Text NectartTitle;

    public Sprite[] soundWaveStates;
    public Sprite[] notificationIcons;
    public Image speechImage;

    public static TabletUIController self;
    /// <summary>
    /// Incremented by every message that arms auto-hide; each pending hide compares its own copy
    /// against this value to tell whether a newer message has taken over.
    /// </summary>
    private static int hideRequestId;

    /// <summary>
    /// Seconds left until Update swaps the sound-wave sprite again.
    /// </summary>
    private float currentCooldown;
    public float speechRefreshRate=0.2f;

    public bool isSpeaking = false;
    public bool isNotification = false;
    public GameObject[] Pages;
    // Start is called before the first frame update
    void Start()
    {
        self = this;
    }

    public void USBPlugged(Transform t)
    {
        // The case file is identified by the name of the plugged object.
        currentCaseController.CurrentCaseFileName = t.name;
        caseFileButton.interactable = true;
        // Plugging the USB in during tutorial step 1 moves the tutorial on to step 2.
        if (tutorialController.CurrentTutorialStep == 1)
        {
            tutorialController.Step2();
        }
    }
    public void USBNotPlugged()
    {
        caseFileButton.interactable = false;
    }

    /// <summary>
    /// Each key needs a dash, and the segment after the first dash names the stat; for example
    /// 'x-PERC' adds to perception, and other tags are ignored. Values for the same stat are
    /// summed, so PERC entries of 0.25 and 0.5 give a single notification reading 0.75.
    /// </summary>
    public static void NectarTabletSpeak(Dictionary<string, float> latestStatIncreases)
    {
        float perceptionIncrease = 0f;
        float charisnaIncrease = 0f;
        float intelligenceIncrease = 0f;
        float vigorIncrease = 0f;

        foreach (KeyValuePair<string, float> kvp in latestStatIncreases)
        {
            string[] splittedName = kvp.Key.Split('-');
            if (splittedName[1] == "PERC")
            {
                perceptionIncrease += kvp.Value;
            }
            else if (splittedName[1] == "CHAR")
            {
                charisnaIncrease += kvp.Value;
            }
            else if (splittedName[1] == "INTEL")
            {
                intelligenceIncrease += kvp.Value;
            }
            else if (splittedName[1] == "VIGOR")
            {
                vigorIncrease += kvp.Value;
            }

           
        }
        // Only stats that rose get a message. Each call replaces the previous text in the same
        // panel, so when several stats rise the last message is the one left showing.
        if (perceptionIncrease > 0)
        {
            NectarTabletSpeak(ENotificationIcon.Perception, TranslationController.instance.GetTranslated("Perception Improved"), TranslationController.instance.GetTranslated("Perception stat increased by ") + perceptionIncrease.ToString("F2"), 4f);
        }
        if (charisnaIncrease > 0)
        {
            NectarTabletSpeak(ENotificationIcon.Charisma, TranslationController.instance.GetTranslated("Charisma Improved"), TranslationController.instance.GetTranslated("Charisma stat increased by ") + charisnaIncrease.ToString("F2"), 4f);
        }
        if (intelligenceIncrease > 0)
        {
            // At tutorial step 16 an intelligence gain gets a longer explanatory line, and the nav
            // buttons are switched to a fixed click state.
            if (TabletUIController.self.tutorialController.CurrentTutorialStep == 16)
            {
                NectarTabletSpeak(ENotificationIcon.Intelligence, TranslationController.instance.GetTranslated("Intelligence Improved"), TranslationController.instance.GetTranslated("Your answer was smart enough and resulted in an improvement to your overall intelligence stat. Intelligence stat increased by ") + intelligenceIncrease.ToString("F2"), 4f);
                TabletUIController.self.navUIController.ClickStates(false, false, false, true, false);
            }
            else{
                NectarTabletSpeak(ENotificationIcon.Intelligence, TranslationController.instance.GetTranslated("Intelligence Improved"), TranslationController.instance.GetTranslated("Intelligence stat increased by ") + intelligenceIncrease.ToString("F2"), 4f);

            }
        }
        if (vigorIncrease > 0)
        {

            NectarTabletSpeak(ENotificationIcon.Vigor, TranslationController.instance.GetTranslated("Endurance Improved"), TranslationController.instance.GetTranslated("Endurance stat increased by ") + vigorIncrease.ToString("F2"), 4f);

        }
        ShuffleManager.ShuffleAll();

    }
    /// <summary>
    /// Shows a plain spoken line under the default title. Placeholders of the form %name% are
    /// replaced in order by replacers, so replacers needs at least as many entries as there are
    /// matches.
    /// </summary>
    public static void NectarTabletSpeak(string text,float fadeOutTime=4f, params string[] replacers)
    {

        if (TabletUIController.self.tutorialController.CurrentTutorialStep >= 45)
        {

            // Captures this message's request number; if another message arrives before the timer
            // ends, the numbers differ and this hide is skipped. For example, message A takes 1
            // and message B takes 2; when A's wait ends, 1 != 2, so the panel stays open for B.
            int hideRequest = ++hideRequestId;
            // Listeners left by earlier messages are removed, so only this message's hide timer
            // starts when the typewriter finishes.
            TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic>().OnWritingFinished.RemoveAllListeners();
            TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic>().OnWritingFinished.AddListener(() =>
            {
                TabletUIController.self.Wait(fadeOutTime, () =>
                {
                    if (hideRequest == hideRequestId)
                        TabletUIController.NectarTabletHide();
                });
            });
        }

        // A spoken line takes the place of any notification, so the notification flag and the icon
        // highlight are cleared.
        if (TabletUIController.self.isNotification)
        {
            TabletUIController.self.isNotification = false;
            TabletUIController.self.speechImage.GetComponent<ELVAVAN.HighlighterTween>().StopHighlight();
        }
        // The lazy pattern matches the shortest %...% run, so '%a% and %b%' yields two matches
        // rather than one match spanning both. Replace swaps every occurrence of the matched text;
        // with replacers '3' and '4', the text becomes '3 and 4'.
        MatchCollection matched = new Regex(@"%.*?\%").Matches(text);
        int count = 0;


        foreach (var match in matched)
        {
            text = text.Replace(match.ToString(), replacers[count]);
            count++;
        }


        // A closed panel is opened with its text hidden, and the text appears 1.2 s later. An open
        // panel has its text object turned off and on again, so its components get a fresh disable
        // and enable with the new text.
        if (!TabletUIController.self.TabletNectar.activeSelf)
        {
            TabletUIController.self.TabletNectar.gameObject.SetActive(true);
            TabletUIController.self.NectarSpeechText.gameObject.SetActive(false);

            TabletUIController.self.NectartTitle.color = TabletUIController.self.NormalColor;
            TabletUIController.self.NectartTitle.text = "N.E.C.T.A.R";
            // Forces the title's parent layout to recompute at once, so it fits the new title
            // within this frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(TabletUIController.self.NectartTitle.transform.parent.GetComponent<RectTransform>());

            TabletUIController.self.NectarSpeechText.text = text;

            TabletUIController.self.Wait(1.2f, () =>
            {
                TabletUIController.self.NectarSpeechText.gameObject.SetActive(true);
            });
        }
        else
        {
            TabletUIController.self.NectarSpeechText.gameObject.SetActive(false);

            TabletUIController.self.NectartTitle.color = TabletUIController.self.NormalColor;
            TabletUIController.self.NectartTitle.text = "N.E.C.T.A.R";
            LayoutRebuilder.ForceRebuildLayoutImmediate(TabletUIController.self.NectartTitle.transform.parent.GetComponent<RectTransform>());
            TabletUIController.self.NectarSpeechText.text = text;


            TabletUIController.self.NectarSpeechText.gameObject.SetActive(true);

        }

    }
    /// <summary>
    /// Shows a notification with a bracketed title in NotificationColor. The icon chooses the
    /// sprite, and the four stat icons also play the stat-increase sound. Setting isNotification
    /// stops Update from cycling the sound-wave sprite.
    /// </summary>
    public static void NectarTabletSpeak(ENotificationIcon icon, string Title,string Message,float fadeOutTime=4f, params string[] replacers)
    {
        self.isNotification = true;
        string TitleFinal;
        switch (icon) { 
            case ENotificationIcon.None:
                // A None title may embed an image: the path is the text between the first pair of
                // single quotes, and the shown title is whatever follows the first ']'. For
                // example, [image:'icons/a.png']Found gives the path icons/a.png and the title
                // Found, and the sprite is loaded from under the streaming assets folder.
                if (Title.Contains("[image:"))
                {
                    string path = Title.Split('\'')[1];
                    TitleFinal = Title.Split(']')[1];
                    Debug.Log("Bulamadığı path:" + Path.Combine(Application.streamingAssetsPath, path));
                    TabletUIController.self.speechImage.sprite = Image2SpriteHelper.LoadNewSprite(Path.Combine(Application.streamingAssetsPath, path), 100.0f);

                }
                else
                {
                    TitleFinal = Title;
                    // Without an image, None uses the first icon sprite; the other icons use
                    // entries 1 to 7 in the order of the cases below.
                    TabletUIController.self.speechImage.sprite = TabletUIController.self.notificationIcons[0];

                }
                break;
            case ENotificationIcon.Perception:
                BonusSoundsController.StatIncreaseSound();
                TitleFinal = Title;
                TabletUIController.self.speechImage.sprite = TabletUIController.self.notificationIcons[1];
                break;
            case ENotificationIcon.Charisma:
                BonusSoundsController.StatIncreaseSound();
                TitleFinal = Title;
                TabletUIController.self.speechImage.sprite = TabletUIController.self.notificationIcons[2];
                break;
            case ENotificationIcon.Intelligence:
                BonusSoundsController.StatIncreaseSound();
                TitleFinal = Title;
                TabletUIController.self.speechImage.sprite = TabletUIController.self.notificationIcons[3];
                break;
            case ENotificationIcon.Vigor:
                BonusSoundsController.StatIncreaseSound();
                TitleFinal = Title;
                TabletUIController.self.speechImage.sprite = TabletUIController.self.notificationIcons[4];
                break;
            case ENotificationIcon.Argument:
                TitleFinal = Title;
                TabletUIController.self.speechImage.sprite = TabletUIController.self.notificationIcons[5];
                break;
            case ENotificationIcon.Evidence:
                TitleFinal = Title;
                TabletUIController.self.speechImage.sprite = TabletUIController.self.notificationIcons[6];
                break;
            case ENotificationIcon.NewCase:
                TitleFinal = Title;
                TabletUIController.self.speechImage.sprite = TabletUIController.self.notificationIcons[7];
                break;
            // Any other icon keeps whatever sprite is currently set.
            default:
                TitleFinal = Title;
                break;
        }
        // The highlight stays on until ShutUp or a later plain line stops it.
        TabletUIController.self.speechImage.GetComponent<ELVAVAN.HighlighterTween>().Highlight();
        MatchCollection matched = new Regex(@"%.*?\%").Matches(Message);
        int count = 0;


        foreach (var match in matched)
        {
            Message = Message.Replace(match.ToString(), replacers[count]);
            count++;
        }

        // Uses the same newest-message-wins auto-hide as the plain overload.
        if (TabletUIController.self.tutorialController.CurrentTutorialStep >= 45)
        {

            int hideRequest = ++hideRequestId;
            TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic>().OnWritingFinished.RemoveAllListeners();
            TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic>().OnWritingFinished.AddListener(() =>
            {
                TabletUIController.self.Wait(fadeOutTime, () =>
                {
                    if (hideRequest == hideRequestId)
                        TabletUIController.NectarTabletHide();
                });
            });
        }

        // Follows the same open-or-refresh sequence as the plain overload, but with the bracketed
        // title and the notification colour.
        if (!TabletUIController.self.TabletNectar.activeSelf)
        {
            TabletUIController.self.TabletNectar.gameObject.SetActive(true);
            TabletUIController.self.NectarSpeechText.gameObject.SetActive(false);

            TabletUIController.self.NectartTitle.color = TabletUIController.self.NotificationColor;
            TabletUIController.self.NectartTitle.text = "["+TitleFinal+"]";
            LayoutRebuilder.ForceRebuildLayoutImmediate(TabletUIController.self.NectartTitle.transform.parent.GetComponent<RectTransform>());

            TabletUIController.self.NectarSpeechText.text = Message;

            TabletUIController.self.Wait(1.2f, () =>
            {
                TabletUIController.self.NectarSpeechText.gameObject.SetActive(true);
            });
        }
        else
        {
            TabletUIController.self.NectarSpeechText.gameObject.SetActive(false);

            TabletUIController.self.NectartTitle.color = TabletUIController.self.NotificationColor;
            TabletUIController.self.NectartTitle.text = "[" + TitleFinal + "]";

            LayoutRebuilder.ForceRebuildLayoutImmediate(TabletUIController.self.NectartTitle.transform.parent.GetComponent<RectTransform>());
            TabletUIController.self.NectarSpeechText.text = Message;


            TabletUIController.self.NectarSpeechText.gameObject.SetActive(true);

        }

    }

    public static void NectarTabletHide()
    {
        // Plays the close state on the panel's Animator; TabletNectar's active flag is not changed
        // here.
        TabletUIController.self.TabletNectar.GetComponent<Animator>().Play("NECTAR_Close");
    }

    public void Speak()
    {
        // Starts the sound-wave animation; the first sprite change comes one refresh interval
        // later.
        currentCooldown = speechRefreshRate;
        isSpeaking = true;
    }

    public void ShutUp()
    {
        isSpeaking = false;
        // After a plain line the icon goes back to the still wave sprite, while a notification
        // keeps its icon and only loses the highlight. Either way the notification flag is
        // cleared.
        if (!isNotification)
        {
            speechImage.sprite = soundWaveStates[0];
        }
        else
        {
            TabletUIController.self.speechImage.GetComponent<ELVAVAN.HighlighterTween>().StopHighlight();
        }
        isNotification = false;

    }
    // Update is called once per frame
    void Update()
    {
        if (isSpeaking && !isNotification)
        {
            currentCooldown -= Time.deltaTime;
            if (currentCooldown < 0f)
            {
                // Picks one of the first four wave sprites at random, since the int upper bound is
                // exclusive, so soundWaveStates needs at least four entries.
                this.speechImage.sprite = this.soundWaveStates[Random.Range(0, 4)];
                currentCooldown = speechRefreshRate;
            }
        }
    }

    public void SetCurrentPage(int i)
    {
        
    }
}
