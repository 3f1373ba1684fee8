/*
 * Static wrappers over System.IO that take a directory plus a file name. They check whether files
 * or directories exist and can create what is missing. They also clear directories, list and count
 * files, and read or write whole files. GetTexture uses FileExists before loading an image file
 * into a Texture2D.
 */
using System;
using System.IO;
using UnityEngine;

namespace ELVAVAN
{
    public class IOHelper
    {
        public static bool DirectoryExists(string directoryPath, bool createDirectory = false)
        {
            if (Directory.Exists(directoryPath))
                return true;

            // Directory.CreateDirectory also creates any missing parent directories, so true means
            // the full path now exists.
            if (createDirectory)
            {
                Directory.CreateDirectory(directoryPath);
                return true;
            }

            return false;
        }
        
        public static void DeleteAll(string directoryPath, bool deleteRoot)
        {
            var directoryInfo = new DirectoryInfo(directoryPath);
            
            // Files go first and subdirectories recursively, which leaves the root empty so the
            // non-recursive Directory.Delete can remove it.
            foreach (FileInfo file in directoryInfo.GetFiles()) file.Delete(); 
            foreach (DirectoryInfo subDirectory in directoryInfo.GetDirectories()) subDirectory.Delete(true);

            if (deleteRoot) Directory.Delete(directoryPath);
        }

        public static void FileCreate(string directoryPath, string filename)
        {
            // OpenOrCreate leaves an existing file's contents untouched, and the stream is closed
            // at once so no handle stays open.
            new FileStream(Path.Combine(directoryPath, filename), FileMode.OpenOrCreate).Close();
        }

        public static bool FileExists(string directoryPath, string filename, bool relaxSearch = false, bool createIfNotExists = false)
        {
            if (relaxSearch)
            {
                // The relaxed search compares filename as a substring of the full paths from
                // EnumerateFiles. So 'Sheet' matches both characterSheet.txt and
                // prevCharacterSheet.txt. The directory must exist.
                foreach (var file in Directory.EnumerateFiles(directoryPath))
                {
                    if (file.Contains(filename))
                        return true;
                }
            }

            else
                if (File.Exists(Path.Combine(directoryPath, filename)))
                    return true;

            // Creation uses the exact filename, even after a relaxed search, and returns true once
            // the empty file exists.
            if (createIfNotExists)
            {
                FileCreate(directoryPath, filename);
                return true;
            }
                

            return false;
        }

        /// <summary>
        /// GetFiles searches only the top directory here.
        /// </summary>
        public static string[] FilesOfDirectory(string directoryPath, string searchPattern = "*.txt")
        {
            return Directory.GetFiles(directoryPath, searchPattern);
        }
        
        public static int GetFileCount(string directoryPath, string searchPattern = "*.txt")
        {
            return Directory.GetFiles(directoryPath, searchPattern).Length;
        }
        
        public static void FileDelete(string directoryPath, string filename)
        {
            File.Delete(Path.Combine(directoryPath, filename));
        }
        
        public static void FileFill(string directoryPath, string filename, string text)
        {
            File.WriteAllText(Path.Combine(directoryPath, filename), text);
        }

        public static string GetFileString(string directoryPath, string filename)
        {
            return File.ReadAllText(Path.Combine(directoryPath, filename));
        }

        public static Texture2D GetTexture(string directoryPath, string filename)
        {
            // The 1x1 size is a placeholder; LoadImage replaces it with the decoded image's size.
            var tex = new Texture2D(1, 1);

            if (FileExists(directoryPath, filename))
            {
                var bytes = File.ReadAllBytes(Path.Combine(directoryPath, filename));
                tex.LoadImage(bytes);
                return tex;
            }

            Debug.Log("File not found!");

            return null;
        }
    }
}
