using System;

/// <summary>
/// Android player settings.
/// </summary>
public class VlcPlayerOptions : PlayerConfig
{

    #region FIELDS

    private const string NetworkCachingKey = "--network-caching";
    private const string CrAverageKey = ":cr-average";
    private const string ClockSynchroKey = ":clock-synchro";
    private const string ClockJitterKey = ":clock-jitter";
    private const string PlayerTypeKey = "player-type";
    private const string HardwareStateKey = ":hw-state";
    private const string OpenGlStateKey = "opengl-state";
    private const string VoutKey = "--vout";
    private const string ChromaStateKey = "chroma-state";
    private const string AndroidDisplayChromaKey = "--android-display-chroma";
    private const string PlayInBackgroundKey = ":play-in-background";
    private const string RtspTcpKey = ":rtsp-tcp";
    /// <summary>
    /// Default for CrAverage, applied in the constructor.
    /// </summary>
    private const int DefaultCrAverage = 40;
    /// <summary>
    /// Default for ClockJitter, applied in the constructor.
    /// </summary>
    private const int DefaultClockJitter = 5000;

    #endregion

    #region CONSTRUCTOR

    public VlcPlayerOptions(string[] args) : base(args)
    {

        // This setter reads UMP.UMPSettings.Instance, so building these options needs the project
        // settings to be available.
        PlayerType = PlaybackEngine.Exo;
        NetworkCaching = DefaultCachingValue;
        CrAverage = DefaultCrAverage;
        ClockSynchro = OptionMode.Default;
        ClockJitter = DefaultClockJitter;
        HardwareState = HardwareDecoding.Automatic;

    }

    #endregion

    #region ENUMERATORS

    /// <summary>
    /// The UMP players.
    /// </summary>
    public enum PlaybackEngine
    {

        /// <summary>
        /// Native Android's media player
        /// </summary>
        Native = 1,

        /// <summary>
        /// LibVLC core
        /// </summary>
        LibVLC = 2,

        /// <summary>
        /// ExoPlayer object
        /// </summary>
        Exo = 4

    }

    /// <summary>
    /// The LibVLC chroma levels.
    /// </summary>
    public enum VideoFormat
    {

        /// <summary>
        /// RGB 32 bit
        /// </summary>
        RGB32Bit,

        /// <summary>
        /// RGB 16 bit
        /// </summary>
        RGB16Bit,

        /// <summary>
        /// YUV
        /// </summary>
        YUV

    }

    /// <summary>
    /// Hardware acceleration.
    /// </summary>
    public enum HardwareDecoding
    {

        /// <summary>
        /// Automatic
        /// </summary>
        Automatic = -1,

        /// <summary>
        /// Disabled
        /// </summary>
        Disabled,

        /// <summary>
        /// Decoding only
        /// </summary>
        DecodingAcceleration,

        /// <summary>
        /// auto, but always force hardware decoding
        /// </summary>
        FullAcceleration

    }

    #endregion

    #region PROPERTIES

    /// <summary>
    /// Gets or sets the UMP player
    /// </summary>
    public PlaybackEngine PlayerType
    {

        get { return (PlaybackEngine)GetValue<int>(PlayerTypeKey); }

        set
        {

            UMP.UMPSettings settings = UMP.UMPSettings.Instance;
            Array           engines  = Enum.GetValues(typeof(PlaybackEngine));
            // Stays Native when the project allows no engine at all.
            PlaybackEngine  engine   = PlaybackEngine.Native;

            foreach (object  item in engines)
            {

                PlaybackEngine candidate = (PlaybackEngine)item;

                // PlaybackEngine values are single bits (1, 2, 4), so this tests whether the
                // project's Android player mask includes the candidate.
                if ((settings.PlayersAndroid & candidate) == candidate)
                {

                    // Every allowed engine overwrites the choice, so a disallowed request ends on
                    // the last allowed engine in ascending order. With mask 1|2 and Exo requested,
                    // LibVLC (2) is stored.
                    engine = candidate;

                    // Stopping here keeps the requested engine when the project allows it.
                    if (engine == value) { break; }

                }

            }

            // Stores the engine actually chosen, which may differ from the value assigned, so
            // reading PlayerType back can return another engine.
            SetValue(PlayerTypeKey, ((int)engine).ToString());

        }

    }

