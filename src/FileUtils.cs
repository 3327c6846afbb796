/*
 * Thin wrappers over System.IO file calls: reads return a whole file as bytes or text, and each
 * write first creates any missing folders on the path, then replaces any file already there.
 */
using System.IO;

public static class FileUtils
{
    /// <summary>
    /// Whether the file exists.
    /// </summary>
    public static bool Exists(string path)
    {
        return File.Exists(path);
    }

    public static byte[] ReadAllBytes(string path)
    {
        return File.ReadAllBytes(path);
    }

    public static string ReadAllText(string path)
    {
        return File.ReadAllText(path);
    }

    /// <summary>
    /// Writes the file, creating its folders.
    /// </summary>
    public static void CreateFile(string text, string path)
    {
        // The path is made absolute first so that a bare file name still yields its folder, the
        // working directory, for CreateDirectory.
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
        File.WriteAllText(path, text);
    }

    public static void CreateFile(byte[] data, string path)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
        File.WriteAllBytes(path, data);
    }
}
