/*
 * Drives the options screen: language selection and three volume sliders mapped onto AudioMixer
 * parameters, with settings stored in the app config file as key:value lines. OnEnable loads
 * stored values into the sliders and applies them, and the Set methods push slider changes to the
 * mixer. ApplyButton writes the language and volumes to the config, while RevertButton reloads
 * them from it. Both close the screen and stop the jury mumbling.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using ELVAVAN;

public class OptionsController : MonoBehaviour
{
    public CurrentCaseController currentCaseController;

    public CallPageUIController callPageUIController;

    public Animator optionsScreenAnimator;
    public Slider masterVolume;
    public Text masterVolumeText;
    public Slider sfxVolume;
    public Text sfxText;
    public Slider musicVolume;
    public Text musicText;
    public string[] LanguageOptions;
    public Text LanguageText;
    public AudioMixer audioMixer;
    public JurySoundsController jSoundsController;
    /// <summary>
    /// Last applied volumes, kept on the slider scale; ApplyButton saves these rather than reading
    /// the sliders.
    /// </summary>
    float mastSound;
    float sfSound;
    float musSound;
    int currentLanguageIndex;

    private void OnEnable()
    {
        currentLanguageIndex = TranslationController.GetLanguageIndex();
        LanguageText.text = LanguageOptions[currentLanguageIndex];

        // The config is created first so the reads below find the file; a missing or non-numeric
        // value makes TryParse yield 0.
        MainController.CreateAppConfigIfNotExists();
        string masterSound = TXTReader.GetLineValue(Globals.appConfigPath, Globals.appConfigFileName, "masterSound", ":");
        string sfxSound = TXTReader.GetLineValue(Globals.appConfigPath, Globals.appConfigFileName, "sfxSound", ":");
        string musicSound = TXTReader.GetLineValue(Globals.appConfigPath, Globals.appConfigFileName, "musicSound", ":");

        float.TryParse(masterSound, out mastSound);
        float.TryParse(sfxSound, out sfSound);
        float.TryParse(musicSound, out musSound);

        masterVolume.value = mastSound;
        sfxVolume.value = sfSound;
        musicVolume.value = musSound;
        masterVolumeText.text = masterVolume.value.ToString("F0");
        sfxText.text = sfxVolume.value.ToString("F0");
        musicText.text = musicVolume.value.ToString("F0");
        SetMasterSound();
        SetMusicSound();
        SetSFXSound();
    }

    /// <summary>
    /// Steps forward only while a later option exists, and modulo 2 keeps the index at 0 or 1. With
    /// two options, 0 goes to 1 and 1 stays.
    /// </summary>
    public void NextLanguage()
    {
        if (currentLanguageIndex + 1 <= LanguageOptions.Length - 1)
            currentLanguageIndex = (currentLanguageIndex + 1) % 2;

        TranslationController.SetLanguage(currentLanguageIndex);
        LanguageText.text = LanguageOptions[currentLanguageIndex];
    }

    /// <summary>
    /// Steps back only above index 0, then applies and shows the language at once, before
    /// ApplyButton saves it.
    /// </summary>
    public void PrevLanguage()
    {
        if (currentLanguageIndex - 1 >= 0)
            currentLanguageIndex = (currentLanguageIndex - 1) % 2;

        TranslationController.SetLanguage(currentLanguageIndex);
        LanguageText.text = LanguageOptions[currentLanguageIndex];
    }

    public void SetMasterSound()
    {
        mastSound = masterVolume.value;
        // Maps the slider linearly onto -40..0 for the mixer: 100 gives 0, 50 gives -20 and 0
        // gives -40.
        float masterValue = ((40f * (mastSound) / 100f) - 40);
        audioMixer.SetFloat("MasterSound", masterValue);
        masterVolumeText.text = mastSound.ToString("F0");
    }

    public void SetMusicSound()
    {
        musSound = musicVolume.value;
        // Music uses a narrower range: 100 gives 0 and 0 gives -20.
        float musicValue = ((20f * (musSound) / 100f) - 20);
        audioMixer.SetFloat("MusicSound", musicValue);
        musicText.text = musSound.ToString("F0");
    }

    public void SetSFXSound()
    {
        // Each SFX change starts the jury mumbling and plays a keystroke; ApplyButton and
        // RevertButton stop the mumbling when the screen closes.
        jSoundsController.StartMumbling();
        KeystrokeSoundsController.StrokeSound1();

        sfSound = sfxVolume.value;
        float sfxValue = ((20f * (sfSound) / 100f) - 20);
        // Keystrokes sit 10 below the other effect channels, so slider 100 gives 0 for effects and
        // -10 for keystrokes.
        float keystrokeValue = sfxValue - 10;
        audioMixer.SetFloat("JurySound", sfxValue);
        audioMixer.SetFloat("KeystrokeSound", keystrokeValue);
        audioMixer.SetFloat("NectarSound", sfxValue);
        audioMixer.SetFloat("SFXSound", sfxValue);
        sfxText.text = sfSound.ToString("F0");
    }

    public void ApplyButton()
    {
        //SaveLangConfig
        TXTReader.SetLine(Globals.appConfigPath, Globals.appConfigFileName, "lang", TranslationController.selectedLanguage.ToString(), ":");

        if (currentCaseController.currentCaseEntity != null && currentCaseController.CurrentCaseFileName != null
            && currentCaseController.CurrentCaseFileName != string.Empty && currentCaseController.CurrentCaseFileName.Trim() != "")
        {
            Debug.Log("CaseFileName:" + currentCaseController.CurrentCaseFileName);

            currentCaseController.CurrentCaseFileName = currentCaseController.CurrentCaseFileName;
        }

        if (callPageUIController.gameObject.activeSelf)
        {
            // Replaces the call subject with the current case entity's character that has the same
            // characterPic; Find returns null if none matches.
            callPageUIController.subject = currentCaseController.currentCaseEntity.Characters.Find(x => x.characterPic == callPageUIController.subject.characterPic);
        }

        // Values are saved without decimals, matching how OnEnable reads them back.
        TXTReader.SetLine(Globals.appConfigPath, Globals.appConfigFileName, "masterSound", mastSound.ToString("F0"), ":");
        TXTReader.SetLine(Globals.appConfigPath, Globals.appConfigFileName, "musicSound", musSound.ToString("F0"), ":");
        TXTReader.SetLine(Globals.appConfigPath, Globals.appConfigFileName, "sfxSound", sfSound.ToString("F0"), ":");
        optionsScreenAnimator.Play("Close");
        jSoundsController.StopMumbling(0.5f, -2);
    }

    public void RevertButton()
    {
        // Only 'en' and 'ch' are recognised; any other stored value leaves the selected language
        // as it is.
        string lang = TXTReader.GetLineValue(Globals.appConfigPath, Globals.appConfigFileName, "lang", ":");

        if (lang == "en")
            TranslationController.selectedLanguage = Language.en;
        else if (lang == "ch")
            TranslationController.selectedLanguage = Language.ch;

        string masterSound = TXTReader.GetLineValue(Globals.appConfigPath, Globals.appConfigFileName, "masterSound", ":");
        string sfxSound = TXTReader.GetLineValue(Globals.appConfigPath, Globals.appConfigFileName, "sfxSound", ":");
        string musicSound = TXTReader.GetLineValue(Globals.appConfigPath, Globals.appConfigFileName, "musicSound", ":");

        float.TryParse(masterSound, out mastSound);
        float.TryParse(sfxSound, out sfSound);
        float.TryParse(musicSound, out musSound);

        masterVolume.value = mastSound;
        sfxVolume.value = sfSound; 
        musicVolume.value = musSound;

        masterVolumeText.text = masterVolume.value.ToString("F0");
        sfxText.text = sfxVolume.value.ToString("F0");
        musicText.text = musicVolume.value.ToString("F0");

        // Reapplies the reloaded values to the mixer; SetSFXSound also restarts the mumbling,
        // which StopMumbling then ends.
        SetMasterSound();
        SetSFXSound();
        SetMusicSound();
        optionsScreenAnimator.Play("Close");
        jSoundsController.StopMumbling(0.5f, -2);
    }

}
