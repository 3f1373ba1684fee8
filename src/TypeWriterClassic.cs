/*
 * Reveals a UI Text's contents one character at a time from a coroutine, plays keystroke,
 * note-taking or nectar sounds, and fires start and finish events. OnEnable captures the current
 * text as the story and starts PlayText. Update watches Left Shift to shorten the per-character
 * wait and, after it has been held 0.7 seconds, to reveal growing runs of characters per step.
 * Writing ends when PlayText runs out of characters or when SkipTypeWriting is called, and
 * writingFinished makes the finish event fire once per run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class TypeWriterClassic : MonoBehaviour
{
    public bool PlayKeystrokes = true; // enabled in inspector

    public bool isSpeechLocked = false;

    public TypeWriterSoundStyle soundStyle;

    public string StartColorTag = "#00C400"; // Default Color is 'classic'/'green' for information coming from your business
    public string AdditiveColorCode = "#FFFFFF"; // Default Color is White for additive texts

    /// <summary>
    /// These hold the index of the last start colour tag and of the last closing tag in story, or
    /// -1 when a tag is absent.
    /// </summary>
    int colorStart = -1;
    int colorEnd = -1;

    public float speed;

    public UnityEvent OnWritingStarted;

    public UnityEvent OnWritingFinished;

    public bool PlayNectarSounds = false;

    private Text txt;
    private string story;
    private int counter;

    public bool writingFinished;

    public bool isAdditive = false;

    float originalSpeed;

    bool isFast = false;
    /// <summary>
    /// Extra characters added per step in fast mode. It grows by one each step and resets to 1 in
    /// SpeedDown.
    /// </summary>
    private int fastCharCounter = 1;
    bool isSpeedUp = false;
    /// <summary>
    /// Seconds Left Shift has been held; fast mode begins at 0.7.
    /// </summary>
    float fastTimeLimit = 0f;

    string additiveText;

    void OnEnable()
    {
        // Clear Typewriter
        StopCoroutine("PlayText");

        txt = GetComponent<Text>();
        // The text set before enabling becomes the story. Ordinary mode empties the display, while
        // additive mode keeps the full text but makes the base colour transparent.
        story = txt.text;
        if (!isAdditive)
        {
            txt.text = "";
        }
        else
        {
            txt.color = new Color(1, 1, 1, 0);
        }

        writingFinished = false;

        OnWritingStarted.Invoke();
        originalSpeed = speed;

        if (PlayNectarSounds)
        {
            OnWritingFinished.AddListener(() =>
            {
                NectarSoundsController.NectarSoundEnd();
            });
        }

        //Support for color tags;        
        colorStart = story.LastIndexOf("<color=" + StartColorTag + ">");
        // Only the last pair is used, so that tagged run is appended in one step instead of letter
        // by letter.
        colorEnd = story.LastIndexOf("</color>");

        StartCoroutine("PlayText");
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.LeftShift)) // Teclas nao mapeadas no InputManager, sera usado diretamente os KeyCodes da Unity
        {
            if (!writingFinished && !isSpeechLocked)
            {
                SpeedUp();
            }
        }

        if (Input.GetKeyUp(KeyCode.LeftShift))
        {
            if (!writingFinished && !isSpeechLocked)
            {
                SpeedDown();
            }
        }

        if (isSpeedUp)
        {
            if (fastTimeLimit < 0.7f) // Determina o tempo minimo para o efeito Fast ser acionado
            {
                fastTimeLimit += Time.deltaTime;
            }

            if(fastTimeLimit >= 0.7f)
            {
                isFast = true;
            }
        }
    }

    IEnumerator PlayText()
    {
        //Support for color tags;

        for (int i = 0; i < story.Length; i++)
        {
            if (i == colorStart)
            {
                // Substring takes a length, so it is measured from colorStart to the end of the
                // closing tag.
                txt.text += story.Substring(colorStart, colorEnd + 8 - colorStart);
                // With the tag at 5 and the closing tag at 20, 23 characters (indices 5 to 27) are
                // appended. i becomes 27, so the loop's increment resumes at 28, just past the
                // tag.
                i = colorEnd + 7;
            }
            else
            {
                if (!isAdditive)
                {
                    txt.text += story[i];

                    if (isFast)
                    {
                        int currentCharIndex = i; // Passando currentCharIndex para variavel auxiliar, pois o proprio currentCharIndex esta sendo utilizado como incremento no loop abaixo.

                        if(i + 1 < story.Length)
                        {
                            // Fast mode also appends the next fastCharCounter characters. At i =
                            // 10 with fastCharCounter 3, characters 11, 12 and 13 are added, i
                            // ends at 13 and the next step starts at 14.
                            while (i < currentCharIndex + fastCharCounter)
                            {
                                if (i + 1 < story.Length)
                                {
                                    txt.text += story[i + 1];
                                }
                                i++;
                            }
                            fastCharCounter++;
                        }
                    }
                }
                else
                {
                    // Additive mode rebuilds the text every step from the full story, with the
                    // additive colour tag in front and a closing tag whose position advances with
                    // i.
                    additiveText = story.Insert(0, "<color=" + AdditiveColorCode + ">");
                    // On the last character no closing tag is inserted and the display is left
                    // unchanged.
                    if (story.Length > i + 1)
                    {
                        additiveText = additiveText.Insert(16 + i + 1, "</color>");

                        if (isFast)
                        {
                            int currentCharIndex = i; // Passando currentCharIndex para variavel auxiliar, pois o proprio currentCharIndex esta sendo utilizado como incremento no loop abaixo.
                            if(i + 1 < story.Length)
                            {
                                while (i < currentCharIndex + fastCharCounter)
                                {
                                    if (i + 2 < story.Length)
                                    {
                                        additiveText = story.Insert(0, "<color=" + AdditiveColorCode + ">");
                                        additiveText = additiveText.Insert(17 + i + 1, "</color>");
                                    }
                                    i++;
                                }

                                fastCharCounter++;
                            }
                        }

                        txt.text = additiveText;
                    }
                }

            }

            if (PlayKeystrokes)
            {
                // Keystroke styles sound on every second character, and counter is not reset
                // between runs.
                if (counter % 2 == 0)
                {
                    if (soundStyle == TypeWriterSoundStyle.Business)
                    {
                        KeystrokeSoundsController.StrokeSound1();
                    }
                    else if (soundStyle == TypeWriterSoundStyle.Client)
                    {
                        KeystrokeSoundsController.StrokeSound2();
                    }
                    else if (soundStyle == TypeWriterSoundStyle.Other)
                    {
                        KeystrokeSoundsController.StrokeSound3();
                    }
                }
                counter++;

                if (soundStyle == TypeWriterSoundStyle.NoteTaking)
                {
                    NotepadSoundsController.PlayRandomWritingSound();
                }
            }
            else if (PlayNectarSounds)
            {
                NectarSoundsController.NectarSound();
                counter++;
            }

            // speed is reread each step, so SpeedUp and SpeedDown take effect from the next
            // character.
            yield return new WaitForSeconds(speed);

        }

        // end of the coroutine
        if (!writingFinished)
        {
            // At the natural end this restores normal speed, fires the finish event and marks the
            // run done, so SkipTypeWriting will not fire the event again.
            SpeedDown();
            OnWritingFinished.Invoke();
            writingFinished = true;
        }
    }

    public void SpeedDown()
    {
        fastCharCounter = 1;
        speed = originalSpeed;
        isFast = false;
        isSpeedUp = false;
        fastTimeLimit = 0f;
    }

    public void SpeedUp()
    {
        isSpeedUp = true;
        // The 0.005 second wait per character applies at once. Revealing several characters per
        // step waits for Update's 0.7 second timer.
        speed = 0.005f;
    }

    public void SkipTypeWriting()
    {
        StopCoroutine("PlayText");
        // Shows the raw story, tags included; additive mode wraps it in the additive colour.
        txt.text = isAdditive ? "<color=" + AdditiveColorCode + ">" + story + "</color>" : story;

        // call end event
        if (!writingFinished)
        {
            // Fires the finish event only if PlayText had not already done so.
            SpeedDown();
            OnWritingFinished.Invoke();
            writingFinished = true;
        }
    }
}
