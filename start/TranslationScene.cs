// The translation tool's scene (scene 1; `dotnet run --project start -- translation` opens it): the
// object named CurrentCaseController holds the case controller and TranslationGod, which finds the
// controller with GetComponent (ExportTranslation runs only under that object name). Its fields,
// language toggles and buttons are those TranslationGod reads and offers; the files go to and come
// from the export folder (Globals.appExportPath) unless other folders are typed.
using System.IO;
using ELVAVAN;
using UnityEngine;
using UnityEngine.UI;

public class TranslationScene
{
    public void Build()
    {
        // The tool runs where the game is installed: loading a case copies it into the taken-cases
        // folder that the install creates (UIInstallController), and TranslationGod works in English.
        IOHelper.DirectoryExists(Path.Combine(Globals.takenCasesDirectory, "en"), true);

        var canvas = GameScene.Ui("Canvas", null).transform;
        canvas.gameObject.AddComponent<Canvas>();
        GameScene.Label("Title", canvas, "Translation tool");
        var tool = GameScene.Ui("CurrentCaseController", canvas);
        tool.AddComponent<CurrentCaseController>();
        var god = tool.AddComponent<TranslationGod>();

        god.currentCaseNameVanillaExport = Field("ExportCase", canvas, "Case to export", "case0");
        GameScene.Button("Export", canvas, god.ExportVanillaExcel, "Export case for translation");

        god.exported_Case_txt_folder = Field("ExportedFolder", canvas, "Exported sheet folder", Globals.appExportPath);
        god.exported_Case_txt_file = Field("ExportedFile", canvas, "Exported sheet file", "translationExport.txt");
        god.web_source_txt_folder = Field("WebFolder", canvas, "Web sheet folder", Globals.appExportPath);
        god.web_source_txt_file = Field("WebFile", canvas, "Web sheet file", "translated.txt");
        GameScene.Button("Combine", canvas, god.CombineFilesEnum, "Combine into Kombine.txt");

        god.currentCaseName = Field("ImportCase", canvas, "Case to import into", "case0");
        god.translationSourceDirectoryPath = Field("SheetFolder", canvas, "Translated sheet folder", Globals.appExportPath);
        god.translationSourceFilename = Field("SheetFile", canvas, "Translated sheet file", "translated.txt");
        god.ch = Toggle("Chinese", canvas, true);
        god.jp = Toggle("Japanese", canvas, false);
        god.proof = Toggle("ProofRead", canvas, false);
        GameScene.Button("Import", canvas, god.ExportExcelAndJson, "Import sheet and export JSON");
    }

    /// <summary>An input field whose text child shows its caption and value.</summary>
    static InputField Field(string name, Transform parent, string caption, string text)
    {
        var field = GameScene.Ui(name, parent).AddComponent<InputField>();
        var shown = GameScene.Label("Text", field.transform, caption + ": ");
        field.onValueChanged.AddListener(value => shown.text = caption + ": " + value);
        field.text = text;
        return field;
    }

    /// <summary>A language toggle whose label shows its state.</summary>
    static Toggle Toggle(string name, Transform parent, bool isOn)
    {
        var toggle = GameScene.Ui(name, parent).AddComponent<Toggle>();
        var label = GameScene.Label("Label", toggle.transform, name + ": off");
        toggle.onValueChanged.AddListener(on => label.text = name + (on ? ": on" : ": off"));
        toggle.isOn = isOn;
        return toggle;
    }
}
