/*
 * Turns media player state changes into C# events for Unity code, raised from a coroutine running
 * on a host MonoBehaviour. Entries reach one FIFO queue in two ways: internal callers push them
 * with EnqueueEvent, and each pass of the dispatch loop polls the player for its current state and
 * payload. DispatchNext takes one entry off the queue, swaps it for a deferred replacement if
 * DeferEvent armed one for that type, and raises the matching private event. Handlers whose target
 * is a VideoTexturePlayer or VideoPlayerController count as the player's own, so
 * ClearExternalHandlers and MergeHandlersFrom leave them alone. The constructor starts nothing;
 * RestartDispatch must run before any polling or per-frame dispatch happens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MediaEventDispatcher
{
    /// <summary>
    /// Runs DispatchRoutine, and its isActiveAndEnabled flag decides whether DrainEvents dispatches
    /// or discards the queue.
    /// </summary>
    private UnityEngine.MonoBehaviour coroutineHost;
    /// <summary>
    /// Polled on every pass of DispatchRoutine and DrainEvents through CurrentPlayerEvent, and its
    /// IsEnded flag gates the TimeChanged and PositionChanged events.
    /// </summary>
    private BasePlayer player;
    /// <summary>
    /// Entries pushed with EnqueueEvent wait behind any entries already polled from the player,
    /// since both paths append to the same queue.
    /// </summary>
    private Queue<PendingEvent> events;

    /// <summary>
    /// Kept so StopCoroutine can be handed the same enumerator instance that StartCoroutine
    /// received.
    /// </summary>
    private IEnumerator dispatchRoutine;
    /// <summary>
    /// Only one deferral is held at a time; a second DeferEvent call overwrites both this and
    /// deferredEvent.
    /// </summary>
    private PlayerState deferredTrigger;
    private PendingEvent deferredEvent;

    /// <summary>
    /// Removes one subscription of handler; removing a handler that was never added leaves the list
    /// unchanged.
    /// </summary>
    public void RemovePlaying(Action handler)
    {
        if(onPlaying != null)
            onPlaying -= handler;
    }

    /// <summary>
    /// Public wrapper over the private onPlaying field; DispatchNext raises it when a Playing entry
    /// is dequeued.
    /// </summary>
    public event Action Playing
    {
        add
        {
            onPlaying += value;
        }
        remove
        {
            if (onPlaying != null)
                onPlaying -= value;
        }
    }

    public void RemovePaused(Action handler)
    {
        if (onPaused != null)
            onPaused -= handler;
    }

    /// <summary>
    /// Same effect as subscribing to EncounteredError; adding one handler both ways makes it run
    /// twice per error.
    /// </summary>
    public void AddEncounteredError(Action handler)
    {
        onEncounteredError += handler;
    }

    public void RemoveTimeChanged(Action<long> handler)
    {
        if (onTimeChanged != null)
            onTimeChanged -= handler;
    }

    public event Action<long> TimeChanged
    {
        add
        {
            onTimeChanged += value;
        }
        remove
        {
            if (onTimeChanged != null)
                onTimeChanged -= value;
        }
    }

    public void AddPositionChanged(Action<float> handler)
    {
        onPositionChanged += handler;
    }

    /// <summary>
    /// The entry has a null payload, so FloatValue reads 0, TimeValue 0 and TextValue empty;
    /// Prepared entries need the payload overload with a boxed Vector2.
    /// </summary>
    internal void EnqueueEvent(PlayerState eventType)
    {
        var pending = new PendingEvent(eventType, null);
        events.Enqueue(pending);
    }

    /// <summary>
    /// Receives the width and height taken from a Vector2 payload in DispatchNext.
    /// </summary>
    private event Action<int, int> onPrepared;
    private event Action<long> onTimeChanged;

    /// <summary>
    /// Replaces this dispatcher's external handlers with those of source while keeping this
    /// dispatcher's own player handlers. GetInvocationList is called on all twelve of source's
    /// events without a null check, so every one of them must have at least one handler or a
    /// NullReferenceException is thrown.
    /// </summary>
    public void MergeHandlersFrom(MediaEventDispatcher source)
    {
        // Clearing first means external handlers end up taken only from source instead of being
        // doubled.
        ClearExternalHandlers();

        // The cast back to Action always succeeds because each list comes from a field of that
        // same delegate type.
        foreach (var handler in source.onOpening.GetInvocationList())
            if (!IsPlayerHandler(handler.Target))
                Opening += handler as Action;

        foreach (var handler in source.onBuffering.GetInvocationList())
            if (!IsPlayerHandler(handler.Target))
                Buffering += handler as Action<float>;

        foreach (var handler in source.onImageReady.GetInvocationList())
            if (!IsPlayerHandler(handler.Target))
                ImageReady += handler as Action<Texture2D>;

        foreach (var handler in source.onPrepared.GetInvocationList())
            if (!IsPlayerHandler(handler.Target))
                Prepared += handler as Action<int, int>;

        foreach (var handler in source.onPlaying.GetInvocationList())
            if (!IsPlayerHandler(handler.Target))
                Playing += handler as Action;

        foreach (var handler in source.onPaused.GetInvocationList())
            if (!IsPlayerHandler(handler.Target))
                Paused += handler as Action;

        foreach (var handler in source.onStopped.GetInvocationList())
            if (!IsPlayerHandler(handler.Target))
                Stopped += handler as Action;

        foreach (var handler in source.onEndReached.GetInvocationList())
            if (!IsPlayerHandler(handler.Target))
                EndReached += handler as Action;

        foreach (var handler in source.onEncounteredError.GetInvocationList())
            if (!IsPlayerHandler(handler.Target))
                EncounteredError += handler as Action;

        foreach (var handler in source.onTimeChanged.GetInvocationList())
            if (!IsPlayerHandler(handler.Target))
                TimeChanged += handler as Action<long>;

        foreach (var handler in source.onPositionChanged.GetInvocationList())
            if (!IsPlayerHandler(handler.Target))
                PositionChanged += handler as Action<float>;

        foreach (var handler in source.onSnapshotTaken.GetInvocationList())
            if (!IsPlayerHandler(handler.Target))
                SnapshotTaken += handler as Action<string>;
    }

    private event Action<float> onBuffering;

    /// <summary>
    /// Discards every queued entry, stops the running loop if there is one and starts a fresh
    /// DispatchRoutine.
    /// </summary>
    public void RestartDispatch()
    {
        events.Clear();
        // StopCoroutine with an IEnumerator stops only that same instance, which is why
        // dispatchRoutine is stored.
        if (dispatchRoutine != null)
            coroutineHost.StopCoroutine(dispatchRoutine);
        dispatchRoutine = DispatchRoutine();
        coroutineHost.StartCoroutine(dispatchRoutine);
    }

    public void RemoveStoppedSafe(Action handler)
    {
        if (onStopped != null)
            onStopped -= handler;
    }

    /// <summary>
    /// Static method handlers have a null Target, and null matches neither type, so they count as
    /// external and get removed or copied.
    /// </summary>
    private bool IsPlayerHandler(object target)
    {
        return target is VideoTexturePlayer || target is VideoPlayerController;
    }

    private event Action onOpening;
    private event Action onStopped;

    /// <summary>
    /// Dequeue throws InvalidOperationException on an empty queue; both callers check Count before
    /// calling.
    /// </summary>
    private void DispatchNext()
    {
        var pending = events.Dequeue();

        // When the dequeued type matches the armed trigger, the deferral is spent and the stored
        // replacement is raised in its place, so the dequeued entry's payload is dropped.
        if (deferredTrigger == pending.EventType)
        {
            deferredTrigger = PlayerState.Empty;
            pending = deferredEvent;
        }

        // Types with no case here, such as Empty, are dequeued and dropped without raising
        // anything.
        switch (pending.EventType)
        {
            case PlayerState.Opening:
                if (onOpening != null)
                    onOpening();
                break;
            case PlayerState.Buffering:
                if (onBuffering != null)
                    onBuffering(pending.FloatValue);
                break;
            case PlayerState.ImageReady:
                // A null payload passes through the cast as a null texture; a payload of any other
                // type throws InvalidCastException.
                if (onImageReady != null)
                    onImageReady((Texture2D)pending.Payload);
                break;
            case PlayerState.Prepared:
                if (onPrepared != null)
                {
                    // Unboxing requires a boxed Vector2, and the casts truncate, so (1920.7,
                    // 1080.2) reaches handlers as 1920 and 1080.
                    Vector2 size = (Vector2)pending.Payload;
                    onPrepared((int)size.x, (int)size.y);
                }
                break;
            case PlayerState.Playing:
                if (onPlaying != null)
                    onPlaying();
                break;
            case PlayerState.Paused:
                if (onPaused != null)
                    onPaused();
                break;
            case PlayerState.Stopped:
                if (onStopped != null)
                    onStopped();
                break;
            case PlayerState.EndReached:
                if (onEndReached != null)
                    onEndReached();
                break;
            case PlayerState.EncounteredError:
                if (onEncounteredError != null)
                    onEncounteredError();
                break;
            case PlayerState.TimeChanged:
                // Raised only while player.IsEnded is true; otherwise the entry is consumed and
                // lost.
                if (onTimeChanged != null && player.IsEnded)
                    onTimeChanged(pending.TimeValue);
                break;
            case PlayerState.PositionChanged:
                if (onPositionChanged != null && player.IsEnded)
                    onPositionChanged(pending.FloatValue);
                break;
            case PlayerState.SnapshotTaken:
                if (onSnapshotTaken != null)
                    onSnapshotTaken(pending.TextValue);
                break;
        }
    }

    public void RemoveStopped(Action handler)
    {
        if (onStopped != null)
            onStopped -= handler;
    }

    private event Action onPlaying;

    /// <summary>
    /// AddBuffering, AddBufferingHandler and AddBufferingListener all add to the same list, so a
    /// handler added through two of them runs twice per Buffering entry.
    /// </summary>
    public void AddBuffering(Action<float> handler)
    {
        onBuffering += handler;
    }

    public event Action<float> PositionChanged
    {
        add
        {
            onPositionChanged += value;
        }
        remove
        {
            if (onPositionChanged != null)
                onPositionChanged -= value;
        }
    }

    private event Action<string> onSnapshotTaken;

    public void AddBufferingHandler(Action<float> handler)
    {
        onBuffering += handler;
    }

    public void RemoveTimeChangedSafe(Action<long> handler)
    {
        if (onTimeChanged != null)
            onTimeChanged -= handler;
    }

    /// <summary>
    /// Removes every handler not owned by a player type from all twelve events and leaves the
    /// player's own handlers in place.
    /// </summary>
    public void ClearExternalHandlers()
    {
        if (onOpening != null)
            foreach (var handler in onOpening.GetInvocationList())
                if (!IsPlayerHandler(handler.Target))
                    onOpening -= handler as Action;
        if (onBuffering != null)
            foreach (var handler in onBuffering.GetInvocationList())
                if (!IsPlayerHandler(handler.Target))
                    onBuffering -= handler as Action<float>;
        if (onImageReady != null)
            foreach (var handler in onImageReady.GetInvocationList())
                if (!IsPlayerHandler(handler.Target))
                    onImageReady -= handler as Action<Texture2D>;
        if (onPrepared != null)
            foreach (var handler in onPrepared.GetInvocationList())
                if (!IsPlayerHandler(handler.Target))
                    onPrepared -= handler as Action<int, int>;
        if (onPlaying != null)
            foreach (var handler in onPlaying.GetInvocationList())
                if (!IsPlayerHandler(handler.Target))
                    onPlaying -= handler as Action;
        if (onPaused != null)
            foreach (var handler in onPaused.GetInvocationList())
                if (!IsPlayerHandler(handler.Target))
                    onPaused -= handler as Action;
        if (onStopped != null)
            foreach (var handler in onStopped.GetInvocationList())
                if (!IsPlayerHandler(handler.Target))
                    onStopped -= handler as Action;
        if (onEndReached != null)
            foreach (var handler in onEndReached.GetInvocationList())
                if (!IsPlayerHandler(handler.Target))
                    onEndReached -= handler as Action;
        if (onEncounteredError != null)
            foreach (var handler in onEncounteredError.GetInvocationList())
                if (!IsPlayerHandler(handler.Target))
                    onEncounteredError -= handler as Action;
        if (onTimeChanged != null)
            foreach (var handler in onTimeChanged.GetInvocationList())
                if (!IsPlayerHandler(handler.Target))
                    onTimeChanged -= handler as Action<long>;
        if (onPositionChanged != null)
            foreach (var handler in onPositionChanged.GetInvocationList())
                if (!IsPlayerHandler(handler.Target))
                    onPositionChanged -= handler as Action<float>;
        if (onSnapshotTaken != null)
            foreach (var handler in onSnapshotTaken.GetInvocationList())
                if (!IsPlayerHandler(handler.Target))
                    onSnapshotTaken -= handler as Action<string>;
    }

    public event Action<string> SnapshotTaken
    {
        add
        {
            onSnapshotTaken += value;
        }
        remove
        {
            if (onSnapshotTaken != null)
                onSnapshotTaken -= value;
        }
    }

    /// <summary>
    /// Arms a one-shot swap so that the next dequeued entry of type trigger is raised as
    /// replacementType carrying payload instead.
    /// </summary>
    internal void DeferEvent(PlayerState trigger, PlayerState replacementType, object payload)
    {
        deferredTrigger = trigger;
        deferredEvent = new PendingEvent(replacementType, payload);
    }

    public void RemoveOpening(Action handler)
    {
        if (onOpening != null)
            onOpening -= handler;
    }

    public event Action EncounteredError
    {
        add
        {
            onEncounteredError += value;
        }
        remove
        {
            if (onEncounteredError != null)
                onEncounteredError -= value;
        }
    }

    public event Action Paused
    {
        add
        {
            onPaused += value;
        }
        remove
        {
            if (onPaused != null)
                onPaused -= value;
        }
    }

    public void AddStopped(Action handler)
    {
        onStopped += handler;
    }

    private event Action<float> onPositionChanged;

    public event Action<float> Buffering
    {
        add
        {
            onBuffering += value;
        }
        remove
        {
            if (onBuffering != null)
                onBuffering -= value;
        }
    }

    public void RemoveStoppedChecked(Action handler)
    {
        if (onStopped != null)
            onStopped -= handler;
    }

    public void RemoveOpeningSafe(Action handler)
    {
        if (onOpening != null)
            onOpening -= handler;
    }

    private event Action onEncounteredError;

    /// <summary>
    /// Identical to RestartDispatch: clears the queue, stops the old loop and starts a new one.
    /// </summary>
    public void RestartDispatchCoroutine()
    {
        events.Clear();
        if (dispatchRoutine != null)
            coroutineHost.StopCoroutine(dispatchRoutine);
        dispatchRoutine = DispatchRoutine();
        coroutineHost.StartCoroutine(dispatchRoutine);
    }

    public void RemoveEndReached(Action handler)
    {
        if (onEndReached != null)
            onEndReached -= handler;
    }

    public event Action Opening
    {
        add
        {
            onOpening += value;
        }
        remove
        {
            if (onOpening != null)
                onOpening -= value;
        }
    }

    public void AddBufferingListener(Action<float> handler)
    {
        onBuffering += handler;
    }

    private event Action onPaused;

    public event Action EndReached
    {
        add
        {
            onEndReached += value;
        }
        remove
        {
            if (onEndReached != null)
                onEndReached -= value;
        }
    }

    /// <summary>
    /// Builds a fresh entry from the player's Info as the type and NativeHandle as the payload, so
    /// each read polls the player again.
    /// </summary>
    private PendingEvent CurrentPlayerEvent
    {
        get
        {
            return new PendingEvent(player.Info, player.NativeHandle);
        }
    }

    private event Action onEndReached;

    public event Action<int, int> Prepared
    {
        add
        {
            onPrepared += value;
        }
        remove
        {
            if (onPrepared != null)
                onPrepared -= value;
        }
    }

    /// <summary>
    /// Stops the per-frame loop and dispatches synchronously until the queue is empty. It does not
    /// restart the loop, so a later RestartDispatch is needed for per-frame dispatch to resume.
    /// </summary>
    public void DrainEvents()
    {
        if (dispatchRoutine != null)
            coroutineHost.StopCoroutine(dispatchRoutine);
        // With the host inactive or disabled, queued entries are thrown away and nothing is
        // raised.
        if (!coroutineHost.isActiveAndEnabled)
        {
            events.Clear();
            return;
        }
        // Each pass dispatches at most one entry and then polls the player once, so a player that
        // keeps reporting non-Empty states keeps this loop going.
        do
        {
            if (events.Count > 0)
                DispatchNext();
            var pending = CurrentPlayerEvent;
            if (pending != null && pending.EventType != PlayerState.Empty)
                events.Enqueue(pending);
        }
        while (events.Count > 0);
    }

    public void RemovePlayingSafe(Action handler)
    {
        if (onPlaying != null)
            onPlaying -= handler;
    }

    public event Action Stopped
    {
        add
        {
            onStopped += value;
        }
        remove
        {
            if (onStopped != null)
                onStopped -= value;
        }
    }

    public event Action<Texture2D> ImageReady
    {
        add
        {
            onImageReady += value;
        }
        remove
        {
            if (onImageReady != null)
                onImageReady -= value;
        }
    }

    /// <summary>
    /// The payload must match what DispatchNext reads for eventType: a float for Buffering or
    /// PositionChanged, a long for TimeChanged, a string for SnapshotTaken, a Texture2D for
    /// ImageReady and a Vector2 for Prepared.
    /// </summary>
    internal void EnqueueEvent(PlayerState eventType, object payload)
    {
        var pending = new PendingEvent(eventType, payload);
        events.Enqueue(pending);
    }

    /// <summary>
    /// Only sets up state and an empty queue; dispatch begins with the first RestartDispatch.
    /// </summary>
    internal MediaEventDispatcher(MonoBehaviour host, BasePlayer mediaPlayer)
    {
        coroutineHost = host;
        player = mediaPlayer;
        events = new Queue<PendingEvent>();
    }

    private event Action<Texture2D> onImageReady;

    /// <summary>
    /// One queued event: a player state plus an untyped payload that the typed getters read with
    /// fallbacks.
    /// </summary>
    internal class PendingEvent
    {
        private PlayerState eventType;
        private object payload;

        public long TimeValue
        {
            get
            {
                // Only a boxed long is read; a boxed int such as 5 fails the is long test and
                // yields 0.
                return payload != null && payload is long ? (long)payload : 0L;
            }
        }

        public PendingEvent(PlayerState type, object data)
        {
            eventType = type;
            payload = data;
        }

        public PlayerState EventType
        {
            get
            {
                return eventType;
            }
        }

        public string TextValue
        {
            get
            {
                // Any non-string payload, null included, yields string.Empty rather than null.
                return payload != null && payload is string ? (string)payload : string.Empty;
            }
        }

        public float FloatValue
        {
            get
            {
                // Requires a boxed float exactly; a boxed double 0.5 yields 0f.
                return payload != null && payload is float ? (float)payload : 0f;
            }
        }

        public object Payload
        {
            get
            {
                return payload;
            }

            // Lets the payload be replaced after construction; the type stays fixed.
            set
            {
                payload = value;
            }
        }
    }

    /// <summary>
    /// Runs until stopped. Each pass polls the player and enqueues any non-Empty state, then
    /// dispatches one entry if the queue has any.
    /// </summary>
    private IEnumerator DispatchRoutine()
    {
        while (true)
        {
            var pending = CurrentPlayerEvent;
            if (pending != null && pending.EventType != PlayerState.Empty)
                events.Enqueue(pending);
            // The routine yields to the next frame only when the queue is empty after polling, so
            // a full queue is dispatched within one frame.
            if (events.Count > 0)
                DispatchNext();
            else
                yield return null;
        }
    }
}