    /// <summary>
    /// Gets or sets RTSP over TCP.
    /// </summary>
    public bool RtspOverTcp
    {

        get { return GetValue<bool>(RtspTcpKey); }

        set
        {

            // This is a bare switch stored with an empty value when on. Turning it off removes the
            // key rather than storing false.
            if (value) { SetValue(RtspTcpKey, string.Empty); }

            else { RemoveOption(RtspTcpKey); }

        }

    }

    /// <summary>
    /// Gets or sets the clock jitter for slow or costly time measurement.
    /// </summary>
    public int ClockJitter
    {

        get { return GetValue<int>(ClockJitterKey); }

        set { SetValue(ClockJitterKey, value.ToString()); }

    }

    #endregion

    #region METHODS

    /// <summary>
    /// Gets or sets playing player in background or not.
    /// </summary>
    public bool PlayInBackground
    {

        get { return GetValue<bool>(PlayInBackgroundKey); }

        set
        {

            // Same switch handling as RtspOverTcp: an empty value when on, no key when off.
            if (value) { SetValue(PlayInBackgroundKey, string.Empty); }

            else { RemoveOption(PlayInBackgroundKey); }

        }

    }

    /// <summary>
    /// Gets or sets the network caching
    /// </summary>
    public int NetworkCaching
    {

        get { return GetValue<int>(NetworkCachingKey); }

        set

        {

            // Zero or a negative value removes the argument instead of passing it.
            if (value > 0) { SetValue(NetworkCachingKey, value.ToString()); }

            else { RemoveOption(NetworkCachingKey); }

        }

    }

    /// <summary>
    /// Gets or sets hardware acceleration preferences.
    /// </summary>
    public HardwareDecoding HardwareState
    {

        get { return (HardwareDecoding)GetValue<int>(HardwareStateKey); }

        // Stored as the numeric enum value, so Automatic is written as "-1".
        set { SetValue(HardwareStateKey, ((int)value).ToString()); }

    }

    /// <summary>
    /// Gets or sets the OpenGL graphics rendering state.
    /// </summary>
    public OptionMode OpenGlState
    {

        get { return (OptionMode)GetValue<int>(OpenGlStateKey); }

        set
        {

            // Two arguments are written: the state itself and the output module that follows from
            // it.
            SetValue(OpenGlStateKey, ((int)value).ToString());

            switch (value)
            {

                case OptionMode.Default:
                    // Default removes the output argument so the player's own choice applies.
                    RemoveOption(VoutKey);
                    break;

                case OptionMode.Enable:
                    SetValue(VoutKey, "gles2,none");
                    break;

                // Any value other than Default or Enable, including undefined casts, selects the
                // android_display output.
                default:
                    SetValue(VoutKey, "android_display,none");
                    break;

            }

        }

    }

    /// <summary>
    /// Gets or sets the LibVLC cr average 44100hz * 40ms.
    /// </summary>
    public int CrAverage
    {

        get { return GetValue<int>(CrAverageKey); }

        set { SetValue(CrAverageKey, value.ToString()); }

    }

    /// <summary>
    /// Gets or sets clock synchronisation.
    /// </summary>
    public OptionMode ClockSynchro
    {

        get { return (OptionMode)GetValue<int>(ClockSynchroKey); }

        set { SetValue(ClockSynchroKey, ((int)value).ToString()); }

    }

    /// <summary>
    /// Gets or sets the LibVLC chroma level.
    /// </summary>
    public VideoFormat ChromaState
    {

        get { return (VideoFormat)GetValue<int>(ChromaStateKey); }

        set
        {

            // The enum value is kept for reading back, and the matching chroma code goes into the
            // display argument.
            SetValue(ChromaStateKey, ((int)value).ToString());

            switch (value)
            {

                case VideoFormat.RGB16Bit:
                    SetValue(AndroidDisplayChromaKey, "RV16");
                    break;

                case VideoFormat.YUV:
                    SetValue(AndroidDisplayChromaKey, "YV12");
                    break;

                // Covers RGB32Bit and any undefined enum value, so an out-of-range cast still
                // yields RV32.
                default:
                    SetValue(AndroidDisplayChromaKey, "RV32");
                    break;

            }

        }

    }

    #endregion

}
