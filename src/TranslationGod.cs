/*
 * Moves translated text between '$'-separated row files and the case data held by the
 * CurrentCaseController on the same GameObject. ExportVanillaExcel gives that controller a case
 * name and calls its ExportTranslation. CombineFilesEnum starts a coroutine that walks an exported
 * case file row by row, takes the Chinese, Japanese and proofread cells from a second file, and
 * writes the merged rows to Kombine.txt under Globals.appExportPath. ExportExcelAndJson reads one
 * translated file and writes the text chosen by the language toggles into the controller's
 * currentCaseEntity and into argument variations loaded from StreamingAssets. It then calls
 * ExportTranslation and writes both objects as JSON. Start must run first, because it fetches the
 * controller that both export methods use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using ELVAVAN;
using Michsky.MUIP;
using UnityEngine.UI;
using System.Linq;
using System.IO;


public class TranslationGod : MonoBehaviour
{

    /// <summary>
    /// Set in Start with GetComponent, so a CurrentCaseController must be on the same GameObject.
    /// The field stays null until Start runs, and ExportVanillaExcel and ExportExcelAndJson both
    /// use it without checking.
    /// </summary>
    CurrentCaseController cController;

    /// <summary>
    /// Case name typed for ExportVanillaExcel. It becomes cController.CurrentCaseFileName just
    /// before ExportTranslation is called.
    /// </summary>
    public InputField currentCaseNameVanillaExport;

    /// <summary>
    /// Case name for ExportExcelAndJson. It is passed to the controller and also names the
    /// variations file that is read: a value of 'Case1' reads 'Case1-argument-variations.txt'.
    /// </summary>
    public InputField currentCaseName;
    /// <summary>
    /// Folder and file of the translated row file that ExportExcelAndJson reads. Both strings go to
    /// IOHelper.GetFileString as typed.
    /// </summary>
    public InputField translationSourceDirectoryPath;
    public InputField translationSourceFilename;

    /// <summary>
    /// Cell positions in the translated file. ExportExcelAndJson uses them, and so does the
    /// web-file side of CombineFiles. With the defaults the highest index read is 7, so every row
    /// needs at least eight cells. Changing one value changes which cell every branch reads.
    /// </summary>
    public int ImportTypeColumnIndex = 0;
    public int ImportKeyColumnIndex = 1;
    public int ImportEnglishTextColumnIndex = 4;
    public int ImportChineseTextColumnIndex = 5;
    public int ImportJapaneseTextColumnIndex = 6;
    public int ImportProofReadTextColumnIndex = 7;

    /// <summary>
    /// Cell positions in the exported case file that CombineFiles reads. This layout differs from
    /// the Import set: proofread is at 4 and English at 5. Cells are copied by role, not by
    /// position. With the defaults, web cell 7 (proofread) is written into export cell 4, and web
    /// cells 5 and 6 go into export cells 6 and 7.
    /// </summary>
    public int OriginalTypeColumnIndex = 0;
    public int OriginalKeyColumnIndex = 1;
    public int OriginalEnglishTextColumnIndex = 5;
    public int OriginalChineseTextColumnIndex = 6;
    public int OriginalJapaneseTextColumnIndex = 7;
    public int OriginalProofReadTextColumnIndex = 4;


    /// <summary>
    /// Folder and file of the exported case rows that CombineFiles walks. Their row order sets the
    /// order of Kombine.txt.
    /// </summary>
    public InputField exported_Case_txt_folder;
    public InputField exported_Case_txt_file;
    /// <summary>
    /// Folder and file of the translated rows that CombineFiles searches once for each exported
    /// row.
    /// </summary>
    public InputField web_source_txt_folder;
    public InputField web_source_txt_file;

    /// <summary>
    /// Index into currentCaseEntity.HighlightMessages for the next HIGHLIGHTS row.
    /// ExportExcelAndJson resets it to 0 at the start and only a Content row advances it.
    /// </summary>
    int HighlightIndex;
    /// <summary>
    /// Index into currentCaseEntity.CaseResults for the next CASE_RESULTS row. It is reset to 0 at
    /// the start of ExportExcelAndJson and only a GoodWillDescription row advances it.
    /// </summary>
    int CaseResultIndex;

    /// <summary>
    /// Merged rows built by CombineFiles, at least one per exported row. A type-and-key match can
    /// add more than one. The list is cleared at the start of each run and keeps the last result
    /// afterwards.
    /// </summary>
    public List<string> newLines;

    /// <summary>
    /// Language choice for ExportExcelAndJson. The toggles are read on every row, but that method
    /// runs within one call, so a single toggle state applies to the whole file.
    /// </summary>
    public Toggle ch;
    public Toggle jp;
    public Toggle proof;

    // Start is called before the first frame update
    void Start()
    {
        // GetComponent returns null when this GameObject has no CurrentCaseController, and the
        // export methods would then throw on their first use of cController.
        cController = this.GetComponent<CurrentCaseController>();
        // Setting the static language to en makes ExportExcelAndJson read argument variations from
        // StreamingAssets/cases/en/, as long as no other code changes
        // TranslationController.selectedLanguage before then.
        TranslationController.selectedLanguage = Language.en;
    }

    #region Export Vanilla
    public void ExportVanillaExcel()
    {
        // ExportTranslation takes no arguments, so the name typed here is the only way this method
        // passes a case to the controller. It is assigned before the call so the controller
        // already has it.
        cController.CurrentCaseFileName = currentCaseNameVanillaExport.text;
        cController.ExportTranslation();
    }
    #endregion




    #region Import Combine

    /// <summary>
    /// Entry point for the UI. CombineFiles is an iterator, so calling it directly would only
    /// create the enumerator and run none of its body. StartCoroutine makes Unity advance it once
    /// per frame.
    /// </summary>
    public void CombineFilesEnum()
    {
        StartCoroutine(CombineFiles());
    }

    /// <summary>
    /// Running counts of each position-matched row kind seen so far in the exported file. Each
    /// count is the zero-based position of the web row that the next exported row of that kind
    /// takes. They are fields, and CombineFiles resets them at the start of every run.
    /// </summary>
    int combinedCharacterCount = 0;
    int combinedHighlightsSpeakerCount = 0;
    int combinedHighlightsTitleCount = 0;
    int combinedHighlightsContentCount = 0;
    int combinedCaseResultsTitleCount = 0;
    int combinedCaseResultsDescriptionCount = 0;

    /// <summary>
    /// Produces Kombine.txt. Each exported row is kept in order and gets its Chinese, Japanese and
    /// proofread cells from the web file. When no web row matches, cell 3 is set to TRUE instead.
    /// Six row kinds are matched by position among rows of the same kind, and every other row is
    /// matched by type and key.
    /// </summary>
    IEnumerator CombineFiles()
    {
        // Cleared first so that rows from a previous run are not written to Kombine.txt again.
        newLines.Clear();

        // Scan counters for web rows of each kind. Each is reset to 0 before its scan, so the
        // count always starts at the top of the web file.
        int webCharacterIndex = 0;
        int webHighlightsSpeakerIndex = 0;
        int webHighlightsTitleIndex = 0;
        int webHighlightsContentIndex = 0;
        int webCaseResultsTitleIndex = 0;
        int webCaseResultsDescriptionIndex = 0;

        // The export file is read whole before any row is handled. An empty file still becomes one
        // row holding one empty cell, and that row throws as soon as a cell past index 0 is read.
        string raw = IOHelper.GetFileString(exported_Case_txt_folder.text, exported_Case_txt_file.text);
        // TrimEnd removes trailing line breaks so the file's final newline does not create an
        // empty row. A blank line in the middle of the file still becomes a row and fails as a
        // short row.
        string[] lines = raw.TrimEnd('\n').Split('\n');

        // Reset after the export file is read and before any row is counted. Because these are
        // fields, the counts from an earlier run would otherwise shift every positional match.
        combinedCharacterCount = 0;
        combinedHighlightsSpeakerCount = 0;
        combinedHighlightsTitleCount = 0;
        combinedHighlightsContentCount = 0;
        combinedCaseResultsTitleCount = 0;
        combinedCaseResultsDescriptionCount = 0;


        // The web file is read and split into lines once, before the loop. Its rows are split into
        // cells again inside every scan below.
        string webLines_raw = IOHelper.GetFileString(web_source_txt_folder.text, web_source_txt_file.text);
        string[] WebLines = webLines_raw.TrimEnd('\n').Split('\n');


        foreach (string line in lines)
        {
            // One exported row per frame: yield return null hands control back to Unity. A file of
            // 300 rows therefore takes at least 300 frames, and the application keeps updating
            // meanwhile.
            Debug.Log(".");
            yield return null;

            // Doubling "$$" into "$_$" keeps each empty cell as "_", so column positions survive.
            // The Replace runs twice because a run like "$$$" only has its first pair replaced in
            // one pass. For example, "A$$$B" becomes "A$_$$B" after one pass and "A$_$_$B" after
            // two. Every row is assumed to hold at least eight cells (the export's last line
            // break is trimmed above). A shorter row throws IndexOutOfRangeException and ends
            // the coroutine before anything is written.
            string[] cols = line.Replace("$$", "$_$").Replace("$$", "$_$").Split('$');
            Debug.Log("CURRENT LINE:" + line);

            // Type and key decide the branch below. The language cells are read here only to be
            // logged, and are overwritten in cols when a match is found.
            string OriginalType = cols[OriginalTypeColumnIndex];
            Debug.Log("OriginalType:" + OriginalType);

            string OriginalKey = cols[OriginalKeyColumnIndex];
            Debug.Log("OriginalKey:" + OriginalKey);

            string OriginalEnglish = cols[OriginalEnglishTextColumnIndex];
            Debug.Log("OriginalEnglish:" + OriginalEnglish);

            string OriginalChinese = cols[OriginalChineseTextColumnIndex];
            Debug.Log("OriginalChinese:" + OriginalChinese);

            string OriginalJapanese = cols[OriginalJapaneseTextColumnIndex];
            Debug.Log("OriginalJapanese:" + OriginalJapanese);

            string OriginalProofRead = cols[OriginalProofReadTextColumnIndex];
            Debug.Log("OriginalProofRead:" + OriginalProofRead);

            // Character names are matched by position: the n-th CHARACTER_NAME row of the export
            // takes the n-th CHARACTER_NAME row of the web file, whatever their keys. For example,
            // when two character rows have already been seen (combinedCharacterCount is 2), the
            // scan counts web character rows 0, 1 and 2 and copies from the third.
            if (OriginalType == "CHARACTER_NAME")
            {
                bool found = false;

                // Restarting at 0 makes each scan count web character rows from the top of the
                // file. The wanted position comes from combinedCharacterCount, which persists from
                // row to row.
                webCharacterIndex = 0;

                foreach (var webLine in WebLines)
                {
                    // The web row is split the same way as the export row, so both keep their
                    // empty cells. It is read with the Import indices because the two files order
                    // their columns differently.
                    string[] webCols = webLine.Replace("$$", "$_$").Replace("$$", "$_$").Split('$');
                    string webType = webCols[ImportTypeColumnIndex];
                    string webKey = webCols[ImportKeyColumnIndex];
                    string webEnglish = webCols[ImportEnglishTextColumnIndex];
                    string webChinese = webCols[ImportChineseTextColumnIndex];
                    string webJapanese = webCols[ImportJapaneseTextColumnIndex];
                    string webProofRead = webCols[ImportProofReadTextColumnIndex];

                    if (webType == "CHARACTER_NAME")
                    {
                        // During one scan the counter passes each value only once, so at most one
                        // web row matches. Together with the not-found case, this branch adds
                        // exactly one line per exported row.
                        if (webCharacterIndex == combinedCharacterCount)
                        {
                            // Only the three translation cells are replaced. Type, key, English
                            // and every other cell of the exported row keep their export values.
                            cols[OriginalChineseTextColumnIndex] = webChinese;
                            cols[OriginalJapaneseTextColumnIndex] = webJapanese;
                            cols[OriginalProofReadTextColumnIndex] = webProofRead;

                            string newLine = string.Empty;

                            // Rebuilds the row with '$' between cells and none after the last,
                            // giving the same text as string.Join("$", cols). Cells that the
                            // parser turned into '_' stay '_', so a row read as 'A$$B' comes out
                            // as 'A$_$B'.
                            for (int i = 0; i < cols.Length; i++)
                            {
                                if (i < cols.Length - 1)
                                {
                                    newLine += cols[i] + "$";
                                }
                                else
                                {
                                    newLine += cols[i];
                                }
                            }

                            newLines.Add(newLine);
                            found = true;

                        }

                        // Every web character row advances this counter, matched or not, so it
                        // tracks the row's position among character rows only. Rows of other types
                        // do not move it.
                        webCharacterIndex++;
                    }
                }


                // No web row exists at that position. The exported row is written unchanged except
                // that cell 3 becomes TRUE, which marks the row in Kombine.txt. Cell 3 is a fixed
                // index, not one of the configurable column fields.
                if (!found)
                {
                    string newLine = string.Empty;
                    cols[3] = "TRUE";
                    for (int i = 0; i < cols.Length; i++)
                    {
                        if (i < cols.Length - 1)
                        {
                            newLine += cols[i] + "$";
                        }
                        else
                        {
                            newLine += cols[i];
                        }
                    }

                    newLines.Add(newLine);
                }
                // Counted whether or not a match was found, so positions stay aligned. If the web
                // file has two character rows and the export has three, the third exported row
                // finds nothing and is marked TRUE.
                combinedCharacterCount++;
            }
            else if (OriginalType == "HIGHLIGHTS" && OriginalKey == "Speaker")
            {
                // Highlight speakers, titles and contents are each counted separately. The k-th
                // Speaker row of the export pairs with the k-th Speaker row of the web file,
                // regardless of how many Title or Content rows come between them.
                bool found = false;
                webHighlightsSpeakerIndex = 0;

                foreach (var webLine in WebLines)
                {
                    string[] webCols = webLine.Replace("$$", "$_$").Replace("$$", "$_$").Split('$');
                    string webType = webCols[ImportTypeColumnIndex];
                    string webKey = webCols[ImportKeyColumnIndex];
                    string webEnglish = webCols[ImportEnglishTextColumnIndex];
                    string webChinese = webCols[ImportChineseTextColumnIndex];
                    string webJapanese = webCols[ImportJapaneseTextColumnIndex];
                    string webProofRead = webCols[ImportProofReadTextColumnIndex];

                    if (webType == "HIGHLIGHTS" && webKey == "Speaker")
                    {


                        if (webHighlightsSpeakerIndex == combinedHighlightsSpeakerCount)
                        {
                            cols[OriginalChineseTextColumnIndex] = webChinese;
                            cols[OriginalJapaneseTextColumnIndex] = webJapanese;
                            cols[OriginalProofReadTextColumnIndex] = webProofRead;

                            string newLine = string.Empty;

                            for (int i = 0; i < cols.Length; i++)
                            {
                                if (i < cols.Length - 1)
                                {
                                    newLine += cols[i] + "$";
                                }
                                else
                                {
                                    newLine += cols[i];
                                }
                            }

                            newLines.Add(newLine);
                            found = true;
                        }

                        // Only Speaker highlight rows advance this counter, so Title and Content
                        // rows between them do not shift which Speaker row is picked.
                        webHighlightsSpeakerIndex++;
                    }
                }

                if (!found)
                {
                    string newLine = string.Empty;
                    // Marked TRUE like unmatched character rows. This happens when the web file
                    // has fewer Speaker rows than the export.
                    cols[3] = "TRUE";
                    for (int i = 0; i < cols.Length; i++)
                    {
                        if (i < cols.Length - 1)
                        {
                            newLine += cols[i] + "$";
                        }
                        else
                        {
                            newLine += cols[i];
                        }
                    }

                    newLines.Add(newLine);
                }
                combinedHighlightsSpeakerCount++;
            }
            else if (OriginalType == "HIGHLIGHTS" && OriginalKey == "Title")
            {
                // Highlight titles use the same position rule with their own counter. A missing
                // Speaker row in the web file does not shift which Title row is picked.
                bool found = false;
                webHighlightsTitleIndex = 0;

                foreach (var webLine in WebLines)
                {
                    string[] webCols = webLine.Replace("$$", "$_$").Replace("$$", "$_$").Split('$');
                    string webType = webCols[ImportTypeColumnIndex];
                    string webKey = webCols[ImportKeyColumnIndex];
                    string webEnglish = webCols[ImportEnglishTextColumnIndex];
                    string webChinese = webCols[ImportChineseTextColumnIndex];
                    string webJapanese = webCols[ImportJapaneseTextColumnIndex];
                    string webProofRead = webCols[ImportProofReadTextColumnIndex];

                    if (webType == "HIGHLIGHTS" && webKey == "Title")
                    {
                        if (webHighlightsTitleIndex == combinedHighlightsTitleCount)
                        {
                            cols[OriginalChineseTextColumnIndex] = webChinese;
                            cols[OriginalJapaneseTextColumnIndex] = webJapanese;
                            cols[OriginalProofReadTextColumnIndex] = webProofRead;

                            string newLine = string.Empty;

                            for (int i = 0; i < cols.Length; i++)
                            {
                                if (i < cols.Length - 1)
                                {
                                    newLine += cols[i] + "$";
                                }
                                else
                                {
                                    newLine += cols[i];
                                }
                            }

                            newLines.Add(newLine);
                            found = true;
                        }

                        webHighlightsTitleIndex++;
                    }
                }


                if (!found)
                {
                    string newLine = string.Empty;
                    cols[3] = "TRUE";
                    for (int i = 0; i < cols.Length; i++)
                    {
                        if (i < cols.Length - 1)
                        {
                            newLine += cols[i] + "$";
                        }
                        else
                        {
                            newLine += cols[i];
                        }
                    }

                    newLines.Add(newLine);
                }

                // Incremented after the scan whether or not a title was found, so the next
                // exported Title row asks for the next web Title row.
                combinedHighlightsTitleCount++;
            }
            else if (OriginalType == "HIGHLIGHTS" && OriginalKey == "Content")
            {

                // Highlight contents follow the same rule with combinedHighlightsContentCount. A
                // HIGHLIGHTS row with any key other than Speaker, Title or Content falls through
                // to the type-and-key branch at the end.
                webHighlightsContentIndex = 0;
                bool found = false;

                foreach (var webLine in WebLines)
                {
                    string[] webCols = webLine.Replace("$$", "$_$").Replace("$$", "$_$").Split('$');
                    string webType = webCols[ImportTypeColumnIndex];
                    string webKey = webCols[ImportKeyColumnIndex];
                    string webEnglish = webCols[ImportEnglishTextColumnIndex];
                    string webChinese = webCols[ImportChineseTextColumnIndex];
                    string webJapanese = webCols[ImportJapaneseTextColumnIndex];
                    string webProofRead = webCols[ImportProofReadTextColumnIndex];

                    if (webType == "HIGHLIGHTS" && webKey == "Content")
                    {


                        if (webHighlightsContentIndex == combinedHighlightsContentCount)
                        {
                            cols[OriginalChineseTextColumnIndex] = webChinese;
                            cols[OriginalJapaneseTextColumnIndex] = webJapanese;
                            cols[OriginalProofReadTextColumnIndex] = webProofRead;

                            string newLine = string.Empty;

                            for (int i = 0; i < cols.Length; i++)
                            {
                                if (i < cols.Length - 1)
                                {
                                    newLine += cols[i] + "$";
                                }
                                else
                                {
                                    newLine += cols[i];
                                }
                            }

                            newLines.Add(newLine);
                            found = true;
                        }

                        webHighlightsContentIndex++;
                    }
                }

                if (!found)
                {
                    string newLine = string.Empty;
                    cols[3] = "TRUE";
                    for (int i = 0; i < cols.Length; i++)
                    {
                        if (i < cols.Length - 1)
                        {
                            newLine += cols[i] + "$";
                        }
                        else
                        {
                            newLine += cols[i];
                        }
                    }

                    newLines.Add(newLine);
                }
                combinedHighlightsContentCount++;
            }
            else if (OriginalType == "CASE_RESULTS" && OriginalKey == "GoodWillTitle")
            {
                // Case result titles and descriptions are matched by position, each with its own
                // counter, like highlights. CASE_RESULTS rows with any other key fall through to
                // the type-and-key branch.
                bool found = false;

                webCaseResultsTitleIndex = 0;

                foreach (var webLine in WebLines)
                {
                    string[] webCols = webLine.Replace("$$", "$_$").Replace("$$", "$_$").Split('$');
                    string webType = webCols[ImportTypeColumnIndex];
                    string webKey = webCols[ImportKeyColumnIndex];
                    string webEnglish = webCols[ImportEnglishTextColumnIndex];
                    string webChinese = webCols[ImportChineseTextColumnIndex];
                    string webJapanese = webCols[ImportJapaneseTextColumnIndex];
                    string webProofRead = webCols[ImportProofReadTextColumnIndex];

                    if (webType == "CASE_RESULTS" && webKey == "GoodWillTitle")
                    {
                        if (webCaseResultsTitleIndex == combinedCaseResultsTitleCount)
                        {
                            cols[OriginalChineseTextColumnIndex] = webChinese;
                            cols[OriginalJapaneseTextColumnIndex] = webJapanese;
                            cols[OriginalProofReadTextColumnIndex] = webProofRead;

                            string newLine = string.Empty;

                            for (int i = 0; i < cols.Length; i++)
                            {
                                if (i < cols.Length - 1)
                                {
                                    newLine += cols[i] + "$";
                                }
                                else
                                {
                                    newLine += cols[i];
                                }
                            }

                            newLines.Add(newLine);
                            found = true;

                        }

                        // Counts only web GoodWillTitle rows, so GoodWillDescription rows between
                        // them do not affect which title is chosen.
                        webCaseResultsTitleIndex++;
                    }
                }


                if (!found)
                {
                    string newLine = string.Empty;
                    cols[3] = "TRUE";
                    for (int i = 0; i < cols.Length; i++)
                    {
                        if (i < cols.Length - 1)
                        {
                            newLine += cols[i] + "$";
                        }
                        else
                        {
                            newLine += cols[i];
                        }
                    }

                    newLines.Add(newLine);
                }
                combinedCaseResultsTitleCount++;
            }
            else if (OriginalType == "CASE_RESULTS" && OriginalKey == "GoodWillDescription")
            {
                // Descriptions are paired by position among description rows alone. The third
                // exported GoodWillDescription takes the third web GoodWillDescription, even if
                // the titles were paired differently.
                bool found = false;

                webCaseResultsDescriptionIndex = 0;

                foreach (var webLine in WebLines)
                {
                    string[] webCols = webLine.Replace("$$", "$_$").Replace("$$", "$_$").Split('$');
                    string webType = webCols[ImportTypeColumnIndex];
                    string webKey = webCols[ImportKeyColumnIndex];
                    string webEnglish = webCols[ImportEnglishTextColumnIndex];
                    string webChinese = webCols[ImportChineseTextColumnIndex];
                    string webJapanese = webCols[ImportJapaneseTextColumnIndex];
                    string webProofRead = webCols[ImportProofReadTextColumnIndex];

                    if (webType == "CASE_RESULTS" && webKey == "GoodWillDescription")
                    {
                        if (webCaseResultsDescriptionIndex == combinedCaseResultsDescriptionCount)
                        {
                            cols[OriginalChineseTextColumnIndex] = webChinese;
                            cols[OriginalJapaneseTextColumnIndex] = webJapanese;
                            cols[OriginalProofReadTextColumnIndex] = webProofRead;

                            string newLine = string.Empty;

                            for (int i = 0; i < cols.Length; i++)
                            {
                                if (i < cols.Length - 1)
                                {
                                    newLine += cols[i] + "$";
                                }
                                else
                                {
                                    newLine += cols[i];
                                }
                            }

                            newLines.Add(newLine);
                            found = true;

                        }

                        webCaseResultsDescriptionIndex++;
                    }
                }

                if (!found)
                {
                    string newLine = string.Empty;
                    cols[3] = "TRUE";
                    for (int i = 0; i < cols.Length; i++)
                    {
                        if (i < cols.Length - 1)
                        {
                            newLine += cols[i] + "$";
                        }
                        else
                        {
                            newLine += cols[i];
                        }
                    }

                    newLines.Add(newLine);
                }
                combinedCaseResultsDescriptionCount++;
            }
            else
            {
                // Every other row is matched by exact type and key. The scan does not stop at the
                // first hit: each web row with the same type and key appends its own line. A key
                // listed twice in the web file therefore gives two output lines for one exported
                // row.
                bool found = false;

                foreach (var webLine in WebLines)
                {
                    string[] webCols = webLine.Replace("$$", "$_$").Replace("$$", "$_$").Split('$');
                    string webType = webCols[ImportTypeColumnIndex];
                    string webKey = webCols[ImportKeyColumnIndex];
                    string webEnglish = webCols[ImportEnglishTextColumnIndex];
                    string webChinese = webCols[ImportChineseTextColumnIndex];
                    string webJapanese = webCols[ImportJapaneseTextColumnIndex];
                    string webProofRead = webCols[ImportProofReadTextColumnIndex];

                    // The comparison is exact and case-sensitive. A key that differs only by a
                    // leading character does not match here, although ExportExcelAndJson retries
                    // such keys with Substring(1).
                    if (OriginalType == webType && OriginalKey == webKey)
                    {

                        Debug.Log("Match found");

                        // cols is changed in place. With several matches, each later copy is built
                        // from cells an earlier match already overwrote, and only the three
                        // translation cells differ between copies.
                        cols[OriginalChineseTextColumnIndex] = webChinese;
                        cols[OriginalJapaneseTextColumnIndex] = webJapanese;
                        cols[OriginalProofReadTextColumnIndex] = webProofRead;

                        string newLine = string.Empty;

                        for (int i = 0; i < cols.Length; i++)
                        {
                            if (i < cols.Length - 1)
                            {
                                newLine += cols[i] + "$";
                            }
                            else
                            {
                                newLine += cols[i];
                            }
                        }

                        newLines.Add(newLine);
                        found = true;
                        Debug.Log("New line added");
                    }
                }


                if (!found)
                {
                    Debug.Log("No match");

                    string newLine = string.Empty;
                    // No web row has this type and key. The exported row is kept as it is and cell
                    // 3 is set to TRUE, as in the positional branches.
                    cols[3] = "TRUE";
                    for (int i = 0; i < cols.Length; i++)
                    {
                        if (i < cols.Length - 1)
                        {
                            newLine += cols[i] + "$";
                        }
                        else
                        {
                            newLine += cols[i];
                        }
                    }

                    newLines.Add(newLine);
                    Debug.Log("New line added");
                }


            }

        }

        // The rows are joined only after every row has been handled. Each row is followed by '\n',
        // including the last, so rows 'a' and 'b' become 'a\nb\n'.
        string fullFile = string.Empty;

        foreach (var line in newLines)
        {
            Debug.Log("LINE:" + line);
            fullFile += line + "\n";
        }

        // FileCreate runs before FileFill for the same folder and name. The output always goes to
        // Kombine.txt under Globals.appExportPath, whichever input files were chosen.
        IOHelper.FileCreate(Globals.appExportPath, "Kombine.txt");
        IOHelper.FileFill(Globals.appExportPath, "Kombine.txt", fullFile);



    }
    #endregion

    #region ImportExcel

    /// <summary>
    /// Applies one translated row file to the case held by cController and to that case's argument
    /// variations, then exports the results. Unlike CombineFiles it runs within a single call, so a
    /// large file holds up the frame until it finishes.
    /// </summary>
    public void ExportExcelAndJson()
    {
        // Set first because the variations file name below is read back from CurrentCaseFileName.
        // ExportTranslation at the end runs with this same name.
        cController.CurrentCaseFileName = currentCaseName.text;

        // The path is StreamingAssets/cases/<language>/ plus '<case>-argument-variations.txt'.
        // With the language Start sets and a case named 'Case1', that is
        // cases/en/Case1-argument-variations.txt.
        string argVariationContent = IOHelper.GetFileString(Path.Combine(Application.streamingAssetsPath, "cases/" + TranslationController.selectedLanguage.ToString() + "/"), cController.CurrentCaseFileName + "-argument-variations.txt");
        ArgumentVariationsEntity argumentVariationsEntity = new ArgumentVariationsEntity();
        argumentVariationsEntity.variations = new List<ArgumentVariationEntity>();
        // The variations written out at the end are this parsed object. The DIALOGUE_*_VARIATION
        // rows below edit it.
        argumentVariationsEntity = JsonUtility.FromJson<ArgumentVariationsEntity>(argVariationContent);


        string raw = IOHelper.GetFileString(translationSourceDirectoryPath.text, translationSourceFilename.text);
        // Rows are applied in file order. For highlights and case results this order matters,
        // because their target positions come from the counters reset next.
        string[] lines = raw.TrimEnd('\n').Split('\n');

        // Both counters start at 0 on each call, so the first HIGHLIGHTS row writes
        // HighlightMessages[0] and the first CASE_RESULTS row writes CaseResults[0].
        HighlightIndex = 0;
        CaseResultIndex = 0;

        foreach (string line in lines)
        {
            // If a row has fewer cells than an Import index needs, the lookups throw. The method
            // then ends before ExportTranslation and the JSON writes, with the earlier rows
            // already applied to currentCaseEntity.
            string[] cols = line.Replace("$$", "$_$").Replace("$$", "$_$").Split('$');

            // Type strings are compared exactly. A type that matches none of the branches below is
            // ignored without a log.
            string theType = cols[ImportTypeColumnIndex];
            string key = cols[ImportKeyColumnIndex];

            // The English cell is read whatever the toggles choose, because character lookups and
            // the title fallback below depend on it.
            string englishText = cols[ImportEnglishTextColumnIndex];
            string chineseText = cols[ImportChineseTextColumnIndex];
            string japaneseText = cols[ImportJapaneseTextColumnIndex];
            string proofText = cols[ImportProofReadTextColumnIndex];

            // theText takes the column of the first language toggle that is on (ch, jp, then
            // proof). With all three off, every field handled below is written as an empty string.
            string theText = string.Empty;
            if (ch.isOn) theText = cols[ImportChineseTextColumnIndex];
            else if (jp.isOn) theText = japaneseText;
            else if (proof.isOn) theText = proofText;

            // CASE_INFO keys map one to one onto currentCaseEntity fields. A key that is not in
            // this list changes nothing.
            if (theType == "CASE_INFO")
            {
                if (key == "CaseName")
                {
                    cController.currentCaseEntity.CaseName = theText;
                }
                else if (key == "ClientName")
                {
                    cController.currentCaseEntity.ClientName = theText;
                }
                else if (key == "ProsecutorName")
                {
                    cController.currentCaseEntity.ProsecutorName = theText;
                }
                else if (key == "JudgeName")
                {
                    cController.currentCaseEntity.JudgeName = theText;
                }
                else if (key == "CaseSideClient")
                {
                    cController.currentCaseEntity.CaseSideClient = theText;
                }
                else if (key == "CaseSideEnemy")
                {
                    cController.currentCaseEntity.CaseSideEnemy = theText;
                }
                else if (key == "Brief")
                {
                    cController.currentCaseEntity.Brief = theText;
                }
                else if (key == "EndOfStory")
                {
                    cController.currentCaseEntity.EndOfStory = theText;
                }
            }

            else if (theType == "CHARACTER_NAME" && englishText != "Player Character")
            {
                // Rows whose English name is 'Player Character' never reach this point, so that
                // name is neither looked up nor translated here.
                Debug.Log("English:" + englishText);
                // Characters are looked up by their English name. A row whose name the case lacks
                // is logged and skipped, as unmatched dialogue rows are.
                CharacterEntity characterEntity = cController.currentCaseEntity.Characters.Find(x => x.characterName == englishText);
                if (characterEntity == null)
                {
                    Debug.Log("Sorun:" + englishText);
                    continue;
                }
                Debug.Log("Character entity isim " + characterEntity.characterName + " 'di");
                // The character is renamed before the lists below are updated. A second
                // CHARACTER_NAME row with the same English name then no longer finds it, and is
                // logged and skipped.
                characterEntity.characterName = theText;
                Debug.Log("Artık " + characterEntity.characterName);

                // Each of the six lists is searched by the English name, which the character
                // rename above does not affect. Every entry found gets the translated name, so
                // speaker names stay consistent across Dialogues, CaseDialogueStarts,
                // KeyDialogues, Mails, Arguments and Evidences.
                List<DialogueItemEntity> relatedDialogues = cController.currentCaseEntity.Dialogues.FindAll(x => x.characterName == englishText);
                List<DialogueItemEntity> relatedStarts = cController.currentCaseEntity.CaseDialogueStarts.FindAll(x => x.characterName == englishText);
                List<DialogueItemEntity> relatedKeyDialogues = cController.currentCaseEntity.KeyDialogues.FindAll(x => x.characterName == englishText);
                List<DialogueItemEntity> relatedMails = cController.currentCaseEntity.Mails.FindAll(x => x.characterName == englishText);
                List<DialogueItemEntity> relatedArguments = cController.currentCaseEntity.Arguments.FindAll(x => x.characterName == englishText);
                List<DialogueItemEntity> relatedEvidences = cController.currentCaseEntity.Evidences.FindAll(x => x.characterName == englishText);


                if (relatedDialogues != null)
                {
                    if (relatedDialogues.Count > 0)
                    {
                        foreach (DialogueItemEntity d in relatedDialogues)
                        {
                            d.characterName = theText;
                        }
                    }
                }

                if (relatedStarts != null)
                {
                    if (relatedStarts.Count > 0)
                    {
                        foreach (DialogueItemEntity d in relatedStarts)
                        {
                            d.characterName = theText;
                        }
                    }
                }

                if (relatedKeyDialogues != null)
                {
                    if (relatedKeyDialogues.Count > 0)
                    {
                        foreach (DialogueItemEntity d in relatedKeyDialogues)
                        {
                            d.characterName = theText;
                        }
                    }
                }

                if (relatedMails != null)
                {
                    if (relatedMails.Count > 0)
                    {
                        foreach (DialogueItemEntity d in relatedMails)
                        {
                            d.characterName = theText;
                        }
                    }
                }

                if (relatedArguments != null)
                {
                    if (relatedArguments.Count > 0)
                    {
                        foreach (DialogueItemEntity d in relatedArguments)
                        {
                            d.characterName = theText;
                        }
                    }
                }

                if (relatedEvidences != null)
                {
                    if (relatedEvidences.Count > 0)
                    {
                        foreach (DialogueItemEntity d in relatedEvidences)
                        {
                            d.characterName = theText;
                        }
                    }
                }
            }

            else if (theType == "HIGHLIGHTS")
            {
                // Highlights are written by position, not by key. Speaker and Title fill the
                // current message, and Content fills it and moves on. A file ordered Speaker,
                // Title, Content, Speaker fills message 0 and then message 1. If a message's
                // Content row is absent, the next message's Speaker and Title overwrite the same
                // entry. Once the index passes the last message, the next HIGHLIGHTS row throws.
                if (key == "Speaker")
                {
                    cController.currentCaseEntity.HighlightMessages[HighlightIndex].Speaker = theText;
                }
                else if (key == "Title")
                {
                    cController.currentCaseEntity.HighlightMessages[HighlightIndex].Title = theText;
                }

                else if (key == "Content")
                {
                    cController.currentCaseEntity.HighlightMessages[HighlightIndex].Content = theText;
                    HighlightIndex++;
                }
            }

            else if (theType == "CASE_RESULTS")
            {
                // Case results work the same way. GoodWillTitle fills CaseResults at the current
                // position and GoodWillDescription fills it and advances, so each title row must
                // come before its description.
                if (key == "GoodWillTitle")
                {
                    cController.currentCaseEntity.CaseResults[CaseResultIndex].GoodWillTitle = theText;
                }
                else if (key == "GoodWillDescription")
                {
                    cController.currentCaseEntity.CaseResults[CaseResultIndex].GoodWillDescription = theText;
                    CaseResultIndex++;
                }
            }

            else if (theType == "DIALOGUE_TITLE")
            {
                // The Dialogues list decides whether a dialogue row applies at all. The other
                // lists are updated only after an entry is found here.
                DialogueItemEntity d = cController.currentCaseEntity.Dialogues.Find(x => x.uniqueName == key);
                if (d == null)
                {
                    // If the exact key is not found, the lookup tries again without the first
                    // character, and the key found that way is used for the other lists too. An
                    // empty key makes Substring(1) throw.
                    DialogueItemEntity dd = cController.currentCaseEntity.Dialogues.Find(x => x.uniqueName == key.Substring(1));
                    if (dd != null)
                    {
                        d = dd;
                        key = dd.uniqueName;
                    }
                }
                if (d != null)
                {
                    // Titles whose English text contains one of these words, compared in lower
                    // case, stay in English whatever the toggles chose. The test is on substrings,
                    // so an English title such as 'Misleading claim' contains 'leading' and also
                    // stays in English.
                    if (
                        englishText.ToLower().Contains("argumentative")
                        || englishText.ToLower().Contains("beyond_scope")
                        || englishText.ToLower().Contains("compound_question")
                        || englishText.ToLower().Contains("testifying")
                        || englishText.ToLower().Contains("hearsay")
                        || englishText.ToLower().Contains("narrative")
                        || englishText.ToLower().Contains("narrative")
                        || englishText.ToLower().Contains("characterization")
                        || englishText.ToLower().Contains("opinion")
                        || englishText.ToLower().Contains("leading")
                        || englishText.ToLower().Contains("relevance")
                        || englishText.ToLower().Contains("opening")
                        || englishText.ToLower().Contains("closing")
                        || englishText.ToLower().Contains("player_opening_start")
                        || englishText.ToLower().Contains("player_closing_start")
                        || englishText.ToLower().Contains("prosecutor_opening_start")
                        || englishText.ToLower().Contains("prosecutor_closing_start")
                        || englishText.ToLower().Contains("player_opening_end")
                        || englishText.ToLower().Contains("player_closing_end")
                        || englishText.ToLower().Contains("prosecutor_closing_end")
                        || englishText.ToLower().Contains("prosecutor_opening_end")
                        )
                    {
                        theText = englishText;
                    }

                    // An empty cell, or one that the parser changed to "_", falls back to English,
                    // so titles are never left blank.
                    if (theText.Trim() == "" || theText.Trim() == string.Empty || theText.Trim() == "_")
                    {
                        theText = englishText;
                    }

                    // The chosen title goes to the Dialogues entry first, then to matching entries
                    // in the other lists, all found by the key that matched.
                    d.dialogueTitle = theText;


                    // CaseDialogueStarts, Arguments and Evidences are always searched and skipped
                    // when they have no entry. KeyDialogues and Mails are searched only when the
                    // Dialogues entry's flag is set. They must then hold the same uniqueName, or
                    // the assignment throws a NullReferenceException.
                    DialogueItemEntity di = cController.currentCaseEntity.CaseDialogueStarts.Find(x => x.uniqueName == key);
                    if (di != null)
                    {
                        di.dialogueTitle = theText;
                    }
                    if (d.isKeyDialogue)
                    {
                        cController.currentCaseEntity.KeyDialogues.Find(x => x.uniqueName == key).dialogueTitle = theText;
                    }
                    if (d.isMail)
                    {
                        cController.currentCaseEntity.Mails.Find(x => x.uniqueName == key).dialogueTitle = theText;

                    }
                    DialogueItemEntity ar = cController.currentCaseEntity.Arguments.Find(x => x.uniqueName == key);
                    if (ar != null)
                    {
                        ar.dialogueTitle = theText;

                    }
                    DialogueItemEntity ar2 = cController.currentCaseEntity.Evidences.Find(x => x.uniqueName == key);
                    if (ar2 != null)
                    {
                        ar2.dialogueTitle = theText;
                    }
                }
                else
                {
                    // A key that is not in Dialogues, even without its first character, is logged
                    // and skipped, leaving the case unchanged for that row.
                    Debug.Log("Sorun:" + key);
                }
            }

            else if (theType == "DIALOGUE_CONTENT")
            {
                // Each backslash followed by n in the cell becomes a real line break before the
                // text is stored, so a cell reading Hi, backslash, n, There shows as two lines.
                // Unlike titles, content has no English fallback.
                theText = theText.Replace("\\n", "\n");
                DialogueItemEntity d = cController.currentCaseEntity.Dialogues.Find(x => x.uniqueName == key);
                if (d == null)
                {
                    DialogueItemEntity dd = cController.currentCaseEntity.Dialogues.Find(x => x.uniqueName == key.Substring(1));
                    if (dd != null)
                    {
                        d = dd;
                        key = dd.uniqueName;
                    }
                }

                // Content is copied to the same lists as titles, using the same lookups and the
                // same rules for KeyDialogues and Mails.
                if (d != null)
                {
                    d.dialogueDescription = theText;
                    DialogueItemEntity di = cController.currentCaseEntity.CaseDialogueStarts.Find(x => x.uniqueName == key);
                    if (di != null)
                    {
                        di.dialogueDescription = theText;
                    }
                    if (d.isKeyDialogue)
                    {
                        cController.currentCaseEntity.KeyDialogues.Find(x => x.uniqueName == key).dialogueDescription = theText;
                    }
                    if (d.isMail)
                    {
                        cController.currentCaseEntity.Mails.Find(x => x.uniqueName == key).dialogueDescription = theText;
                    }
                    DialogueItemEntity ar = cController.currentCaseEntity.Arguments.Find(x => x.uniqueName == key);
                    if (ar != null)
                    {
                        ar.dialogueDescription = theText;
                    }
                    DialogueItemEntity ar2 = cController.currentCaseEntity.Evidences.Find(x => x.uniqueName == key);
                    if (ar2 != null)
                    {
                        ar2.dialogueDescription = theText;
                    }
                }
                else
                {
                    Debug.Log("Sorun:" + key);
                }
            }

            else if (theType == "DIALOGUE_SUCCESS_MESSAGE")
            {
                // Success messages take the toggled text and are copied to every list that holds
                // the same uniqueName, following the title lookups.
                theText.Replace("\n", "\\n");
                DialogueItemEntity d = cController.currentCaseEntity.Dialogues.Find(x => x.uniqueName == key);
                if (d == null)
                {
                    DialogueItemEntity dd = cController.currentCaseEntity.Dialogues.Find(x => x.uniqueName == key.Substring(1));
                    if (dd != null)
                    {
                        d = dd;
                        key = dd.uniqueName;
                    }
                }

                if (d != null)
                {
                    d.successMessage = theText;

                    DialogueItemEntity di = cController.currentCaseEntity.CaseDialogueStarts.Find(x => x.uniqueName == key);
                    if (di != null)
                    {
                        di.successMessage = theText;
                    }
                    if (d.isKeyDialogue)
                    {
                        cController.currentCaseEntity.KeyDialogues.Find(x => x.uniqueName == key).successMessage = theText;
                    }
                    if (d.isMail)
                    {
                        cController.currentCaseEntity.Mails.Find(x => x.uniqueName == key).successMessage = theText;
                    }
                    DialogueItemEntity ar = cController.currentCaseEntity.Arguments.Find(x => x.uniqueName == key);
                    if (ar != null)
                    {
                        ar.successMessage = theText;
                    }
                    DialogueItemEntity ar2 = cController.currentCaseEntity.Evidences.Find(x => x.uniqueName == key);
                    if (ar2 != null)
                    {
                        ar2.successMessage = theText;
                    }
                }
                else
                {
                    Debug.Log("Sorun:" + key);
                }
            }

            else if (theType == "DIALOGUE_SUCCESS_TITLE")
            {
                // Success titles take the toggled text with no English fallback, unlike
                // DIALOGUE_TITLE, so a cell is written as it was read.
                DialogueItemEntity d = cController.currentCaseEntity.Dialogues.Find(x => x.uniqueName == key);
                if (d == null)
                {
                    DialogueItemEntity dd = cController.currentCaseEntity.Dialogues.Find(x => x.uniqueName == key.Substring(1));
                    if (dd != null)
                    {
                        d = dd;
                        key = dd.uniqueName;
                    }
                }
                if (d != null)
                {
                    d.successMessageTitle = theText;
                    DialogueItemEntity di = cController.currentCaseEntity.CaseDialogueStarts.Find(x => x.uniqueName == key);
                    if (di != null)
                    {
                        di.successMessageTitle = theText;
                    }
                    // Reached only for key dialogues. The Find result is used directly, so
                    // KeyDialogues must contain this uniqueName.
                    if (d.isKeyDialogue)
                    {
                        cController.currentCaseEntity.KeyDialogues.Find(x => x.uniqueName == key).successMessageTitle = theText;
                    }
                    if (d.isMail)
                    {
                        cController.currentCaseEntity.Mails.Find(x => x.uniqueName == key).successMessageTitle = theText;
                    }
                    DialogueItemEntity ar = cController.currentCaseEntity.Arguments.Find(x => x.uniqueName == key);
                    if (ar != null)
                    {
                        ar.successMessageTitle = theText;
                    }
                    DialogueItemEntity ar2 = cController.currentCaseEntity.Evidences.Find(x => x.uniqueName == key);
                    if (ar2 != null)
                    {
                        ar2.successMessageTitle = theText;
                    }
                }
                else
                {
                    Debug.Log("Sorun:" + key);
                }
            }

            else if (theType == "DIALOGUE_FAIL_TITLE")
            {
                // Fail titles follow the success-title path and write failMessageTitle on each
                // entry found.
                DialogueItemEntity d = cController.currentCaseEntity.Dialogues.Find(x => x.uniqueName == key);
                if (d == null)
                {
                    DialogueItemEntity dd = cController.currentCaseEntity.Dialogues.Find(x => x.uniqueName == key.Substring(1));
                    if (dd != null)
                    {
                        d = dd;
                        key = dd.uniqueName;
                    }
                }
                if (d != null)
                {
                    d.failMessageTitle = theText;
                    DialogueItemEntity di = cController.currentCaseEntity.CaseDialogueStarts.Find(x => x.uniqueName == key);
                    if (di != null)
                    {
                        di.failMessageTitle = theText;
                    }
                    if (d.isKeyDialogue)
                    {
                        cController.currentCaseEntity.KeyDialogues.Find(x => x.uniqueName == key).failMessageTitle = theText;
                    }
                    if (d.isMail)
                    {
                        cController.currentCaseEntity.Mails.Find(x => x.uniqueName == key).failMessageTitle = theText;
                    }
                    DialogueItemEntity ar = cController.currentCaseEntity.Arguments.Find(x => x.uniqueName == key);
                    if (ar != null)
                    {
                        ar.failMessageTitle = theText;
                    }
                    DialogueItemEntity ar2 = cController.currentCaseEntity.Evidences.Find(x => x.uniqueName == key);
                    if (ar2 != null)
                    {
                        ar2.failMessageTitle = theText;
                    }
                }
                else
                {
                    Debug.Log("Sorun:" + key);
                }
            }

            else if (theType == "DIALOGUE_FAIL_MESSAGE")
            {
                // Fail messages write failMessage across the same lists. The KeyDialogues and
                // Mails updates again rely on the flags of the Dialogues entry.
                theText.Replace("\n", "\\n");
                DialogueItemEntity d = cController.currentCaseEntity.Dialogues.Find(x => x.uniqueName == key);
                if (d == null)
                {
                    DialogueItemEntity dd = cController.currentCaseEntity.Dialogues.Find(x => x.uniqueName == key.Substring(1));
                    if (dd != null)
                    {
                        d = dd;
                        key = dd.uniqueName;
                    }
                }
                if (d != null)
                {
                    d.failMessage = theText;

                    DialogueItemEntity di = cController.currentCaseEntity.CaseDialogueStarts.Find(x => x.uniqueName == key);
                    if (di != null)
                    {
                        di.failMessage = theText;
                    }
                    if (d.isKeyDialogue)
                    {
                        cController.currentCaseEntity.KeyDialogues.Find(x => x.uniqueName == key).failMessage = theText;
                    }
                    if (d.isMail)
                    {
                        cController.currentCaseEntity.Mails.Find(x => x.uniqueName == key).failMessage = theText;
                    }
                    DialogueItemEntity ar = cController.currentCaseEntity.Arguments.Find(x => x.uniqueName == key);
                    if (ar != null)
                    {
                        ar.failMessage = theText;
                    }
                    DialogueItemEntity ar2 = cController.currentCaseEntity.Evidences.Find(x => x.uniqueName == key);
                    if (ar2 != null)
                    {
                        ar2.failMessage = theText;
                    }
                }
                else
                {
                    Debug.Log("Sorun:" + key);
                }
            }

            else if (theType == "DIALOGUE_ARGUMENT_GROUP_TITLE")
            {
                // Argument group titles set ArgumentTitle on the same lists, including the
                // Arguments entry with the same uniqueName when one exists.
                DialogueItemEntity d = cController.currentCaseEntity.Dialogues.Find(x => x.uniqueName == key);
                if (d == null)
                {
                    DialogueItemEntity dd = cController.currentCaseEntity.Dialogues.Find(x => x.uniqueName == key.Substring(1));
                    if (dd != null)
                    {
                        d = dd;
                        key = dd.uniqueName;
                    }
                }
                if (d != null)
                {
                    d.ArgumentTitle = theText;
                    DialogueItemEntity di = cController.currentCaseEntity.CaseDialogueStarts.Find(x => x.uniqueName == key);
                    if (di != null)
                    {
                        di.ArgumentTitle = theText;
                    }

                    if (d.isKeyDialogue)
                    {
                        cController.currentCaseEntity.KeyDialogues.Find(x => x.uniqueName == key).ArgumentTitle = theText;
                    }
                    if (d.isMail)
                    {
                        cController.currentCaseEntity.Mails.Find(x => x.uniqueName == key).ArgumentTitle = theText;
                    }
                    DialogueItemEntity ar = cController.currentCaseEntity.Arguments.Find(x => x.uniqueName == key);
                    if (ar != null)
                    {
                        ar.ArgumentTitle = theText;
                    }
                    DialogueItemEntity ar2 = cController.currentCaseEntity.Evidences.Find(x => x.uniqueName == key);
                    if (ar2 != null)
                    {
                        ar2.ArgumentTitle = theText;
                    }
                }
                else
                {
                    Debug.Log("Sorun:" + key);
                }
            }

            else if (theType == "DIALOGUE_FOCUS_VARIATION")
            {
                // Variation rows edit argumentVariationsEntity, not the case. Focus, spin, slant
                // and dramatize rows write textVariations slots 0, 1, 2 and 3 of the variation
                // with the same uniqueName. The slot must already exist in the loaded JSON, or the
                // write throws.
                theText.Replace("\n", "\\n");
                ArgumentVariationEntity d = argumentVariationsEntity.variations.Find(x => x.uniqueName == key);
                if (d == null)
                {
                    // Same one-character-shorter retry as the dialogue rows. The shorter key is
                    // not kept, because no other list is updated for variations.
                    d = argumentVariationsEntity.variations.Find(x => x.uniqueName == key.Substring(1));
                }



                if (d != null)
                {
                    d.textVariations[0] = theText;
                }
                else
                {
                    // A missing variation is logged as an error and the loop moves to the next
                    // row. The rest of the file is still applied.
                    Debug.LogError("Something wrong with argument variation of : " + key);
                    continue;
                }
            }

            else if (theType == "DIALOGUE_SPIN_VARIATION")
            {
                // Spin text goes to slot 1 of the matching variation.
                theText.Replace("\n", "\\n");
                ArgumentVariationEntity d = argumentVariationsEntity.variations.Find(x => x.uniqueName == key);
                if (d == null)
                {
                    d = argumentVariationsEntity.variations.Find(x => x.uniqueName == key.Substring(1));
                }



                if (d != null)
                {

                    d.textVariations[1] = theText;
                }
                else
                {
                    Debug.LogError("Something wrong with argument variation of : " + key);
                    continue;
                }
            }

            else if (theType == "DIALOGUE_SLANT_VARIATION")
            {
                // Slant text goes to slot 2 of the matching variation.
                theText.Replace("\n", "\\n");
                ArgumentVariationEntity d = argumentVariationsEntity.variations.Find(x => x.uniqueName == key);
                if (d == null)
                {
                    d = argumentVariationsEntity.variations.Find(x => x.uniqueName == key.Substring(1));
                }



                if (d != null)
                {
                    d.textVariations[2] = theText;
                }
                else
                {
                    Debug.LogError("Something wrong with argument variation of : " + key);
                    continue;
                }
            }

            else if (theType == "DIALOGUE_DRAMATIZE_VARIATION")
            {
                // Dramatize text goes to slot 3, so the textVariations of that variation need at
                // least four entries.
                theText.Replace("\n", "\\n");
                ArgumentVariationEntity d = argumentVariationsEntity.variations.Find(x => x.uniqueName == key);
                if (d == null)
                {
                    d = argumentVariationsEntity.variations.Find(x => x.uniqueName == key.Substring(1));
                }



                if (d != null)
                {
                    d.textVariations[3] = theText;
                }
                else
                {
                    Debug.LogError("Something wrong with argument variation of : " + key);
                    continue;
                }
            }
        }

        // Runs only after every row has been applied, so the controller sees the edited case. It
        // uses the CurrentCaseFileName set at the top of this method.
        cController.ExportTranslation();

        // The edited case is also written as JSON to TranslationJsonExport.txt under
        // Globals.appExportPath. JsonUtility writes only the fields Unity can serialize, not
        // properties.
        string contentTranslation = JsonUtility.ToJson(cController.currentCaseEntity);
        IOHelper.FileCreate(Globals.appExportPath, "TranslationJsonExport.txt");
        IOHelper.FileFill(Globals.appExportPath, "TranslationJsonExport.txt", contentTranslation);

        // The edited variations go to a separate file. The StreamingAssets file they were read
        // from is not written by this method.
        string contentVariation = JsonUtility.ToJson(argumentVariationsEntity);
        IOHelper.FileCreate(Globals.appExportPath, "TranslationJsonExport-argumentVariations.txt");
        IOHelper.FileFill(Globals.appExportPath, "TranslationJsonExport-argumentVariations.txt", contentVariation);

    }

    #endregion

}
