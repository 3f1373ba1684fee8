/*
 * Static helpers for plain-text files holding one key, a splitter and a value per line. Each call
 * builds the path from the directory and filename, checks it with IOHelper.FileExists, and reads
 * the file line by line. Every line is split on any character of the splitter, with empty pieces
 * dropped, so parts[0] is the key and parts[1] is the value. Writes either append a line or
 * rewrite the whole file.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TMPro;
using System.IO;
using System;
using ELVAVAN;

public class TXTReader : MonoBehaviour
{
    /// <summary>
    /// Creates the file with one line if it is missing. Otherwise it replaces every line whose key
    /// matches, and if no line matches, nothing is added.
    /// </summary>
    public static void SetLine(string directory, string filename, string key, string value, string keyValueSplitter = ":")
    {
        if (!IOHelper.FileExists(directory, filename, false, false))
        {
            AddLineValue(directory, filename, key, value, keyValueSplitter);
        }
        else
        {
            List<string> list = new List<string>();
            string valueOfKey = "";

            IEnumerable<string> lines = File.ReadLines(Path.Combine(directory, filename));

            int keyOrder = 0;
            string keyAndValue;
            foreach (string line in lines)
            {
                // The splitter is used as a set of characters. A line "a:b:c" splits into a, b and
                // c, so a value that contains the splitter is cut short when it is read back.
                string[] parts = line.Split(keyValueSplitter.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                if (parts.Length > 0 && parts[0] == key)
                {
                    valueOfKey = key + keyValueSplitter + value;
                    keyAndValue = valueOfKey;
                    list.Add(keyAndValue);
                }
                else
                {
                    list.Add(line);
                }
                keyOrder++;
            }
            // The foreach has read every line into the list before this point, so the file is no
            // longer being read when it is overwritten.
            File.WriteAllLines(Path.Combine(directory, filename), list);
        }
    }

    public static void AddLineValue(string directory, string filename, string key, string value, string keyValueSplitter = ":")
    {
        // AppendText creates the file if it does not exist, and the new pair always goes at the
        // end.
        StreamWriter sw = File.AppendText(Path.Combine(directory, filename));
        sw.WriteLine(key + keyValueSplitter + value);
        sw.Close();
    }

    /// <summary>
    /// Returns the value from the first line whose key matches, and only its second piece:
    /// "speed:12:5" gives "12". If the file or the key is missing, the result is an empty string.
    /// </summary>
    public static string GetLineValue(string directory, string filename, string key, string keyValueSplitter = ":")
    {
        if (!IOHelper.FileExists(directory, filename, false, false))
        {
            UnityEngine.Debug.LogError("There's no such file!");
            return string.Empty;
        }
        else
        {
            IEnumerable<string> lines = File.ReadLines(Path.Combine(directory, filename));

            foreach (string line in lines)
            {
                string[] parts = line.Split(keyValueSplitter.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                if (parts.Length > 0)
                    if (parts[0] == key)
                    {
                        return parts.Length > 1 ? parts[1] : string.Empty;
                    }
            }
        }
        return string.Empty;

    }
    /// <summary>
    /// Returns the key from every line in file order, duplicates included. Every line must contain
    /// a key, because a blank line yields no parts.
    /// </summary>
    public static List<string> GetAllLinesValueRemoved(string directory, string filename, string keyValueSplitter = ":")
    {
        if (!IOHelper.FileExists(directory, filename, false, false))
        {
            UnityEngine.Debug.LogError("There's no such file!");
            return null;
        }
        else
        {
            List<string> keys = new List<string>();
            IEnumerable<string> lines = File.ReadLines(Path.Combine(directory, filename));

            foreach (string line in lines)
            {
                string[] parts = line.Split(keyValueSplitter.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                keys.Add(parts[0]);

            }
            return keys;

        }

    }

    /// <summary>
    /// Collects the key of each line whose second piece equals value exactly. Each line needs both
    /// a key and a value.
    /// </summary>
    public static List<string> GetAllLinesByValue(string directory, string filename, string value, string keyValueSplitter = ":")
    {
        if (!IOHelper.FileExists(directory, filename, false, false))
        {
            UnityEngine.Debug.LogError("There's no such file!");
            return null;
        }
        else
        {
            List<string> keys = new List<string>();
            IEnumerable<string> lines = File.ReadLines(Path.Combine(directory, filename));

            foreach (string line in lines)
            {
                string[] parts = line.Split(keyValueSplitter.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                if (parts[1] == value)
                    keys.Add(parts[0]);

            }
            return keys;

        }

    }

    /// <summary>
    /// Groups the keys into lists indexed by their integer value. The lines a:0, b:2 and c:2 give
    /// [[a], [], [b, c]]. A value that does not parse falls back to 0, and values must be
    /// non-negative because they are used as indexes.
    /// </summary>
    public static List<List<string>> GetAllLinesGroupedByIntValue(string directory, string filename, string keyValueSplitter = ":")
    {
        if (!IOHelper.FileExists(directory, filename, false, false))
        {
            UnityEngine.Debug.LogError("There's no such file!");
            return null;

        }
        else
        {
            Dictionary<string, string> levellerValue = new Dictionary<string, string>();
            List<int> levels = new List<int>();

            IEnumerable<string> lines = File.ReadLines(Path.Combine(directory, filename));

            foreach (string line in lines)
            {
                string[] parts = line.Split(keyValueSplitter.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                int readLevel = 0;
                int.TryParse(parts[1], out readLevel);

                if (!levels.Contains(readLevel))
                    levels.Add(readLevel);
            }

            List<List<string>> value = new List<List<string>>();

            // A first pass finds the largest value so that the outer list can be sized before the
            // keys are placed. An empty file leaves iMax at -1 and returns an empty list.
            int iMax = -1;
            foreach (int i in levels)
            {
                if (i > iMax)
                    iMax = i;
            }

            for (int i = 0; i <= iMax; i++)
            {
                value.Add(new List<string>());
            }

            // The file is read again because the lazy enumerable from the first pass has already
            // been used up.
            lines = File.ReadLines(Path.Combine(directory, filename));

            foreach (string line in lines)
            {
                string[] parts = line.Split(keyValueSplitter.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                int readLevel = 0;
                int.TryParse(parts[1], out readLevel);


                // A key that appears twice with the same value is stored only once in that group.
                if (!value[readLevel].Contains(parts[0]))
                    value[readLevel].Add(parts[0]);
            }

            return value;

        }


    }

    /// <summary>
    /// Like GetAllLinesValueRemoved, but lines with no parts are skipped instead of being indexed.
    /// </summary>
    public static List<string> GetAllKeys(string directory, string filename, string keyValueSplitter = ":")
    {
        if (!IOHelper.FileExists(directory, filename, false, false))
        {
            UnityEngine.Debug.LogError("There's no such file!");
            return null;
        }
        else
        {
            List<string> inOrderValues = new List<string>();
            IEnumerable<string> lines = File.ReadLines(Path.Combine(directory, filename));

            foreach (string line in lines)
            {
                string[] parts = line.Split(keyValueSplitter.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                if (parts.Length > 0)
                    inOrderValues.Add(parts[0]);

            }

            return inOrderValues;
        }
    }
}
