/*
 * Holds the static file names and directory paths shared by the ELVAVAN helpers. Config, user
 * data, taken cases and exports live under Application.persistentDataPath. Imported cases and
 * client images are read from Application.streamingAssetsPath.
 */
using System.IO;
using UnityEngine;

namespace ELVAVAN
{
    public class Globals : MonoBehaviour
    {
        public static string appConfigPath = Path.Combine(Application.persistentDataPath, "resources");
        public static string appConfigFileName = "appConfig.txt";
        public static string characterSheetFileName = "characterSheet.txt";
        public static string prevCharacterSheetFileName = "prevCharacterSheet.txt";
        public static string mailsFileName = "mail.txt";
        
        public static string appExportPath = Path.Combine(Application.persistentDataPath, "export");
        /// <summary>
        /// appUserDataPath lies inside appConfigPath, and takenCasesDirectory lies inside
        /// appUserDataPath.
        /// </summary>
        public static string appUserDataPath = Path.Combine(Application.persistentDataPath, "resources", "userdata");
        public static string caseImportPath = Path.Combine(Application.streamingAssetsPath, "cases");
        
        public static string takenCasesDirectory = Path.Combine(Application.persistentDataPath, "resources", "userdata", "cases");
        
        public static string clientImagesDirectory = Path.Combine(Application.streamingAssetsPath, "clientImages");
        
    }
}
