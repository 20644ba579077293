using System.IO;

public static partial class AppUtilities
{
    /// <summary>
    /// True when the settings file (a card's CONFIG/config.bin) is there.
    /// </summary>
    public static bool IsConfigPresent(string path)
    {
        return File.Exists(path);
    }

    /// <summary>
    /// Reads the firmware text at the start of config.bin: Signed when the camera wrote one,
    /// None when it is blank.
    /// </summary>
    public static CardFileInfo CheckRoguardSignature(string path)
    {
        using (FileStream fs = File.OpenRead(path))
        {
            return fs.ReadByte() > 0 ? CardFileInfo.Signed : CardFileInfo.None;
        }
    }
}
