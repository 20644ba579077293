/// <summary>
/// What SceneMsg's save-clips dialog copies from a two-track clip: both tracks, or the front or
/// rear track only.
/// </summary>
public enum CameraChannel
{
    CH2,
    FRONT,
    REAR
}
