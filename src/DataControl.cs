/*
 * Persists objects as binary files under the app's persistent data folder, one file name per
 * object. SaveToFile makes sure the file exists and writes the object with BinaryFormatter; if
 * anything throws, it deletes the file and tries once more. LoadFromFile returns the deserialized
 * object, or null with a logged warning when the file is absent or has zero length.
 * ResetDataFromFile empties a file, so the next load of it returns null. All paths are the file
 * name appended to FILE_PATH.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;


public static class DataControl
{
    /// <summary>
    /// Ends with a slash so a bare file name can be appended directly.
    /// </summary>
    private static string FILE_PATH = Application.persistentDataPath + "/";

    public static void SaveToFile(object obj, string fileName, bool isRetry = false)
    {
        try
        {
            var bf = new BinaryFormatter();

            if (File.Exists(FILE_PATH + fileName) == false)
            {
                // File.Open with FileMode.Open throws on a missing file, so an empty one is
                // created first.
                CreateOfFile(fileName);
            }

            using var file = File.Open(FILE_PATH + fileName, FileMode.Open);

            bf.Serialize(file, obj);

            file.Close();
        }
        catch
        {
            DeleteOfFile(fileName);
            // One retry on a new file; a second failure goes to the caller.
            if (isRetry)
            {
                throw;
            }
            SaveToFile(obj, fileName, true);
        }
    }

    public static object LoadFromFile(string fileName)
    {
        if (File.Exists(FILE_PATH + fileName))
        {
            var bf = new BinaryFormatter();

            using var file = File.Open(FILE_PATH + fileName, FileMode.Open);

            // A zero-length file, as left by CreateOfFile or ResetDataFromFile, would make
            // Deserialize throw, so it is reported as empty and null is returned instead.
            if(file.Length == 0)
            {
                file.Close();
                Debug.LogWarning("File is empty!");
                return null;
            }

            // The result is a plain object; the caller casts it back to the type it saved.
            var variable = bf.Deserialize(file);

            file.Close();

            return variable;
        }
        else
        {
            Debug.LogWarning("Couldn't find a file!");
            return null;
        }
    }

    public static void CreateOfFile(string fileName)
    {
        var file = File.Create(FILE_PATH + fileName);
        file.Close();
    }

    public static void DeleteOfFile(string fileName)
    {
        if (File.Exists(FILE_PATH + fileName))
            File.Delete(FILE_PATH + fileName);
        else
        {
            Debug.LogWarning("Couldn't find a file!");
        }
    }

    public static void ResetDataFromFile(string fileName)
    {
        // File.Create truncates an existing file to zero length, and the handle is closed at once
        // so later opens are not blocked.
        File.Create(FILE_PATH + fileName).Close();
    }

    private static long CountLinesInFile(string f)
    {
        long count = 0;

        // Takes a full path, not a name relative to FILE_PATH, and counts lines by reading until
        // ReadLine returns null.
        using (FileStream fs = new FileStream(f, FileMode.Open))
        using (StreamReader reader = new StreamReader(fs))
        {
            while (reader.ReadLine() != null)
                count++;
        }

        return count;
    }


}
