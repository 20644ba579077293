/// <summary>
/// Keeps one configuration object in static state and moves it between memory and the card's
/// CONFIG/config.bin file, with a separate CONFIG/timeset.txt holding a saved clock value.
/// LoadConfigFile reads raw byte sections into a new StepScheduler in a fixed order, decodes each
/// section, and then checks a trailing one-byte checksum. SaveConfigFile runs the same steps in
/// reverse: it encodes each section into its buffer, writes the buffers in the same order, and
/// appends a fresh checksum. The many getters and setters return or replace sections of that shared
/// object, so currentData must be set first, either by a successful load or by an EnsureDataLoaded
/// variant. Each method returns a DownloadState, with None meaning success and the other values
/// naming the step that failed.
/// </summary>
public class ConfigManager {
    /// <summary>
    /// Backed by a byte, so First is 0 and Second is 1.
    /// </summary>
    public enum DisplayMode : byte { First, Second }
    /// <summary>
    /// These six fields hold the clock value most recently passed to SaveTimeSettings or parsed
    /// from timeset.txt by LoadConfigFile; ClearData does not reset them, so they keep old values
    /// across failed loads.
    /// </summary>
    public static int Year;
    public static int Month;
    public static int Day;
    public static int Hour;
    public static int Minute;
    public static int Second;
    /// <summary>
    /// Set by LoadConfigFile from the config file path before the file is opened, and never cleared
    /// here, so after a load that fails early it still describes an earlier load.
    /// </summary>
    public static CardFileInfo LastLoadedInfo;
    /// <summary>
    /// Every section getter and setter reads currentData with no null check, so it can only be
    /// called after currentData has been set by LoadConfigFile or an EnsureDataLoaded variant;
    /// otherwise it throws a NullReferenceException.
    /// </summary>
    public static PacketEncoder GetBookmarkSection() {
        return currentData.Syncer;
    }
    public static PresetPacket GetToggleSection() {
        return currentData.Logger;
    }
    public static PacketRecord GetDaySection() {
        return currentData.Cache;
    }
    public static PackedState GetTimeSection() {
        return currentData.Tracker;
    }
    public static FlagPatternCodec GetPlaySection() {
        return currentData.Reporter;
    }
    public static FlagPatternCodec GetPlaySectionAlias() {
        return currentData.Reporter;
    }
    public static PresetPacket GetToggleSectionAlias() {
        return currentData.Logger;
    }
    public static PackedState GetTimeSectionAlt() {
        return currentData.Tracker;
    }
    public static PacketBuffer GetMemorySection() {
        return currentData.Parser;
    }
    public static PacketEncoder GetBookmarkSectionAlias() {
        return currentData.Syncer;
    }
    /// <summary>
    /// The replacement record's Buffer is the array that SaveConfigFile writes and ComputeChecksum
    /// sums, so it must match the length the file layout expects for that slot.
    /// </summary>
    public static void SetFirstSection(ByteRecord record) {
        currentData.Scanner = record;
    }
    /// <summary>
    /// Runs RunPhase05 on the data already in memory and then writes it through SaveConfigFile, so
    /// the file ends up holding whatever state that call leaves behind.
    /// </summary>
    public static DownloadState ResetAndSaveConfig() {
        currentData.RunPhase05();
        return SaveConfigFile();
    }
    /// <summary>
    /// Returns the live shared object, not a copy, and returns null before the first load or after
    /// a failed one.
    /// </summary>
    public static StepScheduler GetCurrentData() {
        return currentData;
    }
    public static void SetFirstSectionAlias(ByteRecord record) {
        currentData.Scanner = record;
    }
    public static PacketRecord GetDaySectionAlias() {
        return currentData.Cache;
    }
    public static PacketCodec GetWeekSection() {
        return currentData.Router;
    }
    /// <summary>
    /// Gives true only when data is in memory and the file passes the same existence and
    /// IsConfigPresent checks that LoadConfigFile uses; it does not read the file or verify its
    /// checksum.
    /// </summary>
    public static bool HasConfigFile() {
        if (currentData == null) {
            return false;
        }
        string a = SceneMain.Instance().GetCardPath() + "/CONFIG/config.bin";
        if (!System.IO.File.Exists(a)) {
            return false;
        }
        if (!AppUtilities.IsConfigPresent(a)) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Sums every byte of the twelve checksummed sections, in the order the file stores them, and
    /// leaves out Flags and Modes. Both LoadConfigFile and SaveConfigFile call it after the section
    /// buffers are filled, so the result covers the raw encoded bytes.
    /// </summary>
    private static byte ComputeChecksum(int length) {
        int a;
        // Starting at 255 means that all-zero sections still give a nonzero sum before the final
        // complement.
        byte b = 255;
        a = 0;
        for (; a < currentData.Reserve.Length; a++) {
            // Byte addition wraps modulo 256, so the sum can never overflow and only its low eight
            // bits are kept.
            b += currentData.Reserve[a];
        }
        a = 0;
        for (; a < currentData.Spare.Length; a++) {
            b += currentData.Spare[a];
        }
        a = 0;
        for (; a < currentData.Values.Length; a++) {
            b += currentData.Values[a];
        }
        a = 0;
        for (; a < currentData.Scanner.Buffer.Length; a++) {
            b += currentData.Scanner.Buffer[a];
        }
        a = 0;
        for (; a < currentData.Tracker.Data.Length; a++) {
            b += currentData.Tracker.Data[a];
        }
        a = 0;
        for (; a < currentData.Cache.Buffer.Length; a++) {
            b += currentData.Cache.Buffer[a];
        }
        a = 0;
        for (; a < currentData.Router.PayloadBuffer.Length; a++) {
            b += currentData.Router.PayloadBuffer[a];
        }
        a = 0;
        for (; a < currentData.Results.Buffer.Length; a++) {
            b += currentData.Results.Buffer[a];
        }
        a = 0;
        for (; a < currentData.Logger.Buffer.Length; a++) {
            b += currentData.Logger.Buffer[a];
        }
        a = 0;
        for (; a < currentData.Parser.Data.Length; a++) {
            b += currentData.Parser.Data[a];
        }
        a = 0;
        for (; a < currentData.Syncer.Buffer.Length; a++) {
            b += currentData.Syncer.Buffer[a];
        }
        a = 0;
        for (; a < currentData.Reporter.PatternTable.Length; a++) {
            b += currentData.Reporter.PatternTable[a];
        }
        // Returns the bitwise complement of the wrapped sum. For example, if the sections held
        // only the bytes 1 and 2, the sum would go 255, then 0, then 2, and the result would be
        // 253.
        return (byte)~b;
    }
    public static PacketCodec GetWeekSectionAlias() {
        return currentData.Router;
    }
    public static ByteRecord GetFirstSection() {
        return currentData.Scanner;
    }
    public static ByteRecord GetFirstSectionAlias() {
        return currentData.Scanner;
    }
    /// <summary>
    /// The single shared configuration object. A failed load or a checksum mismatch sets it back to
    /// null.
    /// </summary>
    private static StepScheduler currentData = null;
    public static PackedState GetTimeSectionSecond() {
        return currentData.Tracker;
    }
    public static PacketCodec GetWeekSectionSecond() {
        return currentData.Router;
    }
    public static StepScheduler GetCurrentDataAlias() {
        return currentData;
    }
    public static PresetPacket GetToggleSectionSecond() {
        return currentData.Logger;
    }
    public static PacketBuffer GetMemorySectionAlias() {
        return currentData.Parser;
    }
    public static StepScheduler GetCurrentDataSecond() {
        return currentData;
    }
    /// <summary>
    /// Writes the clock value as text to timeset.txt. It returns None on success, or SaveConfig if
    /// writing throws.
    /// </summary>
    public static DownloadState SaveTimeSettings(int year, int month, int day, int hour, int minute, int second) {
        try {
            // The static fields are updated before the write, so they hold the new values even
            // when the write fails and SaveConfig is returned.
            Year = year;
            Month = month;
            Day = day;
            Hour = hour;
            Minute = minute;
            Second = second;
            // Zero-pads the year to four digits and every other part to two, giving the six dash,
            // space and colon separated fields that LoadConfigFile splits apart. A year of 7
            // becomes 0007.
            string a = string.Format("{0:0000}-{1:00}-{2:00} {3:00}:{4:00}:{5:00}", new object[]{year, month, day, hour, minute, second});
            System.IO.File.WriteAllText(SceneMain.Instance().GetCardPath() + "/CONFIG/timeset.txt", a);
            return DownloadState.None;
        } catch (System.Exception g) {
            UnityEngine.Debug.LogError("Save Time Error : " + g.Message);
        }
        return DownloadState.SaveConfig;
    }
    public static PacketEncoder GetBookmarkSectionSecond() {
        return currentData.Syncer;
    }
    /// <summary>
    /// Creates an empty StepScheduler only when none exists, and does not read the file. It then
    /// runs RunPhase05 on either the new object or the existing one. The Alias, Second, Third and
    /// Fourth variants below do exactly the same thing.
    /// </summary>
    public static void EnsureDataLoaded() {
        if (currentData == null) {
            currentData = new StepScheduler();
        }
        currentData.RunPhase05();
    }
    /// <summary>
    /// Sets currentData to null, but leaves LastLoadedInfo and the time fields as they are.
    /// </summary>
    private static void ClearData() {
        currentData = null;
    }
    public static FlagPacket GetVolumeSection() {
        return currentData.Results;
    }
    public static StepScheduler GetCurrentDataThird() {
        return currentData;
    }
    public static FlagPacket GetVolumeSectionAlias() {
        return currentData.Results;
    }
    public static PacketEncoder GetBookmarkSectionThird() {
        return currentData.Syncer;
    }
    public static PacketEncoder GetBookmarkSectionFourth() {
        return currentData.Syncer;
    }
    public static StepScheduler GetCurrentDataFourth() {
        return currentData;
    }
    public static StepScheduler GetCurrentDataFifth() {
        return currentData;
    }
    public static PacketEncoder GetBookmarkSectionFifth() {
        return currentData.Syncer;
    }
    public static StepScheduler GetCurrentDataSixth() {
        return currentData;
    }
    public static PacketBuffer GetMemorySectionSecond() {
        return currentData.Parser;
    }
    public static FlagPacket GetVolumeSectionSecond() {
        return currentData.Results;
    }
    public static void EnsureDataLoadedAlias() {
        if (currentData == null) {
            currentData = new StepScheduler();
        }
        currentData.RunPhase05();
    }
    public static PresetPacket GetToggleSectionThird() {
        return currentData.Logger;
    }
    public static DownloadState ResetAndSaveConfigAlias() {
        currentData.RunPhase05();
        return SaveConfigFile();
    }
    public static void EnsureDataLoadedSecond() {
        if (currentData == null) {
            currentData = new StepScheduler();
        }
        currentData.RunPhase05();
    }
    public static PresetPacket GetToggleSectionFourth() {
        return currentData.Logger;
    }
    public static PacketEncoder GetBookmarkSectionSixth() {
        return currentData.Syncer;
    }
    public static PacketCodec GetWeekSectionThird() {
        return currentData.Router;
    }
    public static PacketBuffer GetMemorySectionThird() {
        return currentData.Parser;
    }
    public static CardFileInfo GetLoadedFileInfo() {
        return LastLoadedInfo;
    }
    public static PackedState GetTimeSectionThird() {
        return currentData.Tracker;
    }
    public static PresetPacket GetToggleSectionFifth() {
        return currentData.Logger;
    }
    public static StepScheduler GetCurrentDataSeventh() {
        return currentData;
    }
    public static PacketRecord GetDaySectionSecond() {
        return currentData.Cache;
    }
    public static FlagPacket GetVolumeSectionThird() {
        return currentData.Results;
    }
    public static PackedState GetTimeSectionFourth() {
        return currentData.Tracker;
    }
    public static PacketRecord GetDaySectionThird() {
        return currentData.Cache;
    }
    public static PacketEncoder GetBookmarkSectionSeventh() {
        return currentData.Syncer;
    }
    public static PresetPacket GetToggleSectionSixth() {
        return currentData.Logger;
    }
    public static PackedState GetTimeSectionFifth() {
        return currentData.Tracker;
    }
    public static FlagPatternCodec GetPlaySectionThird() {
        return currentData.Reporter;
    }
    public static PresetPacket GetToggleSectionSeventh() {
        return currentData.Logger;
    }
    public static PacketBuffer GetMemorySectionFourth() {
        return currentData.Parser;
    }
    public static PackedState GetTimeSectionSixth() {
        return currentData.Tracker;
    }
    /// <summary>
    /// Returns FindFile when the file is missing, LoadConfig when IsConfigPresent rejects it or any
    /// step throws, Checksum when the stored byte does not match, and None on success.
    /// </summary>
    public static DownloadState LoadConfigFile() {
        try {
            // Clearing first means that an early return for a missing or rejected file leaves no
            // stale data in memory.
            ClearData();
            string a = SceneMain.Instance().GetCardPath() + "/CONFIG/config.bin";
            if (!System.IO.File.Exists(a)) {
                return DownloadState.FindFile;
            }
            if (!AppUtilities.IsConfigPresent(a)) {
                return DownloadState.LoadConfig;
            }
            // Runs before the file is opened, so LastLoadedInfo changes even if a later step
            // fails.
            LastLoadedInfo = AppUtilities.CheckRoguardSignature(a);
            System.IO.FileStream g = System.IO.File.OpenRead(a);
            if (g == null) {
                return DownloadState.FindFile;
            }
            // A fresh object supplies buffers of the sizes the file layout expects; each Read
            // fills exactly one buffer.
            currentData = new StepScheduler();
            int r = 0;
            // This read order must match the write order in SaveConfigFile byte for byte. Swapping
            // two sections would decode each one from the wrong bytes and break the checksum.
            r += g.Read(currentData.Flags, 0, currentData.Flags.Length);
            r += g.Read(currentData.Modes, 0, currentData.Modes.Length);
            r += g.Read(currentData.Reserve, 0, currentData.Reserve.Length);
            r += g.Read(currentData.Spare, 0, currentData.Spare.Length);
            r += g.Read(currentData.Values, 0, currentData.Values.Length);
            r += g.Read(currentData.Scanner.Buffer, 0, currentData.Scanner.Buffer.Length);
            r += g.Read(currentData.Tracker.Data, 0, currentData.Tracker.Data.Length);
            r += g.Read(currentData.Cache.Buffer, 0, currentData.Cache.Buffer.Length);
            r += g.Read(currentData.Router.PayloadBuffer, 0, currentData.Router.PayloadBuffer.Length);
            r += g.Read(currentData.Results.Buffer, 0, currentData.Results.Buffer.Length);
            r += g.Read(currentData.Logger.Buffer, 0, currentData.Logger.Buffer.Length);
            r += g.Read(currentData.Parser.Data, 0, currentData.Parser.Data.Length);
            r += g.Read(currentData.Syncer.Buffer, 0, currentData.Syncer.Buffer.Length);
            r += g.Read(currentData.Reporter.PatternTable, 0, currentData.Reporter.PatternTable.Length);
            // The checksum is the one byte after the last section. If the file ends early,
            // ReadByte returns -1, which the cast turns into 255.
            currentData.Status = (byte)g.ReadByte();
            r++;
            g.Close();
            // Each section turns its raw buffer into fields only after all the bytes are read.
            // These decode calls pair with the encode calls in SaveConfigFile.
            currentData.Scanner.ReadAllOctets();
            currentData.Tracker.LoadAllNine();
            currentData.Cache.ParseLayoutJ();
            currentData.Router.Deserialize10();
            currentData.Results.LoadFlags13();
            currentData.Logger.ReadAllFields();
            currentData.Parser.ReadFieldsFromDataZeroPlain();
            currentData.Syncer.ReadKindAndValueAfterFirstByteAdvance4Again();
            currentData.Reporter.ReadFlagsZeroSeqAllB();
            // Compares the freshly computed checksum with the stored byte. On a mismatch the data
            // is dropped and Checksum is returned, so callers never see data that failed the
            // check.
            byte x = ComputeChecksum(r - currentData.Flags.Length - currentData.Modes.Length - 1);
            if (currentData.Status != x) {
                UnityEngine.Debug.LogError("Checksum Error : " + currentData.Status + ", " + x);
                ClearData();
                return DownloadState.Checksum;
            }
            // The time file is optional; when it is absent, Year through Second keep their current
            // values.
            string y = SceneMain.Instance().GetCardPath() + "/CONFIG/timeset.txt";
            if (System.IO.File.Exists(y)) {
                string z = System.IO.File.ReadAllText(y);
                string[] separators = new string[]{"-", " ", ":"};
                // Splitting on dash, space and colon turns the saved text into six parts in the
                // order year, month, day, hour, minute, second. Text with fewer than six parts
                // throws here, and the catch then returns LoadConfig while currentData still holds
                // the checked config data.
                string[] parts = z.Split(separators, System.StringSplitOptions.None);
                // If TryParse fails, it writes 0 into the field, so one unreadable part sets that
                // value to zero and the other parts are still read.
                int.TryParse(parts[0], out Year);
                int.TryParse(parts[1], out Month);
                int.TryParse(parts[2], out Day);
                int.TryParse(parts[3], out Hour);
                int.TryParse(parts[4], out Minute);
                int.TryParse(parts[5], out Second);
            }
            return DownloadState.None;
        } catch (System.Exception bq) {
            UnityEngine.Debug.LogError("Load Config Error : " + bq.Message);
        }
        return DownloadState.LoadConfig;
    }
    public static FlagPatternCodec GetPlaySectionFourth() {
        return currentData.Reporter;
    }
    public static ByteRecord GetFirstSectionSecond() {
        return currentData.Scanner;
    }
    public static FlagPatternCodec GetPlaySectionFifth() {
        return currentData.Reporter;
    }
    public static ByteRecord GetFirstSectionThird() {
        return currentData.Scanner;
    }
    public static CardFileInfo GetLoadedFileInfoAlias() {
        return LastLoadedInfo;
    }
    public static ByteRecord GetFirstSectionFourth() {
        return currentData.Scanner;
    }
    public static PacketEncoder GetBookmarkSectionEighth() {
        return currentData.Syncer;
    }
    public static PackedState GetTimeSectionSeventh() {
        return currentData.Tracker;
    }
    public static void EnsureDataLoadedThird() {
        if (currentData == null) {
            currentData = new StepScheduler();
        }
        currentData.RunPhase05();
    }
    public static PacketCodec GetWeekSectionFourth() {
        return currentData.Router;
    }
    public static PackedState GetTimeSectionEighth() {
        return currentData.Tracker;
    }
    public static PacketCodec GetWeekSectionFifth() {
        return currentData.Router;
    }
    public static CardFileInfo GetLoadedFileInfoSecond() {
        return LastLoadedInfo;
    }
    public static PresetPacket GetToggleSectionEighth() {
        return currentData.Logger;
    }
    public static FlagPatternCodec GetPlaySectionSixth() {
        return currentData.Reporter;
    }
    public static void SetFirstSectionSecond(ByteRecord record) {
        currentData.Scanner = record;
    }
    public static CardFileInfo GetLoadedFileInfoThird() {
        return LastLoadedInfo;
    }
    public static void SetFirstSectionThird(ByteRecord record) {
        currentData.Scanner = record;
    }
    public static PacketBuffer GetMemorySectionFifth() {
        return currentData.Parser;
    }
    public static CardFileInfo GetLoadedFileInfoFourth() {
        return LastLoadedInfo;
    }
    /// <summary>
    /// Returns None on success, FindFile if no stream is obtained, or SaveConfig if any step
    /// throws. It requires currentData to be set.
    /// </summary>
    public static DownloadState SaveConfigFile() {
        try {
            string a = SceneMain.Instance().GetCardPath() + "/CONFIG/config.bin";
            System.IO.FileStream b = System.IO.File.OpenWrite(a);
            if (b == null) {
                return DownloadState.FindFile;
            }
            // Each section must first encode its fields into its byte buffer, because the writes
            // below copy only those buffers. Skipping a call would save stale bytes.
            currentData.Scanner.WritePayloadSequential();
            currentData.Tracker.SaveFromZero();
            currentData.Cache.WriteLayoutF();
            currentData.Router.Serialize22();
            currentData.Results.StoreFlags8();
            currentData.Logger.ClearThenWriteBuffer();
            currentData.Parser.ClearDataWriteFieldsAtZeroAlt();
            currentData.Syncer.ZeroBufferWriteKindAndFourValueBytes();
            currentData.Reporter.WriteFlagsZeroAll();
            int r = 0;
            // Same section order as the reads in LoadConfigFile, beginning with Flags and Modes,
            // which the checksum does not cover.
            b.Write(currentData.Flags, 0, currentData.Flags.Length);
            r += currentData.Flags.Length;
            b.Write(currentData.Modes, 0, currentData.Modes.Length);
            r += currentData.Modes.Length;
            b.Write(currentData.Reserve, 0, currentData.Reserve.Length);
            r += currentData.Reserve.Length;
            b.Write(currentData.Spare, 0, currentData.Spare.Length);
            r += currentData.Spare.Length;
            b.Write(currentData.Values, 0, currentData.Values.Length);
            r += currentData.Values.Length;
            b.Write(currentData.Scanner.Buffer, 0, currentData.Scanner.Buffer.Length);
            r += currentData.Scanner.Buffer.Length;
            b.Write(currentData.Tracker.Data, 0, currentData.Tracker.Data.Length);
            r += currentData.Tracker.Data.Length;
            b.Write(currentData.Cache.Buffer, 0, currentData.Cache.Buffer.Length);
            r += currentData.Cache.Buffer.Length;
            b.Write(currentData.Router.PayloadBuffer, 0, currentData.Router.PayloadBuffer.Length);
            r += currentData.Router.PayloadBuffer.Length;
            b.Write(currentData.Results.Buffer, 0, currentData.Results.Buffer.Length);
            r += currentData.Results.Buffer.Length;
            b.Write(currentData.Logger.Buffer, 0, currentData.Logger.Buffer.Length);
            r += currentData.Logger.Buffer.Length;
            b.Write(currentData.Parser.Data, 0, currentData.Parser.Data.Length);
            r += currentData.Parser.Data.Length;
            b.Write(currentData.Syncer.Buffer, 0, currentData.Syncer.Buffer.Length);
            r += currentData.Syncer.Buffer.Length;
            b.Write(currentData.Reporter.PatternTable, 0, currentData.Reporter.PatternTable.Length);
            r += currentData.Reporter.PatternTable.Length;
            r++;
            // The checksum is computed from the encoded buffers and stored in Status, so the
            // in-memory object holds the same byte that ends the file.
            currentData.Status = ComputeChecksum(r - currentData.Flags.Length - currentData.Modes.Length - 1);
            // Written as the final byte, which is where LoadConfigFile reads it with ReadByte
            // after all the sections.
            b.WriteByte(currentData.Status);
            b.Flush();
            b.Close();
            return DownloadState.None;
        } catch (System.Exception x) {
            UnityEngine.Debug.LogError("Save Config Error : " + x.Message);
        }
        // Reached only when an exception was caught and logged. The file may already be partly
        // written at that point.
        return DownloadState.SaveConfig;
    }
    public static FlagPacket GetVolumeSectionFourth() {
        return currentData.Results;
    }
    public static FlagPacket GetVolumeSectionFifth() {
        return currentData.Results;
    }
    public static StepScheduler GetCurrentDataEighth() {
        return currentData;
    }
    public static ByteRecord GetFirstSectionFifth() {
        return currentData.Scanner;
    }
    public static FlagPacket GetVolumeSectionSixth() {
        return currentData.Results;
    }
    public static PacketRecord GetDaySectionFourth() {
        return currentData.Cache;
    }
    public static PackedState GetTimeSectionNinth() {
        return currentData.Tracker;
    }
    public static FlagPacket GetVolumeSectionSeventh() {
        return currentData.Results;
    }
    public static PacketCodec GetWeekSectionSixth() {
        return currentData.Router;
    }
    /// <summary>
    /// Same as ResetAndSaveConfig: it runs RunPhase05 and saves, and it needs currentData to be set
    /// already.
    /// </summary>
    public static DownloadState ResetAndSaveConfigThird() {
        currentData.RunPhase05();
        return SaveConfigFile();
    }
    public static FlagPatternCodec GetPlaySectionSeventh() {
        return currentData.Reporter;
    }
    public static PacketEncoder GetBookmarkSectionNinth() {
        return currentData.Syncer;
    }
    public static ByteRecord GetFirstSectionSixth() {
        return currentData.Scanner;
    }
    public static PacketRecord GetDaySectionFifth() {
        return currentData.Cache;
    }
    public static PackedState GetTimeSectionTenth() {
        return currentData.Tracker;
    }
    public static void EnsureDataLoadedFourth() {
        if (currentData == null) {
            currentData = new StepScheduler();
        }
        currentData.RunPhase05();
    }
    public static StepScheduler GetCurrentDataNinth() {
        return currentData;
    }
    public static PacketCodec GetWeekSectionSeventh() {
        return currentData.Router;
    }
    public static PacketRecord GetDaySectionSixth() {
        return currentData.Cache;
    }
    public static CardFileInfo GetLoadedFileInfoFifth() {
        return LastLoadedInfo;
    }
    public static StepScheduler GetCurrentDataTenth() {
        return currentData;
    }
    public static PacketEncoder GetBookmarkSectionTenth() {
        return currentData.Syncer;
    }
    /// <summary>
    /// Same as SetFirstSection. The new record replaces Scanner for every later save and checksum.
    /// </summary>
    public static void SetFirstSectionFourth(ByteRecord record) {
        currentData.Scanner = record;
    }
    public static void SetFirstSectionFifth(ByteRecord record) {
        currentData.Scanner = record;
    }
    public static CardFileInfo GetLoadedFileInfoSixth() {
        return LastLoadedInfo;
    }
    public static PresetPacket GetToggleSectionNinth() {
        return currentData.Logger;
    }
    public static PacketRecord GetDaySectionSeventh() {
        return currentData.Cache;
    }
    public static StepScheduler GetCurrentDataEleventh() {
        return currentData;
    }
}
