/*
 * Drives the title menu end to end: each test writes save files with GameTest's helpers or under
 * Globals paths, boots the game, sends click, type and wait commands to the returned Host, then
 * checks shown texts, the static translation state, saved config values and live Unity objects.
 * NewGame chains the commands from the title screen through character creation, so later tests
 * start on the desktop. The tests rely on GameTest having reset the game's statics and the save
 * folder before each one.
 */
using System.IO;
using System.Linq;
using ELVAVAN;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The title menu's jobs, played through the start's scene.</summary>
public class MenuTests : GameTest
{
    [Fact]
    public void StartUpReadsTheLanguageAndTranslatesTheTextsOnScreen()
    {
        // The config must be on disk before Boot, since start-up is where the language is read.
        Config("lang:ch", "masterSound:100", "sfxSound:100", "musicSound:100");

        var host = Boot();

        Assert.Equal(Language.ch, TranslationController.selectedLanguage);
        Assert.Contains("新游戏", host.ShownTexts());
        Assert.Contains("欢迎", host.ShownTexts());
    }

    [Fact]
    public void TranslationsFillPlaceholdersInOrderAndFallBackToTheEnglishKey()
    {
        Boot();
        TranslationController.selectedLanguage = Language.ch;

        Assert.Equal("客户", TranslationController.instance.GetTranslated("Client"));
        // The sentence has no Chinese entry, so the English key comes back, with its placeholders
        // still filled left to right by the arguments.
        Assert.Equal("Call Ann about the fee", TranslationController.instance.GetTranslated("Call %personname% about the %topic%", "Ann", "fee"));
        // An untranslated key with no arguments comes back unchanged, its placeholder included.
        Assert.Equal("Hi %characterName%", TranslationController.instance.GetTranslated("Hi %characterName%"));
    }

    [Theory]
    [InlineData("lang:tr", Language.tr)]
    [InlineData("lang:xx", Language.ch)]
    [InlineData(null, Language.en)]
    public void AnUnknownLanguageKeepsTheSelectionAndNoConfigTakesTheDefault(string line, Language expected)
    {
        // The selection is set to ch before booting so the unknown "xx" case can show that ch
        // survives.
        TranslationController.selectedLanguage = Language.ch;
        if (line != null) Config(line);

        Boot();

        // With no config file the selection becomes en even though ch was set, while an unknown
        // code leaves ch in place.
        Assert.Equal(expected, TranslationController.selectedLanguage);
    }

    [Fact]
    public void OptionsApplySavesTheVolumesAndLanguageAndRevertRestoresThem()
    {
        TranslationController.selectedLanguage = Language.en;
        var host = Boot();

        host.Execute("click Options");
        var mixer = Object.FindObjectOfType<OptionsController>().audioMixer;
        host.Execute("type MasterVolume 40");
        host.Execute("click NextLanguage");
        host.Execute("click Apply");
        host.Execute("wait 1");

        Assert.Equal("40", ConfigValue("masterSound"));
        Assert.Equal("ch", ConfigValue("lang"));
        // GetFloat must find the parameter and hold the value expected for a volume of 40.
        Assert.True(mixer.GetFloat("MasterSound", out float master) && master == -24f);
        Assert.Null(Object.FindObjectOfType<OptionsController>());

        host.Execute("click Options");
        host.Execute("type MasterVolume 90");
        // Revert must discard the unapplied 90, so the mixer and the saved masterSound both keep
        // the applied 40.
        host.Execute("click Revert");

        Assert.True(mixer.GetFloat("MasterSound", out master) && master == -24f);
        Assert.Equal("40", ConfigValue("masterSound"));
    }

    [Fact]
    public void TheLoadPageRestoresASavedCopyOverTheGameAndStartsAgain()
    {
        // The current game is at a later case than either saved copy, and deck.txt marks user data
        // that only the current game has.
        Config("lang:en", "CurrentTutorialStep:46", "StartedCase:3", "FinishedCase:3");
        File.WriteAllText(Path.Combine(Globals.appUserDataPath, "deck.txt"), "later progress");
        // Each saved copy is a sibling folder of the config path with its own userdata folder and
        // config file.
        Directory.CreateDirectory(Globals.appConfigPath + "-Rosie/userdata");
        File.WriteAllText(Path.Combine(Globals.appConfigPath + "-Rosie", Globals.appConfigFileName), "lang:en\nStartedCase:2\nFinishedCase:1\n");
        Directory.CreateDirectory(Globals.appConfigPath + "-Ruby/userdata");
        File.WriteAllText(Path.Combine(Globals.appConfigPath + "-Ruby", Globals.appConfigFileName), "lang:en\nStartedCase:3\nFinishedCase:2\n");
        var host = Boot();
        var firstMain = Object.FindObjectOfType<MainController>();

        host.Execute("click Load");
        Assert.Contains("The Second Case(Client:Second Client)", host.ShownTexts());
        host.Execute("click Restore2");
        host.Execute("wait 1");
        host.Execute("click Yes");
        host.Execute("wait 4");

        Assert.Equal("2", ConfigValue("FinishedCase"));
        Assert.False(File.Exists(Path.Combine(Globals.appUserDataPath, "deck.txt")));
        // Unity's Object converts to false once destroyed, so this proves the first MainController
        // was torn down and a new one took its place.
        Assert.False(firstMain);
        Assert.NotNull(Object.FindObjectOfType<MainController>());
    }

