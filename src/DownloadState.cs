/// <summary>
/// Result of a settings-file job (load, save, reset, time settings); None is success.
/// DialogMessages.ShowOkErrorByKind shows a message for each failure.
/// </summary>
public enum DownloadState
{
    None,
    FindFile,
    Checksum,
    LoadConfig,
    SaveConfig,
    Reset,
    FindSDCard,
    FindData
}
