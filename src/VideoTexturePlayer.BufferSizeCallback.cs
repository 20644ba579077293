/*
 * Declares a private callback type, taking two integers and returning nothing, inside the partial
 * player class; Debug means Unity's logger here.
 */
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public partial class VideoTexturePlayer : BasePlayer, IMediaPlayer, IAudioTrackSelector, IIdentified {
    private delegate void DisplayLockDelegate(int firstValue, int secondValue);
}
