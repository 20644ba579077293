using System;
using System.Collections;
using System.Collections.Generic;

internal partial class ItemLookup : MediaSourceBase
{
    /// <summary>
    /// Picks the known stream entry whose format code is TargetId.
    /// </summary>
    private sealed class IdPredicates
    {
        internal int TargetId;

        internal bool MatchesStoredId(VideoStream stream)
        {
            return stream.FormatCode == TargetId;
        }
    }

    /// <summary>
    /// The stream-update coroutine: hands Owner to Completed in its first step. A scrambled
    /// signature (RequiresDecryption) stays as it is; no player-script decipher is in this code.
    /// </summary>
    private sealed class ActionEnumerator : IEnumerator, IDisposable, IEnumerator<object>
    {
        internal VideoStream Owner;
        internal Action<VideoStream> Completed;
        internal int State;

        object IEnumerator.Current
        {
            get { return null; }
        }

        object IEnumerator<object>.Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            int state = State;
            State = -1;
            if (state == 0 && Completed != null)
            {
                Completed(Owner);
            }
            return false;
        }

        public void Dispose()
        {
            State = -1;
        }

        public void Reset()
        {
            throw new NotSupportedException();
        }
    }
}
