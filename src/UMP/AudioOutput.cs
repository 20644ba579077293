using System;
using UnityEngine;

namespace UMP
{
    /// <summary>
    /// Audio output of a player: an AudioSource on this GameObject whose filter callback asks the
    /// player (through the sample event) to fill the outgoing buffer with decoded samples.
    /// </summary>
    public class AudioOutput : MonoBehaviour
    {
        public enum AudioSampleFormat
        {
            Float32,
            S16N
        }

        [SerializeField]
        private int _outputId;

        private AudioSource _audioSource;

        /// <summary>The AudioSource playing this output.</summary>
        public AudioSource AudioSource
        {
            get { return _audioSource; }
        }

        /// <summary>Buffer the player last filled for this output (null once consumed).</summary>
        public float[] SampleBuffer { get; set; }

        /// <summary>Output (channel) id.</summary>
        public int OutputId
        {
            get { return _outputId; }
        }

        /// <summary>Raised with (id, buffer, format) when the audio source needs samples.</summary>
        public event Action<int, float[], AudioSampleFormat> SamplesRequested;

        private void Awake()
        {
            _audioSource = GetComponent<AudioSource>();
        }

        /// <summary>Prepares the source to stream: it loops and waits for Play.</summary>
        public void LHDLDGEEIAJ()
        {
            _audioSource.loop = true;
            _audioSource.playOnAwake = false;
        }

        public void Play()
        {
            _audioSource.Play();
        }

        public void Pause()
        {
            _audioSource.Pause();
        }

        public void Stop()
        {
            _audioSource.Stop();
        }

        public void RemoveAllListeners()
        {
            SamplesRequested = null;
        }

        private void OnAudioFilterRead(float[] data, int channels)
        {
            if (SamplesRequested != null)
                SamplesRequested(_outputId, data, AudioSampleFormat.Float32);
        }
    }
}
