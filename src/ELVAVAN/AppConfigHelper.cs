/*
 * Keeps settings as key-separator-value lines in one text file under Globals.appConfigPath.
 * SetConfigValue rewrites the file with that key's lines replaced. It appends through
 * AddConfigValue when the key or the file is absent. GetConfigValue returns the value of the first
 * line whose leading token equals the key.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace ELVAVAN
{
    public class AppConfigHelper : MonoBehaviour
    {
        public static void SetConfigValue(string key, string value, string keyValueSplitter = ":")
        {
            if (!IOHelper.FileExists(Globals.appConfigPath, Globals.appConfigFileName))
            {
                Debug.Log("Dosya yok eklicez");
                AddConfigValue(key, value, keyValueSplitter);
                
                return;
            }
            
            // Lines are buffered so the lazy File.ReadLines read finishes before WriteAllLines
            // rewrites the same file.
            var list = new List<string>();

            var lines = File.ReadLines(Path.Combine(Globals.appConfigPath, Globals.appConfigFileName));
            var line = string.Empty;
            var found = false;

            foreach (var s in lines)
            {
                // Split treats each character of keyValueSplitter as a separator and drops empty
                // parts. With ':', the line 'volume:0.8' gives ['volume', '0.8'], and ':x' gives
                // key 'x'.
                var splittedConfigLine = s.Split(keyValueSplitter.ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);

                // Every line with this key is replaced, so duplicates all end up holding the new
                // value.
                if (splittedConfigLine.Length > 0 && splittedConfigLine[0] == key)
                {
                    line = key + keyValueSplitter + value;
                    list.Add(line);
                    found = true;
                }
                else{
                    list.Add(s);
                }
            }

            if (!found)
                list.Add(key + keyValueSplitter + value);

            File.WriteAllLines(Path.Combine(Globals.appConfigPath, Globals.appConfigFileName), list);
        }

        public static void AddConfigValue(string key, string value, string keyValueSplitter = ":")
        {
            // File.AppendText creates the file if it is missing, but appConfigPath must already
            // exist.
            var fs = File.AppendText(Path.Combine(Globals.appConfigPath, Globals.appConfigFileName));
            fs.WriteLine(key + keyValueSplitter + value);
            fs.Close();
        }
        
        public static string GetConfigValue(string key, string keyValueSplitter = ":")
        {
            if (!IOHelper.FileExists(Globals.appConfigPath, Globals.appConfigFileName))
            {
                Debug.LogError("There's no such file!");
                return string.Empty;
            }

            var lines = File.ReadLines(Path.Combine(Globals.appConfigPath, Globals.appConfigFileName));

            foreach (var s in lines)
            {
                var arr = s.Split(keyValueSplitter.ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                if (arr.Length > 0 && arr[0] == key)
                    return arr.Length > 1 ? arr[1] : string.Empty;
            }

            return string.Empty;
        }
    }
}