    /// <summary>Starts a new game from the title menu and installs the character with these choices.</summary>
    static Host NewGame(params string[] choices)
    {
        var host = Boot();
        // The caller's choices go between opening New Game and the closing Install, so every new
        // game ends with the character installed.
        foreach (var command in new[] { "wait 4", "click NewGame" }.Concat(choices).Concat(new[] { "click Install", "wait 2" }))
            host.Execute(command);
        return host;
    }

    [Fact]
    public void ANewGameInstallsTheCharacterOpensTheDesktopAndStartsTheClock()
    {
        // Install stays off until the name has two letters.
        NewGame("click Portrait2", "click Next", "click Install", "type CharacterName Ada Stone", "click Orator", "click Next", "click Academics", "click Next");

        Assert.Equal("Ada Stone", TXTReader.GetLineValue(Globals.appUserDataPath, Globals.characterSheetFileName, "charactername"));
        // The sheet stores the stats that follow from the Orator and Academics choices, and
        // Portrait2 is stored as image 2.
        Assert.Equal("5", TXTReader.GetLineValue(Globals.appUserDataPath, Globals.characterSheetFileName, "charisma"));
        Assert.Equal("1", TXTReader.GetLineValue(Globals.appUserDataPath, Globals.characterSheetFileName, "academics"));
        Assert.Equal("2", TXTReader.GetLineValue(Globals.appUserDataPath, Globals.characterSheetFileName, "characterImage"));
        var main = Object.FindObjectOfType<MainController>();
        Assert.True(main.OSScreen.activeInHierarchy);
        Assert.True(main.GetComponent<TimeManagement>().enabled);
        // The early Install click must be ignored without logging an exception.
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void TheClockCountsDownToTheCaseDateAndIsSavedForAContinuedGame()
    {
        var host = NewGame("click Portrait0", "type CharacterName Ada Stone", "click Detective", "click Elites");
        var main = Object.FindObjectOfType<MainController>();
        Assert.Equal("1 day 0 hour 0 minute", main.currentCase.GetRemainingTime());

        main.GetComponent<TimeManagement>().AddMinutes(90);

        // Adding 90 minutes to a full day leaves 22 hours 30 minutes; the expected texts use
        // singular units at zero and plural units otherwise.
        Assert.Equal("0 day 22 hours 30 minutes", main.currentCase.GetRemainingTime());
        // Switching TimeManagement off and on is what this test relies on to save the clock and
        // read it back.
        main.GetComponent<TimeManagement>().enabled = false;
        main.GetComponent<TimeManagement>().enabled = true;
        Assert.Equal(new System.DateTime(2279, 3, 13, 10, 30, 0), main.GetComponent<TimeManagement>().CurrentDate);
    }

    [Fact]
    public void ThePauseMenuStopsTimeAndQuitsToTheMenuOrTheProgram()
    {
        var host = NewGame("click Portrait0", "type CharacterName Ada Stone", "click Detective", "click Elites");
        var main = Object.FindObjectOfType<MainController>();
        host.Execute("wait 6");

        host.Execute("click MenuButton");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(main.menu.activeSelf);
        // Paused, the desk takes no click (the phone's tap would move the tutorial on); the menu's own buttons do.
        host.Execute("click TapPhone");
        host.Execute("click Continue");
        host.Execute("wait 2");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(main.menu.activeSelf);
        Assert.StartsWith("I'm N.E.C.T.A.R", PhoneUIController.self.speechText.text);

        host.Execute("click MenuButton");
        host.Execute("click QuitToMenu");
        Assert.False(main);
        Assert.False(Object.FindObjectOfType<MainController>().gameStarted);
        // The title runs again: its intro fades to the menu.
        host.Execute("wait 5");
        Assert.False(Object.FindObjectOfType<MainController>().intro.activeSelf);

        host.Execute("click Quit");
        Assert.True(host.QuitRequested);
    }
}
