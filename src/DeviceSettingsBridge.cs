public class DeviceSettingsBridge {
    private UnityEngine.AndroidJavaObject javaPlayer;
    private MediaSettings mediaSettings;

    public DeviceSettingsBridge(UnityEngine.AndroidJavaObject player) {
        javaPlayer = player;
    }

    public bool RequestSubtitleExport(System.Uri subtitleUri) {
        if (javaPlayer != null) {
            object[] args = new object[] { subtitleUri.AbsoluteUri };
            return javaPlayer.Call<bool>("exportSetSubtitleFile", args);
        }
        return false;
    }

    public MediaSettings MediaStats {
        get {
            if (javaPlayer != null) {
                // Null return leaves the fields from the previous successful read in place, so the
                // record can show stale values rather than zeros.
                string stats = javaPlayer.Call<string>("expandedGetMediaStats", System.Array.Empty<object>());
                if (stats != null) {
                    // Expects at least 15 '@'-separated fields in a fixed order; a shorter string
                    // throws IndexOutOfRangeException partway, after earlier fields were already
                    // updated.
                    string[] parts = stats.Split(new char[] { '@' });
                    // TryParse writes 0 into the field when a part fails to parse, overwriting its
                    // previous value.
                    int.TryParse(parts[0], out mediaSettings.JANMKLHNDCN);
                    // float.TryParse uses the current culture, so the decimal separator must match
                    // the device locale.
                    float.TryParse(parts[1], out mediaSettings.DOABBHGJACJ);
                    int.TryParse(parts[2], out mediaSettings.DNIEPECNHEA);
                    float.TryParse(parts[3], out mediaSettings.OACNAEHOMPJ);
                    int.TryParse(parts[4], out mediaSettings.CBNPHKPHMIC);
                    int.TryParse(parts[5], out mediaSettings.NBDNPENLECO);
                    int.TryParse(parts[6], out mediaSettings.MENHECBCIDG);
                    int.TryParse(parts[7], out mediaSettings.AAPALFHEEBA);
                    int.TryParse(parts[8], out mediaSettings.BIFHGGDAJGB);
                    int.TryParse(parts[9], out mediaSettings.KIHPMMJPOMH);
                    int.TryParse(parts[10], out mediaSettings.IIBDHINFKDG);
                    int.TryParse(parts[11], out mediaSettings.KMGOBGGJICP);
                    int.TryParse(parts[12], out mediaSettings.LELBFAOBCBI);
                    int.TryParse(parts[13], out mediaSettings.JELLPGMNPJE);
                    float.TryParse(parts[14], out mediaSettings.AJONKIMJFKB);
                }
            }
            return mediaSettings;
        }
    }
}
