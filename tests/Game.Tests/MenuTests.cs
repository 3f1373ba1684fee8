using System.IO;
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
        Assert.Equal("Call Ann about the fee", TranslationController.instance.GetTranslated("Call %personname% about the %topic%", "Ann", "fee"));
        Assert.Equal("Hi %characterName%", TranslationController.instance.GetTranslated("Hi %characterName%"));
    }

    [Theory]
    [InlineData("lang:tr", Language.tr)]
    [InlineData("lang:xx", Language.ch)]
    [InlineData(null, Language.en)]
    public void AnUnknownLanguageKeepsTheSelectionAndNoConfigTakesTheDefault(string line, Language expected)
    {
        TranslationController.selectedLanguage = Language.ch;
        if (line != null) Config(line);

        Boot();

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
        Assert.True(mixer.GetFloat("MasterSound", out float master) && master == -24f);
        Assert.Null(Object.FindObjectOfType<OptionsController>());

        host.Execute("click Options");
        host.Execute("type MasterVolume 90");
        host.Execute("click Revert");

        Assert.True(mixer.GetFloat("MasterSound", out master) && master == -24f);
        Assert.Equal("40", ConfigValue("masterSound"));
    }

    [Fact]
    public void TheLoadPageRestoresASavedCopyOverTheGameAndStartsAgain()
    {
        Config("lang:en", "CurrentTutorialStep:46", "StartedCase:2", "FinishedCase:2");
        File.WriteAllText(Path.Combine(Globals.appUserDataPath, "deck.txt"), "later progress");
        Directory.CreateDirectory(Globals.appConfigPath + "-Rosie/userdata");
        File.WriteAllText(Path.Combine(Globals.appConfigPath + "-Rosie", Globals.appConfigFileName), "lang:en\nStartedCase:2\nFinishedCase:1\n");
        var host = Boot();
        var firstMain = Object.FindObjectOfType<MainController>();

        host.Execute("click Load");
        Assert.Contains("The Second Case(Client:Second Client)", host.ShownTexts());
        host.Execute("click Restore");
        host.Execute("wait 1");
        host.Execute("click Yes");
        host.Execute("wait 4");

        Assert.Equal("1", ConfigValue("FinishedCase"));
        Assert.False(File.Exists(Path.Combine(Globals.appUserDataPath, "deck.txt")));
        Assert.False(firstMain);
        Assert.NotNull(Object.FindObjectOfType<MainController>());
    }
}
