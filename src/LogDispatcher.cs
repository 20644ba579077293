/*
 * Collects log entries in a FIFO queue and passes each one to the EntryLogged subscribers, but
 * only entries whose level exactly equals the current filter. Entries come in two ways: through
 * the Queue* methods, or from a coroutine that one of the restart methods starts on the owner
 * MonoBehaviour, which polls the player's MediaTitle and OutputDeviceCount. The coroutine
 * dispatches one entry per loop pass and yields a frame only when the queue is empty. The Drain
 * and Flush methods stop that coroutine and dispatch synchronously, either the whole queue or
 * everything but the newest entry. The queue, the filter and the handler list are shared by all
 * these paths, and the routine field tracks one coroutine at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LogDispatcher {
    /// <summary>
    /// Backing delegate for EntryLogged; the dispatch and clear methods read and change it
    /// directly, not through the accessors.
    /// </summary>
    event Action<LogEntry> entryLogged;
    public event Action<LogEntry> EntryLogged {
        add {
            entryLogged += value;
        }
        // The null check only skips the subtraction when no handler is registered; removing a
        // handler that was never added leaves the list unchanged either way.
        remove {
            if (entryLogged != null) {
                entryLogged -= value;
            }
        }
    }
    /// <summary>
    /// Its setters are private and only the constructor assigns them, so an entry's level and
    /// message are fixed once it is built; every Read* method returns one of these two fields.
    /// </summary>
    public class LogEntry {
        string messageText;
        AudioMode entryLevel;
        /// <summary>
        /// The message is stored as given, with no null or empty check, so entries built through
        /// the Queue* methods may carry a null message.
        /// </summary>
        public LogEntry(AudioMode level, string message) {
            Message = message;
            Level = level;
        }
        public string Message {
            get {
                return messageText;
            }
            private set {
                messageText = value;
            }
        }
        public AudioMode Level {
            get {
                return entryLevel;
            }
            private set {
                entryLevel = value;
            }
        }
        /// <summary>
        /// Each string Read* method returns the same messageText field that the Message property
        /// returns.
        /// </summary>
        public string ReadMessage() {
            return messageText;
        }
        public AudioMode ReadLevel() {
            return entryLevel;
        }
        public AudioMode ReadLevelCopy() {
            return entryLevel;
        }
        public AudioMode ReadLevelText() {
            return entryLevel;
        }
        public AudioMode ReadLevelValue() {
            return entryLevel;
        }
        public string ReadMessageCopy() {
            return messageText;
        }
        public string ReadMessageText() {
            return messageText;
        }
        public AudioMode ReadLevelBody() {
            return entryLevel;
        }
        public AudioMode ReadLevelContent() {
            return entryLevel;
        }
        public string ReadMessageBody() {
            return messageText;
        }
        public string ReadMessageContent() {
            return messageText;
        }
        public AudioMode ReadLevelLine() {
            return entryLevel;
        }
        public AudioMode ReadLevelRecord() {
            return entryLevel;
        }
        public string ReadMessageString() {
            return messageText;
        }
        public AudioMode ReadLevelPayload() {
            return entryLevel;
        }
        public string ReadMessageSnapshot() {
            return messageText;
        }
        public AudioMode ReadLevelDetails() {
            return entryLevel;
        }
        public AudioMode ReadLevelHolder() {
            return entryLevel;
        }
        public AudioMode ReadLevelSnapshot() {
            return entryLevel;
        }
        public AudioMode ReadLevelStamp() {
            return entryLevel;
        }
        public AudioMode ReadLevelTag() {
            return entryLevel;
        }
        public AudioMode ReadLevelCode() {
            return entryLevel;
        }
        public AudioMode ReadLevelKind() {
            return entryLevel;
        }
        /// <summary>
        /// The Severity-named readers return the same entryLevel field as Level; severity is not a
        /// separate value.
        /// </summary>
        public AudioMode ReadSeverity() {
            return entryLevel;
        }
        public AudioMode ReadSeverityCopy() {
            return entryLevel;
        }
        public AudioMode ReadSeverityText() {
            return entryLevel;
        }
        public AudioMode ReadSeverityValue() {
            return entryLevel;
        }
        public string ReadMessageValue() {
            return messageText;
        }
        public string ReadMessageLine() {
            return messageText;
        }
        public string ReadMessageRecord() {
            return messageText;
        }
        public AudioMode ReadSeverityBody() {
            return entryLevel;
        }
        public string ReadMessagePayload() {
            return messageText;
        }
        public AudioMode ReadSeverityLine() {
            return entryLevel;
        }
        public string ReadMessageDetails() {
            return messageText;
        }
        public string ReadMessageHolder() {
            return messageText;
        }
    }
    /// <summary>
    /// LastMessage and the LastMessage* methods return this field, which starts as an empty string.
    /// </summary>
    string lastMessage = string.Empty;
    /// <summary>
    /// Host for the coroutine; StartCoroutine and StopCoroutine are always called on this object.
    /// </summary>
    UnityEngine.MonoBehaviour owner;
    /// <summary>
    /// Source that NextEntry polls on every coroutine pass.
    /// </summary>
    VideoTexturePlayer player;
    Queue<LogEntry> entries;
    /// <summary>
    /// The coroutine most recently started; kept so the drain, flush and restart methods can stop
    /// it before starting or dispatching anything else.
    /// </summary>
    IEnumerator routine;
    /// <summary>
    /// Until a setter runs, this holds default(AudioMode), the enum's zero value, so only entries
    /// at that level are dispatched.
    /// </summary>
    AudioMode levelFilter;
    public string LastMessageText() {
        return lastMessage;
    }
    public string LastMessageSnapshot() {
        return lastMessage;
    }
    public string LastMessageValue() {
        return lastMessage;
    }
    public string LastMessageCopy() {
        return lastMessage;
    }
    /// <summary>
    /// Only creates an empty queue; no coroutine runs until ResetAndRestartDrain,
    /// RestartFlushRoutine, ResetAndRestartFlush or ResetAndRestartEntry is called.
    /// </summary>
    internal LogDispatcher(UnityEngine.MonoBehaviour owner, VideoTexturePlayer player) {
        this.owner = owner;
        this.player = player;
        entries = new Queue<LogEntry>();
    }
    public string LastMessage {
        get {
            return lastMessage;
        }
    }
    /// <summary>
    /// All the Queue* methods enqueue the same way. No filtering happens here, so an entry whose
    /// level does not match is still queued and is dropped later when it is dequeued.
    /// </summary>
    internal void QueueEntryText(AudioMode level, string message) {
        entries.Enqueue(new LogEntry(level, message));
    }
    internal void QueueLevelMessage(AudioMode level, string message) {
        entries.Enqueue(new LogEntry(level, message));
    }
    internal void QueueLevelEntry(AudioMode level, string message) {
        entries.Enqueue(new LogEntry(level, message));
    }
    internal void QueueLogLine(AudioMode level, string message) {
        entries.Enqueue(new LogEntry(level, message));
    }
    internal void QueueEntryData(AudioMode level, string message) {
        entries.Enqueue(new LogEntry(level, message));
    }
    internal void QueueLogRecord(AudioMode level, string message) {
        entries.Enqueue(new LogEntry(level, message));
    }
    internal void QueueTextEntry(AudioMode level, string message) {
        entries.Enqueue(new LogEntry(level, message));
    }
    internal void QueueMessage(AudioMode level, string message) {
        entries.Enqueue(new LogEntry(level, message));
    }
    /// <summary>
    /// Each pass polls NextEntry, enqueues any result, then dispatches one queued entry, and yields
    /// only when the queue is empty. Example: with two entries queued and no title on the player,
    /// pass one dispatches the first, pass two the second, and pass three yields. While NextEntry
    /// keeps returning entries, the loop does not yield within that frame.
    /// </summary>
    IEnumerator DrainRoutine() {
        while (true) {
            LogEntry entry = NextEntry;
            if (entry != null) {
                entries.Enqueue(entry);
            }
            if (entries.Count > 0) {
                DispatchNextEntry();
            }
            else {
                yield return null;
            }
        }
    }
    /// <summary>
    /// Same body as DrainRoutine; only the method that starts it differs.
    /// </summary>
    IEnumerator FlushRoutine() {
        while (true) {
            LogEntry entry = NextEntry;
            if (entry != null) {
                entries.Enqueue(entry);
            }
            if (entries.Count > 0) {
                DispatchNextEntry();
            }
            else {
                yield return null;
            }
        }
    }
    /// <summary>
    /// Same body as DrainRoutine and FlushRoutine.
    /// </summary>
    IEnumerator EntryRoutine() {
        while (true) {
            LogEntry entry = NextEntry;
            if (entry != null) {
                entries.Enqueue(entry);
            }
            if (entries.Count > 0) {
                DispatchNextEntry();
            }
            else {
                yield return null;
            }
        }
    }
    /// <summary>
    /// Dequeue throws on an empty queue, so callers check Count first. The entry is removed whether
    /// or not it is dispatched. The match is exact, not a threshold: with the filter set to
    /// Warning, an Error entry is discarded.
    /// </summary>
    void DispatchQueuedEntry() {
        LogEntry entry = entries.Dequeue();
        if ((entry != null) && (entry.ReadLevelText() == levelFilter) && (entryLogged != null)) {
            entryLogged(entry);
        }
    }
    /// <summary>
    /// Same test as DispatchQueuedEntry; ReadSeverityBody returns the same level field.
    /// </summary>
    void DispatchPendingEntry() {
        LogEntry entry = entries.Dequeue();
        if ((entry != null) && (entry.ReadSeverityBody() == levelFilter) && (entryLogged != null)) {
            entryLogged(entry);
        }
    }
    /// <summary>
    /// Used by the coroutines and DrainAllPendingEntries; same rule as the other two dispatch
    /// helpers.
    /// </summary>
    void DispatchNextEntry() {
        LogEntry entry = entries.Dequeue();
        if ((entry != null) && (entry.Level == levelFilter) && (entryLogged != null)) {
            entryLogged(entry);
        }
    }
    /// <summary>
    /// Builds a new entry on every read, so two reads while the title is unchanged give two
    /// entries. A null or empty title gives null. For the level, a code of 3 gives Error, 4 gives
    /// Warning, and anything else, such as 0 or 5, stays Debug.
    /// </summary>
    LogEntry NextEntry {
        get {
            string message = player.MediaTitle;
            if (!String.IsNullOrEmpty(message)) {
                int code = player.OutputDeviceCount;
                AudioMode level = AudioMode.Debug;
                switch (code) {
                case 3:
                    level = AudioMode.Error;
                    break;
                case 4:
                    level = AudioMode.Warning;
                    break;
                }
                return new LogEntry(level, message);
            }
            return null;
        }
    }
    /// <summary>
    /// Every filter setter writes this one field. A change takes effect at the next dispatch and
    /// also applies to entries that were queued before it.
    /// </summary>
    public AudioMode Filter {
        get {
            return levelFilter;
        }
        set {
            levelFilter = value;
        }
    }
    /// <summary>
    /// All the *LevelFilter getters return the same field as Filter.
    /// </summary>
    public AudioMode GetLevelFilter() {
        return levelFilter;
    }
    public AudioMode ReadLevelFilter() {
        return levelFilter;
    }
    public AudioMode FetchLevelFilter() {
        return levelFilter;
    }
    public AudioMode PeekLevelFilter() {
        return levelFilter;
    }
    public AudioMode QueryLevelFilter() {
        return levelFilter;
    }
    public AudioMode SampleLevelFilter() {
        return levelFilter;
    }
    public AudioMode ObserveLevelFilter() {
        return levelFilter;
    }
    public AudioMode CurrentLevelFilter() {
        return levelFilter;
    }
    /// <summary>
    /// Stops the coroutine so it cannot resume and add entries, then dispatches until one entry is
    /// left. Example: with three queued, the first two are dequeued and the newest stays; with zero
    /// or one queued, nothing is dispatched. The coroutine is not restarted.
    /// </summary>
    public void DrainAllButLatestEntries() {
        if (routine != null) {
            owner.StopCoroutine(routine);
        }
        while (entries.Count > 1) {
            DispatchQueuedEntry();
        }
    }
    /// <summary>
    /// Takes a snapshot of the invocation list first because each subtraction replaces entryLogged.
    /// A handler that was added twice shows up twice in the snapshot and is removed both times,
    /// leaving the field null.
    /// </summary>
    public void ClearEntryHandlersIndexed() {
        if (entryLogged != null) {
            Action<LogEntry> handler;
            Delegate[] handlers = entryLogged.GetInvocationList();
            for (int index = 0; index < handlers.Length; index++) {
                handler = (Action<LogEntry>) handlers[index];
                entryLogged -= handler;
            }
        }
    }
    /// <summary>
    /// Same removal loop as ClearEntryHandlersIndexed.
    /// </summary>
    public void DetachAllEntryHandlersAtomic() {
        if (entryLogged != null) {
            Action<LogEntry> handler;
            Delegate[] handlers = entryLogged.GetInvocationList();
            for (int index = 0; index < handlers.Length; index++) {
                handler = (Action<LogEntry>) handlers[index];
                entryLogged -= handler;
            }
        }
    }
    public void DetachAllEntryHandlersLocked() {
        if (entryLogged != null) {
            Action<LogEntry> handler;
            Delegate[] handlers = entryLogged.GetInvocationList();
            for (int index = 0; index < handlers.Length; index++) {
                handler = (Action<LogEntry>) handlers[index];
                entryLogged -= handler;
            }
        }
    }
    public void ClearEntryHandlersByIndex() {
        if (entryLogged != null) {
            Action<LogEntry> handler;
            Delegate[] handlers = entryLogged.GetInvocationList();
            for (int index = 0; index < handlers.Length; index++) {
                handler = (Action<LogEntry>) handlers[index];
                entryLogged -= handler;
            }
        }
    }
    public void ClearEntryHandlers() {
        if (entryLogged != null) {
            Action<LogEntry> handler;
            Delegate[] handlers = entryLogged.GetInvocationList();
            for (int index = 0; index < handlers.Length; index++) {
                handler = (Action<LogEntry>) handlers[index];
                entryLogged -= handler;
            }
        }
    }
    /// <summary>
    /// Empties the whole queue, including the newest entry; polling stays stopped until a restart
    /// method is called.
    /// </summary>
    public void FlushAllEntries() {
        if (routine != null) {
            owner.StopCoroutine(routine);
        }
        while (entries.Count > 0) {
            DispatchQueuedEntry();
        }
    }
    public void ClearEntryHandlersSafely() {
        if (entryLogged != null) {
            Action<LogEntry> handler;
            Delegate[] handlers = entryLogged.GetInvocationList();
            for (int index = 0; index < handlers.Length; index++) {
                handler = (Action<LogEntry>) handlers[index];
                entryLogged -= handler;
            }
        }
    }
    /// <summary>
    /// Same as DrainAllButLatestEntries but dispatches through DispatchPendingEntry, which applies
    /// the same filter test.
    /// </summary>
    public void DrainAllButLatest() {
        if (routine != null) {
            owner.StopCoroutine(routine);
        }
        while (entries.Count > 1) {
            DispatchPendingEntry();
        }
    }
    public void DetachAllEntryHandlers() {
        if (entryLogged != null) {
            Action<LogEntry> handler;
            Delegate[] handlers = entryLogged.GetInvocationList();
            for (int index = 0; index < handlers.Length; index++) {
                handler = (Action<LogEntry>) handlers[index];
                entryLogged -= handler;
            }
        }
    }
    /// <summary>
    /// Same assignment as the Filter setter.
    /// </summary>
    public void ChangeLevelFilter(AudioMode value) {
        levelFilter = value;
    }
    /// <summary>
    /// Identical to DrainAllButLatest.
    /// </summary>
    public void FlushAllButLatest() {
        if (routine != null) {
            owner.StopCoroutine(routine);
        }
        while (entries.Count > 1) {
            DispatchPendingEntry();
        }
    }
    public void SetLevelFilter(AudioMode value) {
        levelFilter = value;
    }
    public void ApplyLevelFilter(AudioMode value) {
        levelFilter = value;
    }
    public void ReplaceLevelFilter(AudioMode value) {
        levelFilter = value;
    }
    public void ConfigureLevelFilter(AudioMode value) {
        levelFilter = value;
    }
    /// <summary>
    /// Clears the queue first, so pending entries are discarded without being dispatched. It stops
    /// the previous coroutine so that two loops never poll the player together. Unity runs a new
    /// coroutine up to its first yield inside StartCoroutine, so queued or polled entries can be
    /// dispatched before this returns.
    /// </summary>
    public void ResetAndRestartDrain() {
        entries.Clear();
        if (routine != null) {
            owner.StopCoroutine(routine);
        }
        routine = DrainRoutine();
        owner.StartCoroutine(routine);
    }
    /// <summary>
    /// Same null-guarded removal as the EntryLogged remove accessor.
    /// </summary>
    public void UnsubscribeEntryHandler(System.Action<LogEntry> handler) {
        if (entryLogged != null) {
            entryLogged -= handler;
        }
    }
    public void RemoveEntryHandler(System.Action<LogEntry> handler) {
        if (entryLogged != null) {
            entryLogged -= handler;
        }
    }
    public void AssignLevelFilter(AudioMode value) {
        levelFilter = value;
    }
    public void UpdateLevelFilter(AudioMode value) {
        levelFilter = value;
    }
    /// <summary>
    /// There is no duplicate check: a handler added twice is invoked twice for each dispatched
    /// entry.
    /// </summary>
    public void AddEntryHandler(System.Action<LogEntry> handler) {
        entryLogged += handler;
    }
    public void AppendEntryHandler(System.Action<LogEntry> handler) {
        entryLogged += handler;
    }
    public void RegisterEntryHandlerPublic(System.Action<LogEntry> handler) {
        entryLogged += handler;
    }
    public void AddEntryHandlerChecked(System.Action<LogEntry> handler) {
        entryLogged += handler;
    }
    public void DetachEntryHandlerIfAny(System.Action<LogEntry> handler) {
        if (entryLogged != null) {
            entryLogged -= handler;
        }
    }
    public void DetachEntryHandlerQuietly(System.Action<LogEntry> handler) {
        if (entryLogged != null) {
            entryLogged -= handler;
        }
    }
    public void DetachEntryHandlerChecked(System.Action<LogEntry> handler) {
        if (entryLogged != null) {
            entryLogged -= handler;
        }
    }
    /// <summary>
    /// Identical to ResetAndRestartFlush.
    /// </summary>
    public void RestartFlushRoutine() {
        entries.Clear();
        if (routine != null) {
            owner.StopCoroutine(routine);
        }
        routine = FlushRoutine();
        owner.StartCoroutine(routine);
    }
    public void ResetAndRestartFlush() {
        entries.Clear();
        if (routine != null) {
            owner.StopCoroutine(routine);
        }
        routine = FlushRoutine();
        owner.StartCoroutine(routine);
    }
    /// <summary>
    /// Same reset sequence, starting EntryRoutine, whose loop matches the other two.
    /// </summary>
    public void ResetAndRestartEntry() {
        entries.Clear();
        if (routine != null) {
            owner.StopCoroutine(routine);
        }
        routine = EntryRoutine();
        owner.StartCoroutine(routine);
    }
    public void DetachEntryHandler(System.Action<LogEntry> handler) {
        if (entryLogged != null) {
            entryLogged -= handler;
        }
    }
    /// <summary>
    /// Dispatches the entire queue through DispatchNextEntry, so entries that fail the filter are
    /// dropped and the queue ends empty.
    /// </summary>
    public void DrainAllPendingEntries() {
        if (routine != null) {
            owner.StopCoroutine(routine);
        }
        while (entries.Count > 0) {
            DispatchNextEntry();
        }
    }
    /// <summary>
    /// Same as AddEntryHandler.
    /// </summary>
    public void InstallEntryHandlerPublic(System.Action<LogEntry> handler) {
        entryLogged += handler;
    }
    public void ConnectEntryHandlerPublic(System.Action<LogEntry> handler) {
        entryLogged += handler;
    }
    /// <summary>
    /// Identical to DrainAllButLatestEntries: the newest entry stays queued.
    /// </summary>
    public void FlushAllButLatestEntries() {
        if (routine != null) {
            owner.StopCoroutine(routine);
        }
        while (entries.Count > 1) {
            DispatchQueuedEntry();
        }
    }
}
