/*
 * Groups UMP audio outputs so that playback, sample-buffer and handler operations reach each
 * output in one call. Each bulk operation first checks that the array is non-null and every output
 * and its AudioSource exist. If not, it does nothing, returns false or returns an empty array.
 */
using System.Collections.Generic;
using UnityEngine;

using AudioSource = UnityEngine.AudioSource;

class AudioOutputGroup {
	private UMP.AudioOutput[] outputs;
	/// <summary>
	/// A null array counts as ready. Any null output or missing AudioSource makes this false.
	/// </summary>
	public bool AllOutputsReady { get { if (outputs != null) foreach (var output in outputs) if (output == null || output.AudioSource == null) return false; return true; } }
	public void PlayAll() {
		if (outputs != null && AllOutputsReady) {
			foreach (var output in outputs)
				output.Play();
		}
	}
	/// <summary>
	/// Returns true without checking any buffer when the array is null or the outputs aren't ready.
	/// </summary>
	public bool AllBuffersAssigned { get { if (outputs != null && AllOutputsReady) foreach (var output in outputs) if (output.SampleBuffer == null) return false; return true; } }
	public void PlayEveryOutput() {
		if (outputs != null && AllOutputsReady) {
			foreach (var output in outputs)
				output.Play();
		}
	}
	public AudioSource[] Sources {
		// Returns an empty array unless the outputs are ready, so its length is zero or the output
		// count.
		get { List<AudioSource> sources = new List<AudioSource>(); if (outputs != null && AllOutputsReady) foreach (var output in outputs) sources.Add(output.AudioSource); return sources.ToArray(); }
	}
	public void ClearAllHandlers() {
		if (outputs != null && AllOutputsReady) {
			foreach (var output in outputs)
				output.RemoveAllListeners();
		}
	}
	public UMP.AudioOutput[] Outputs {
		get { return outputs; }
	}
	/// <summary>
	/// Assigns the buffer only to the first output with a matching OutputId. Returns false when
	/// none matches or the group isn't ready.
	/// </summary>
	public bool TrySetBufferForeach(int id, float[] buffer) { if (outputs != null && AllOutputsReady) foreach (var output in outputs) if (output.OutputId == id) { output.SampleBuffer = buffer; return true; } return false; }
	public void StopEveryOutput() {
		if (outputs != null && AllOutputsReady) {
			foreach (var output in outputs)
				output.Stop();
		}
	}
	public void SubscribeAllHandlers(System.Action<int, float[], UMP.AudioOutput.AudioSampleFormat> handler) {
		if (outputs != null && AllOutputsReady) {
			foreach (var output in outputs)
				output.SamplesRequested += handler;
		}
	}
	public AudioOutputGroup(UMP.AudioOutput[] audioOutputs) {
		// The array reference is stored, not copied, so later changes to the caller's array show
		// up here.
		outputs = audioOutputs;
		if (outputs != null && AllOutputsReady) {
			foreach (var output in outputs)
				output.LHDLDGEEIAJ();
		}
	}
	public void ClearBufferAssignments() {
		if (outputs != null && AllOutputsReady) {
			foreach (var output in outputs)
				output.SampleBuffer = null;
		}
	}
	public void PauseAllEach() {
		if (outputs != null && AllOutputsReady) {
			foreach (var output in outputs)
				output.Pause();
		}
	}
}
