/*
 * Tracks pending promise tasks by id and updates them from text messages that carry the id in
 * braces plus an "objectHandle:" or "progress:" field. PreparePromiseCoroutine registers a
 * CoroutineTask. The settle, fail and reject handlers write the result and state flags into its
 * Arguments and then remove the task, while progress updates leave it registered. Messages whose
 * id is not registered are ignored.
 */
using System;
using System.Collections;
using UnityEngine;


namespace Paroxe.PdfRenderer.WebGL
{
	public class PDFJS_Library : MonoBehaviour
	{
		bool mIsInitialized;

		private static PDFJS_Library instance;

		Hashtable pendingPromises = new Hashtable();

		public static PDFJS_Library Instance
		{
			// Reuses any component already in the scene, otherwise creates a new GameObject to
			// host one, so the getter does not return null.
			get { if (instance == null) { instance = GameObject.FindObjectOfType<PDFJS_Library> (); } if (instance == null) { instance = new GameObject("WebGL_JSRuntime").AddComponent<PDFJS_Library>(); } return instance; }
		}

		private void Awake()
		{
			// Keeps the host object alive across scene loads, and with it the pending-promise
			// table.
			DontDestroyOnLoad(this.gameObject);
		}

		public CoroutineTask PreparePromiseCoroutine(Func<CoroutineTask, CoroutineParams, object, IEnumerator> coroutine, CoroutineParams promise, object arguments)
		{
			// Registering the same id again replaces the earlier task.
			pendingPromises[promise._promiseId] = new CoroutineTask(this, promise, coroutine, arguments);

			return (CoroutineTask)pendingPromises[promise._promiseId];
		}

		public void OnLibraryInitialized(string message)
		{
			PdfLibrary.Instance.Enabled = true;
		}

		public void TryTerminateRenderingWorker(string message)
		{
		}

		private void RejectPromise(string message)
		{
			string promiseId = GetPromiseId(message);
			string objectHandle = GetObjectHandle(message);
			if (pendingPromises.Contains(promiseId))
			{
				CoroutineTask p = (CoroutineTask)pendingPromises[promiseId];
				// Unlike FailPromise, this handler also sets isDone.
				p.Arguments.result = objectHandle;
				p.Arguments.isDone = true;
				p.Arguments.isResolved = false;
				p.Arguments.isFailed = true;
				pendingPromises.Remove(promiseId);
			}
		}

		private void UpdatePromiseProgress(string message)
		{
			string promiseId = GetPromiseId(message);
			string progress = GetProgress(message);
			if (pendingPromises.Contains(promiseId))
			{
				CoroutineTask p = (CoroutineTask)pendingPromises[promiseId];

				// float.Parse throws if the text after "progress:" is not numeric.
				p.Arguments.progress = float.Parse(progress);
			}
		}

		private void FailPromise(string message)
		{
			string promiseId = GetPromiseId(message);
			string objectHandle = GetObjectHandle(message);
			if (pendingPromises.Contains(promiseId))
			{
				CoroutineTask p = (CoroutineTask)pendingPromises[promiseId];
				p.Arguments.result = objectHandle;
				p.Arguments.isResolved = false;
				p.Arguments.isFailed = true;
				pendingPromises.Remove(promiseId);
			}
		}

		private void SettlePromise(string message)
		{
			string promiseId = GetPromiseId(message);
			string objectHandle = GetObjectHandle(message);
			if (pendingPromises.Contains(promiseId))
			{
				CoroutineTask p = (CoroutineTask)pendingPromises[promiseId];
				p.Arguments.result = objectHandle;
				p.Arguments.isResolved = true;
				p.Arguments.isFailed = false;
				pendingPromises.Remove(promiseId);
			}
		}

		private string GetObjectHandle(string message)
		{
			// Keeps everything after the "objectHandle:" marker, so that field must come last; for
			// example "{7} objectHandle: 42" gives "42". If the marker is missing, IndexOf returns
			// -1 and Substring throws.
			return message.Substring(message.IndexOf("objectHandle:")).Replace("objectHandle:", string.Empty).Trim();
		}

		private string GetProgress(string message)
		{
			return message.Substring(message.IndexOf("progress:")).Replace("progress:", string.Empty).Trim();
		}

		private string GetPromiseId(string message)
		{
			// For example, "x{12}objectHandle:3" gives "{12}", so the braces stay part of the key.
			string removePromiseIdFromBegin = message.Substring(message.IndexOf('{'));
			return removePromiseIdFromBegin.Substring(0, removePromiseIdFromBegin.IndexOf('}') + 1).Trim();
		}
	}
}
