/*
 * Exposes player settings as typed properties over the key/value option store inherited from
 * PlayerConfig. Boolean flags are stored by presence: true writes the key with an empty string and
 * false removes it. Numbers are written as decimal text and read back with GetValue<int>. Two
 * flags are gated on another flag already being set, so the order in which properties are assigned
 * decides the result. The constructor hands the arguments to the base class and then assigns every
 * default in that order.
 */
using System;

public class PlayerOptions : PlayerConfig {
	/// <summary>
	/// The accessors below use literal strings equal to these constants, so renaming a key means
	/// changing both places.
	/// </summary>
	private const string PlayerTypeKey = ":player-type";
	private const string FlipVerticallyKey = ":flip-vertically";
	private const string VideoToolboxKey = ":videotoolbox";
	private const string MaxFrameWidthKey = ":videotoolbox-max-frame-width";
	private const string VideoToolboxAsyncKey = ":videotoolbox-async";
	private const string VideoToolboxWaitAsyncKey = ":videotoolbox-wait-async";
	private const string PacketBufferingKey = ":packet-buffering";
	private const string MaxBufferSizeKey = ":max-buffer-size";
	private const string MinFramesKey = ":min-frames";
	private const string InfiniteBufferKey = ":infbuf";
	private const string FrameDropKey = ":framedrop";
	private const string MaxFpsKey = ":max-fps";
	private const string PlayInBackgroundKey = ":play-in-background";
	private const string RtspTcpKey = ":rtsp-tcp";
	private const int DefaultMaxFrameWidth = 4096;
	/// <summary>
	/// Equals 15 × 1024 × 1024.
	/// </summary>
	private const int DefaultMaxBufferSize = 15728640;
	private const int DefaultMinFrames = 50000;
	private const int DefaultFrameDrop = 0;
	private const int DefaultMaxFps = 31;
	public enum PlayerBackend {
		Native = 1,
		FFmpeg = 2
	}
	public bool VideoToolboxWaitAsync {
		get {
			return (base.GetValue<bool>(":videotoolbox-wait-async"));
		}
		set {
			// The key is written only if VideoToolboxAsync is already stored. Otherwise even true
			// removes it.
			if (this.VideoToolboxAsync && value) {
				base.SetValue(":videotoolbox-wait-async", string.Empty);
			} else {
				base.RemoveOption(":videotoolbox-wait-async");
			}
		}
	}
	public int MaxBufferSize {
		get {
			return (base.GetValue<int>(":max-buffer-size"));
		}
		set {
			// No range check: any int, negative included, is written as its ToString text.
			base.SetValue(":max-buffer-size", value.ToString());
		}
	}
	public bool InfiniteBuffer {
		get {
			return (base.GetValue<bool>(":infbuf"));
		}
		set {
			if (value) {
				base.SetValue(":infbuf", string.Empty);
			} else {
				base.RemoveOption(":infbuf");
			}
		}
	}
	public int MaxFps {
		get {
			return (base.GetValue<int>(":max-fps"));
		}
		set {
			base.SetValue(":max-fps", value.ToString());
		}
	}
	public bool VideoToolboxAsync {
		get {
			return (base.GetValue<bool>(":videotoolbox-async"));
		}
		set {
			if (this.VideoToolbox && value) {
				base.SetValue(":videotoolbox-async", string.Empty);
			} else {
				base.RemoveOption(":videotoolbox-async");
			}
		}
	}
	public bool PacketBuffering {
		get {
			return (base.GetValue<bool>(":packet-buffering"));
		}
		set {
			if (value) {
				base.SetValue(":packet-buffering", string.Empty);
			} else {
				base.RemoveOption(":packet-buffering");
			}
		}
	}
	public PlayerOptions.PlayerBackend PlayerType {
		get {
			// Casts the stored int straight back to the enum without validating it.
			return ((PlayerOptions.PlayerBackend)base.GetValue<int>(":player-type"));
		}
		set {
			UMP.UMPSettings settings = UMP.UMPSettings.Instance;
			// Walks the enum values in declared order and keeps the last one whose bit is set in
			// settings.PlayersIPhone, stopping early if that one is the requested value. Example:
			// request FFmpeg with only Native enabled, and Native (1) is stored. If neither is
			// enabled, the Native default is stored.
			Array backends = Enum.GetValues(typeof(PlayerOptions.PlayerBackend));
			PlayerOptions.PlayerBackend selected = PlayerOptions.PlayerBackend.Native;
			foreach (object item in backends) {
				PlayerOptions.PlayerBackend backend = ((PlayerOptions.PlayerBackend)item);
				if ((settings.PlayersIPhone & backend) == backend) {
					selected = backend;
					if (selected == value) {
						break;
					}
				}
			}
			base.SetValue(":player-type", ((int)selected).ToString());
		}
	}
	public int MinFrames {
		get {
			return (base.GetValue<int>(":min-frames"));
		}
		set {
			base.SetValue(":min-frames", value.ToString());
		}
	}
	public bool FlipVertically {
		get {
			return (base.GetValue<bool>(":flip-vertically"));
		}
		set {
			if (value) {
				base.SetValue(":flip-vertically", string.Empty);
			} else {
				base.RemoveOption(":flip-vertically");
			}
		}
	}
	public bool RtspTcp {
		get {
			return (base.GetValue<bool>(":rtsp-tcp"));
		}
		set {
			if (value) {
				base.SetValue(":rtsp-tcp", string.Empty);
			} else {
				base.RemoveOption(":rtsp-tcp");
			}
		}
	}
	/// <summary>
	/// Assignments run in dependency order: VideoToolbox, then VideoToolboxAsync, then
	/// VideoToolboxWaitAsync.
	/// </summary>
	public PlayerOptions(string[] arguments) : base(arguments) {
		this.PlayerType = PlayerOptions.PlayerBackend.FFmpeg;
		this.FlipVertically = true;
		this.VideoToolbox = true;
		this.MaxFrameWidth = PlayerOptions.DefaultMaxFrameWidth;
		this.VideoToolboxAsync = false;
		// VideoToolboxAsync was just set false, so this true assignment ends up removing the
		// wait-async key.
		this.VideoToolboxWaitAsync = true;
		this.PlayInBackground = false;
		this.RtspTcp = false;
		this.PacketBuffering = true;
		this.MaxBufferSize = PlayerOptions.DefaultMaxBufferSize;
		this.MinFrames = PlayerOptions.DefaultMinFrames;
		this.InfiniteBuffer = false;
		// A zero default is still written as "0", not removed the way false flags are.
		this.FrameDrop = PlayerOptions.DefaultFrameDrop;
		this.MaxFps = PlayerOptions.DefaultMaxFps;
	}
	public int MaxFrameWidth {
		get {
			return (base.GetValue<int>(":videotoolbox-max-frame-width"));
		}
		set {
			// The key is written whether or not VideoToolbox is set. It has no gate like the async
			// flags.
			base.SetValue(":videotoolbox-max-frame-width", value.ToString());
		}
	}
	public bool VideoToolbox {
		get {
			return (base.GetValue<bool>(":videotoolbox"));
		}
		set {
			if (value) {
				base.SetValue(":videotoolbox", string.Empty);
			} else {
				base.RemoveOption(":videotoolbox");
			}
		}
	}
	public int FrameDrop {
		get {
			return (base.GetValue<int>(":framedrop"));
		}
		set {
			base.SetValue(":framedrop", value.ToString());
		}
	}
	public bool PlayInBackground {
		get {
			return (base.GetValue<bool>(":play-in-background"));
		}
		set {
			// The constructor sets this false, so the key is absent by default.
			if (value) {
				base.SetValue(":play-in-background", string.Empty);
			} else {
				base.RemoveOption(":play-in-background");
			}
		}
	}
}
