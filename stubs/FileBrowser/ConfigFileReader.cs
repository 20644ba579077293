// Stand-in for the native open/save panel plugin that the code calls ConfigFileReader (a file
// browser window). There is no window here: the panel's title and start folder are printed and the
// path is read from standard input. An empty line, or no input at all, is a cancel.
using System;

public static class ConfigFileReader
{
    /// <summary>
    /// Folder panel: returns the chosen path, or one empty entry when cancelled.
    /// </summary>
    public static string[] ReadConfigFile(string title, string directory, bool multiselect)
    {
        Console.WriteLine(title + " [" + directory + "]: ");
        string line = Console.In.ReadLine();
        return new[] { line == null ? string.Empty : line.Trim() };
    }
}
