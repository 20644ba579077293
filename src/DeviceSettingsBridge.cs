/// <summary>
/// Bridges to a Java-side player object: it passes a subtitle file URI to the player and reads
/// playback statistics back as an '@'-separated string, which it parses into a cached MediaSettings
/// value. When the wrapped object is null, the export returns false and the stats property returns
/// the cached value unchanged.
/// </summary>
public class DeviceSettingsBridge {
    private UnityEngine.AndroidJavaObject javaPlayer;
    /// <summary>
    /// Cache filled by MediaStats; it keeps its previous values when the Java call returns null.
    /// </summary>
    private MediaSettings mediaSettings;

    public DeviceSettingsBridge(UnityEngine.AndroidJavaObject player) {
        javaPlayer = player;
    }

    public bool RequestSubtitleExport(System.Uri subtitleUri) {
        if (javaPlayer != null) {
            // subtitleUri must be non-null, because AbsoluteUri is read to pass the full URI text
            // as one string argument.
            object[] args = new object[] { subtitleUri.AbsoluteUri };
            return javaPlayer.Call<bool>("exportSetSubtitleFile", args);
        }
        return false;
    }

    public MediaSettings MediaStats {
        get {
            if (javaPlayer != null) {
                string stats = javaPlayer.Call<string>("expandedGetMediaStats", System.Array.Empty<object>());
                if (stats != null) {
                    string[] parts = stats.Split(new char[] { '@' });
                    int.TryParse(parts[0], out mediaSettings.ReadBytes);
                    float.TryParse(parts[1], out mediaSettings.InputBitrate);
                    int.TryParse(parts[2], out mediaSettings.DemuxReadBytes);
                    float.TryParse(parts[3], out mediaSettings.DemuxBitrate);
                    int.TryParse(parts[4], out mediaSettings.DemuxCorrupted);
                    int.TryParse(parts[5], out mediaSettings.DemuxDiscontinuity);
                    int.TryParse(parts[6], out mediaSettings.DecodedVideo);
                    int.TryParse(parts[7], out mediaSettings.DecodedAudio);
                    int.TryParse(parts[8], out mediaSettings.DisplayedPictures);
                    int.TryParse(parts[9], out mediaSettings.LostPictures);
                    int.TryParse(parts[10], out mediaSettings.PlayedAudioBuffers);
                    int.TryParse(parts[11], out mediaSettings.LostAudioBuffers);
                    int.TryParse(parts[12], out mediaSettings.SentPackets);
                    int.TryParse(parts[13], out mediaSettings.SentBytes);
                    float.TryParse(parts[14], out mediaSettings.SendBitrate);
                }
            }
            return mediaSettings;
        }
    }
}
