/*
 * Selects media options and runs loader coroutines for a string key. An ItemSelector keeps an
 * ordered list of LoaderBase objects, starting with PanelLoader.CreateDefault(). Its key-check
 * methods all walk that list and ask IsValidUrl; they differ only in the starting result and in
 * what a match sets. The static Pick methods never touch the loaders. They cast a list of Option
 * to MediaDownloader, keep the entries a CandidateFilter accepts by Resolution and AudioBitrate,
 * and return the highest by Resolution and then AudioBitrate, with an indexed option as fallback.
 * Each RequestItemsRoutine method returns a RoutineIterator, which yields the GetVideos result of
 * every loader that accepts the key, in list order.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Collections;
using System.Linq;

public partial class ItemSelector
{
    private MonoBehaviour coroutineHost;
    /// <summary>
    /// The order of this list is the order in which the key checks call IsValidUrl and in which
    /// RoutineIterator yields loader coroutines. RoutineIterator reads this list at its first
    /// MoveNext.
    /// </summary>
    private List<LoaderBase> loaders;
    /// <summary>
    /// The loader list always starts with the single shared PanelLoader.CreateDefault() instance, so
    /// every key check consults it.
    /// </summary>
    public ItemSelector(MonoBehaviour host)
    {
        coroutineHost = host;
        // Each instance builds its own list, so a loader added to one selector is not seen by
        // another selector.
        loaders = new List<LoaderBase>();
        loaders.Add(PanelLoader.CreateDefault());
    }

    private IEnumerator activeRoutine;

    /// <summary>
    /// The result starts false and a match also sets it to false, so this returns false for every
    /// key. IsValidUrl is still called on each loader until one accepts the key.
    /// </summary>
    public bool AllowsKeyUnlessRuled(string key)
    {
        var result = false;
        foreach (var loader in loaders)
        {
            if (loader.IsValidUrl(key))
            {
                result = false;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// Returns true as soon as any loader's IsValidUrl accepts the key. With no loaders it returns
    /// false.
    /// </summary>
    public bool HasMatchingRule(string key)
    {
        var result = false;
        foreach (var loader in loaders)
        {
            if (loader.IsValidUrl(key))
            {
                result = true;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// The loop and the result are the same as in AllowsKeyUnlessRuled: it returns false for every
    /// key, after calling IsValidUrl up to and including the first loader that accepts it.
    /// </summary>
    public bool BlocksKeyOnRule(string key)
    {
        var result = false;
        foreach (var loader in loaders)
        {
            if (loader.IsValidUrl(key))
            {
                result = false;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// This returns false whatever the loaders answer, because both the starting value and the
    /// value set on a match are false. Only the number of IsValidUrl calls depends on the key.
    /// </summary>
    public bool KeyBlockedByRule(string key)
    {
        var result = false;
        foreach (var loader in loaders)
        {
            if (loader.IsValidUrl(key))
            {
                result = false;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// It returns true at the first loader whose IsValidUrl accepts the key and false after a full
    /// pass with no match. An empty loader list gives false. This matches HasMatchingRule.
    /// </summary>
    public bool ContainsRuleMatch(string key)
    {
        var result = false;
        foreach (var loader in loaders)
        {
            if (loader.IsValidUrl(key))
            {
                result = true;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// The logic is the same as in ContainsRuleMatch. The loop breaks at the first accepting
    /// loader, so any loaders after it are not asked.
    /// </summary>
    public bool MatchesAnyRule(string key)
    {
        var result = false;
        foreach (var loader in loaders)
        {
            if (loader.IsValidUrl(key))
            {
                result = true;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// Returns true when no loader's IsValidUrl accepts the key, including when the list is empty.
    /// It stops at the first match and returns false.
    /// </summary>
    public bool AllowsKeyIfNoRule(string key)
    {
        var result = true;
        foreach (var loader in loaders)
        {
            if (loader.IsValidUrl(key))
            {
                result = false;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// This returns false for every key: no path through the loop changes the initial false. The
    /// loop only decides how many loaders are asked.
    /// </summary>
    public bool KeyRejectedByRule(string key)
    {
        var result = false;
        foreach (var loader in loaders)
        {
            if (loader.IsValidUrl(key))
            {
                result = false;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// It returns true as soon as a loader accepts the key. With the constructor's default loader
    /// in the list, the result depends at least on PanelLoader's IsValidUrl.
    /// </summary>
    public bool ContainsMatchingRule(string key)
    {
        var result = false;
        foreach (var loader in loaders)
        {
            if (loader.IsValidUrl(key))
            {
                result = true;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// Both paths leave the result true, so it returns true for any key. IsValidUrl is still
    /// called on loaders until the first match.
    /// </summary>
    public bool AlwaysPermitsKey(string key)
    {
        var result = true;
        foreach (var loader in loaders)
        {
            if (loader.IsValidUrl(key))
            {
                result = true;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// Both the start value and the match value are true, so the result is true for every key. This
    /// is the same as AlwaysPermitsKey.
    /// </summary>
    public bool PermitsKeyRegardless(string key)
    {
        var result = true;
        foreach (var loader in loaders)
        {
            if (loader.IsValidUrl(key))
            {
                result = true;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// This is the inverse of HasMatchingRule: true when no loader accepts the key, false at the
    /// first one that does. An empty list returns true.
    /// </summary>
    public bool AllowsKeyWithoutRule(string key)
    {
        var result = true;
        foreach (var loader in loaders)
        {
            if (loader.IsValidUrl(key))
            {
                result = false;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// The result is true on the first loader that accepts the key, otherwise false. For example,
    /// loaders that answer false, true, false stop after the second call and return true.
    /// </summary>
    public bool HasRuleForKey(string key)
    {
        var result = false;
        foreach (var loader in loaders)
        {
            if (loader.IsValidUrl(key))
            {
                result = true;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// The loop and result are the same as in HasRuleForKey, so the two can be swapped for any key.
    /// </summary>
    public bool IsMatchedByAnyRule(string key)
    {
        var result = false;
        foreach (var loader in loaders)
        {
            if (loader.IsValidUrl(key))
            {
                result = true;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// It returns true unless a loader accepts the key. The logic is the same as in
    /// AllowsKeyIfNoRule and AllowsKeyWithoutRule.
    /// </summary>
    public bool PermitsKeyWithoutRule(string key)
    {
        var result = true;
        foreach (var loader in loaders)
        {
            if (loader.IsValidUrl(key))
            {
                result = false;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// It returns true for every key, because a match leaves the result at true. IsValidUrl is
    /// called until the first acceptance.
    /// </summary>
    public bool PermitsKeyWhenRuled(string key)
    {
        var result = true;
        foreach (var loader in loaders)
        {
            if (loader.IsValidUrl(key))
            {
                result = true;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Holds the two limits that the AcceptsCandidate predicates read. Every Pick method creates a
    /// new instance per call, so the limits never carry over between calls. Each predicate picks a
    /// branch by comparing Threshold with 0 or 1. The first branch tests Resolution against Bound
    /// only. The second branch also tests AudioBitrate against 0 or 1 and against Threshold.
    /// </summary>
    private class CandidateFilter
    {
        /// <summary>
        /// The Pick methods pass -1 by default, which puts every predicate in its first branch. It
        /// is compared with AudioBitrate only in the second branch.
        /// </summary>
        public int Threshold;
        /// <summary>
        /// The Resolution limit. Some predicates accept values above it and others accept values at
        /// or below it, sometimes flipping between branches.
        /// </summary>
        public int Bound;

        /// <summary>
        /// Threshold below 0 compares only Resolution with Bound. Otherwise any one of three
        /// conditions is enough to accept.
        /// </summary>
        public bool AcceptsCandidate03(MediaDownloader candidate)
        {
            return Threshold < 0 ? candidate.Resolution > Bound :
                candidate.Resolution > Bound ||
                candidate.AudioBitrate < 1 || candidate.AudioBitrate <=
                Threshold;
        }

        /// <summary>
        /// Threshold below 1, which includes 0 and the default -1, uses only Resolution.
        /// Otherwise all three conditions must hold. Example: with Threshold 2 and Bound 10,
        /// Resolution must be at most 10 and AudioBitrate must be at least 3.
        /// </summary>
        public bool AcceptsCandidate06(MediaDownloader candidate)
        {
            return Threshold < 1 ? candidate.Resolution > Bound :
                candidate.Resolution <= Bound &&
                candidate.AudioBitrate >= 1 && candidate.AudioBitrate >
                Threshold;
        }

        /// <summary>
        /// Threshold below 1 accepts Resolution above Bound. Otherwise any one of Resolution above
        /// Bound, AudioBitrate below 1, or AudioBitrate above Threshold is enough. Example with
        /// Threshold 3 and Bound 10: (8, 5) passes since 5 &gt; 3, (8, 2) fails, and (8, 0) passes
        /// through the below-1 test.
        /// </summary>
        public bool AcceptsCandidate07(MediaDownloader candidate)
        {
            return Threshold < 1 ? candidate.Resolution > Bound :
                candidate.Resolution > Bound ||
                candidate.AudioBitrate < 1 || candidate.AudioBitrate >
                Threshold;
        }

        /// <summary>
        /// Threshold below 1 accepts Resolution at most Bound. Otherwise Resolution must be at most
        /// Bound and AudioBitrate above Threshold; because Threshold is at least 1 here, that
        /// already meets the non-negative test. Example with Threshold 3 and Bound 10: (10, 4)
        /// passes and (10, 3) fails.
        /// </summary>
        public bool AcceptsCandidate11(MediaDownloader candidate)
        {
            return Threshold < 1 ? candidate.Resolution <= Bound :
                candidate.Resolution <= Bound &&
                candidate.AudioBitrate >= 0 && candidate.AudioBitrate >
                Threshold;
        }

        /// <summary>
        /// The Resolution test flips between branches. Threshold below 1 accepts Resolution at most
        /// Bound. A Threshold of 1 or more accepts Resolution above Bound, negative AudioBitrate,
        /// or AudioBitrate above Threshold. Example with Threshold 2 and Bound 10: (8, 3) passes,
        /// (8, 2) fails, and (12, 0) passes.
        /// </summary>
        public bool AcceptsCandidate12(MediaDownloader candidate)
        {
            return Threshold < 1 ? candidate.Resolution <= Bound :
                candidate.Resolution > Bound ||
                candidate.AudioBitrate < 0 || candidate.AudioBitrate >
                Threshold;
        }

        /// <summary>
        /// A negative Threshold accepts Resolution at most Bound. From 0 up, AudioBitrate must also
        /// be at least 1 and above Threshold. Example with Threshold 0 and Bound 10: (9, 1) passes
        /// and (9, 0) fails.
        /// </summary>
        public bool AcceptsCandidate17(MediaDownloader candidate)
        {
            return Threshold < 0 ? candidate.Resolution <= Bound :
                candidate.Resolution <= Bound &&
                candidate.AudioBitrate >= 1 && candidate.AudioBitrate >
                Threshold;
        }

        /// <summary>
        /// The expression is identical to AcceptsCandidate07, so both accept exactly the same
        /// candidates for the same Threshold and Bound.
        /// </summary>
        public bool AcceptsCandidate21(MediaDownloader candidate)
        {
            return Threshold < 1 ? candidate.Resolution > Bound :
                candidate.Resolution > Bound ||
                candidate.AudioBitrate < 1 || candidate.AudioBitrate >
                Threshold;
        }

        public bool AcceptsCandidate25(MediaDownloader candidate)
        {
            // Both branches require Resolution at most Bound. A non-negative Threshold also
            // requires AudioBitrate to be in the range from 0 to Threshold.
            return Threshold < 0 ? candidate.Resolution <= Bound :
                candidate.Resolution <= Bound &&
                candidate.AudioBitrate >= 0 && candidate.AudioBitrate <=
                Threshold;
        }

        /// <summary>
        /// A negative Threshold accepts Resolution above Bound. Otherwise Resolution above Bound,
        /// negative AudioBitrate, or AudioBitrate at most Threshold is enough. Example with
        /// Threshold 0 and Bound 5: (3, 0) passes since 0 &lt;= 0, and (3, 1) fails.
        /// </summary>
        public bool AcceptsCandidate26(MediaDownloader candidate)
        {
            return Threshold < 0 ? candidate.Resolution > Bound :
                candidate.Resolution > Bound ||
                candidate.AudioBitrate < 0 || candidate.AudioBitrate <=
                Threshold;
        }

        /// <summary>
        /// Threshold below 1 accepts Resolution at most Bound. A Threshold of 1 or more flips the
        /// test to Resolution above Bound, or AudioBitrate negative or at most Threshold. Example
        /// with Threshold 2 and Bound 10: (8, 2) passes and (8, 3) fails.
        /// </summary>
        public bool AcceptsCandidate29(MediaDownloader candidate)
        {
            return Threshold < 1 ? candidate.Resolution <= Bound :
                candidate.Resolution > Bound ||
                candidate.AudioBitrate < 0 || candidate.AudioBitrate <=
                Threshold;
        }

        /// <summary>
        /// This is the same expression as AcceptsCandidate29, so both predicates accept the same
        /// candidates.
        /// </summary>
        public bool AcceptsCandidate30(MediaDownloader candidate)
        {
            return Threshold < 1 ? candidate.Resolution <= Bound :
                candidate.Resolution > Bound ||
                candidate.AudioBitrate < 0 || candidate.AudioBitrate <=
                Threshold;
        }

        /// <summary>
        /// This is the same expression as AcceptsCandidate26, with the same branch split at a
        /// negative Threshold.
        /// </summary>
        public bool AcceptsCandidate31(MediaDownloader candidate)
        {
            return Threshold < 0 ? candidate.Resolution > Bound :
                candidate.Resolution > Bound ||
                candidate.AudioBitrate < 0 || candidate.AudioBitrate <=
                Threshold;
        }

        public bool AcceptsCandidate32(MediaDownloader candidate)
        {
            // A negative Threshold needs only Resolution at most Bound. Otherwise AudioBitrate
            // must be non-negative and AudioBitrate must be above Threshold.
            return Threshold < 0 ? candidate.Resolution <= Bound :
                candidate.Resolution <= Bound && candidate.AudioBitrate >=
                0 && candidate.AudioBitrate > Threshold;
        }

        /// <summary>
        /// This is identical to AcceptsCandidate06. Threshold below 1 accepts Resolution above
        /// Bound; otherwise Resolution must be at most Bound and AudioBitrate at least 1 and above
        /// Threshold.
        /// </summary>
        public bool AcceptsCandidate33(MediaDownloader candidate)
        {
            return Threshold < 1 ? candidate.Resolution > Bound :
                candidate.Resolution <= Bound &&
                candidate.AudioBitrate >= 1 && candidate.AudioBitrate >
                Threshold;
        }

        /// <summary>
        /// Threshold below 1 accepts Resolution above Bound. Otherwise Resolution must be at most
        /// Bound and AudioBitrate must be from 1 to Threshold. Example with Threshold 4 and Bound
        /// 10: (10, 4) passes, (10, 5) fails, and (10, 0) fails.
        /// </summary>
        public bool AcceptsCandidate37(MediaDownloader candidate)
        {
            return Threshold < 1 ? candidate.Resolution > Bound :
                candidate.Resolution <= Bound &&
                candidate.AudioBitrate >= 1 && candidate.AudioBitrate <=
                Threshold;
        }
    }

    /// <summary>
    /// Threshold defaults to -1, which makes AcceptsCandidate03 take its negative-threshold branch,
    /// a single comparison of Resolution against bound. Example: with bound 5 and the default
    /// threshold, a candidate with Resolution of 6 passes and one with 5 fails.
    /// </summary>
    public static Option PickFirstBelowLimit(List<Option> options, int
        bound, int threshold = -1)
    {
        var filter = new CandidateFilter();
        filter.Threshold = threshold;
        filter.Bound = bound;
        Option result = null;
        // A null or empty list returns null without building the filter result.
        if (options != null && options.Count > 0)
        {
            // This fallback survives only when the cast below throws. A successful cast leaves
            // candidates as large as options, so the filter branch always runs and replaces it.
            result = options[0];
            // Starts empty, so if the cast throws, the Count test below is false and the fallback
            // stays.
            List<MediaDownloader> candidates = new List<MediaDownloader>();
            try
            {
                // Cast checks each element while ToList builds the list. One element that is not a
                // MediaDownloader throws, the catch discards the exception, and candidates keeps
                // the empty list made above.
                candidates = options.Cast<MediaDownloader>().ToList();
            }
            catch (Exception ex) { ex.ToString(); }

            if (candidates.Count > 0)
            {
                // FindAll keeps the original order. OrderBy and ThenBy are stable sorts, and
                // LastOrDefault takes the greatest Resolution, breaking ties on the greatest
                // AudioBitrate. If the filter rejects every candidate, the result is null, not the
                // options[0] fallback.
                candidates = candidates.FindAll(filter.AcceptsCandidate03);
                result = candidates.OrderBy(candidate =>
                    candidate.Resolution).ThenBy(candidate =>
                    candidate.AudioBitrate).LastOrDefault();
            }
        }

        return result;
    }

    /// <summary>
    /// Needs at least two options, uses options[1] as the fallback, and filters with
    /// AcceptsCandidate07. Example with bound 10 and the default threshold: entries with Resolution
    /// 8, 12, 12 and AudioBitrate 5, 3, 7 keep the two 12s, and the one with AudioBitrate 7 is
    /// returned.
    /// </summary>
    public static Option PickSecondBelowLimit(List<Option> options, int
        bound, int threshold = -1)
    {
        var filter = new CandidateFilter();
        filter.Threshold = threshold;
        filter.Bound = bound;
        Option result = null;
        if (options != null && options.Count > 1)
        {
            result = options[1];
            List<MediaDownloader> candidates = new List<MediaDownloader>();
            try
            {
                candidates = options.Cast<MediaDownloader>().ToList();
            }
            catch (Exception ex) { ex.ToString(); }

            // After a successful cast this count equals options.Count, so this test repeats the
            // outer Count > 1.
            if (candidates.Count > 1)
            {
                candidates = candidates.FindAll(filter.AcceptsCandidate07);
                result = candidates.OrderBy(candidate =>
                    candidate.Resolution).ThenBy(candidate =>
                    candidate.AudioBitrate).LastOrDefault();
            }
        }

        return result;
    }

    /// <summary>
    /// Requires two or more options even though the fallback is options[0], so a one-element list
    /// returns null. AcceptsCandidate30 with the default threshold keeps Resolution at most bound.
    /// Example with bound 10: Resolution 8, 10, 12 leaves 8 and 10, and the 10 is returned.
    /// </summary>
    public static Option PickFirstPairBelowLimit(List<Option> options, int
        bound, int threshold = -1)
    {
        var filter = new CandidateFilter();
        filter.Threshold = threshold;
        filter.Bound = bound;
        Option result = null;
        if (options != null && options.Count > 1)
        {
            result = options[0];
            List<MediaDownloader> candidates = new List<MediaDownloader>();
            try
            {
                candidates = options.Cast<MediaDownloader>().ToList();
            }
            catch (Exception ex) { ex.ToString(); }

            if (candidates.Count > 1)
            {
                candidates = candidates.FindAll(filter.AcceptsCandidate30);
                result = candidates.OrderBy(candidate =>
                    candidate.Resolution).ThenBy(candidate =>
                    candidate.AudioBitrate).LastOrDefault();
            }
        }

        return result;
    }

    /// <summary>
    /// Filters with AcceptsCandidate26. The default threshold keeps only Resolution above bound. A
    /// threshold of 0 or more also keeps entries whose AudioBitrate is negative or at most
    /// threshold, whatever their Resolution. A single option is enough to enter the filter.
    /// </summary>
    public static Option PickFirstWithinBand(List<Option> options, int
        bound, int threshold = -1)
    {
        var filter = new CandidateFilter();
        filter.Threshold = threshold;
        filter.Bound = bound;
        Option result = null;
        if (options != null && options.Count > 0)
        {
            result = options[0];
            List<MediaDownloader> candidates = new List<MediaDownloader>();
            try
            {
                candidates = options.Cast<MediaDownloader>().ToList();
            }
            catch (Exception ex) { ex.ToString(); }

            if (candidates.Count > 0)
            {
                candidates = candidates.FindAll(filter.AcceptsCandidate26);
                result = candidates.OrderBy(candidate =>
                    candidate.Resolution).ThenBy(candidate =>
                    candidate.AudioBitrate).LastOrDefault();
            }
        }

        return result;
    }

    /// <summary>
    /// Needs two options and falls back to options[1], but filters with AcceptsCandidate06 whenever
    /// the cast succeeds. With the default threshold, only entries with Resolution above bound can
    /// be returned; if none qualify the result is null.
    /// </summary>
    public static Option PickSecondWithinBand(List<Option> options,
        int bound, int threshold = -1)
    {
        var filter = new CandidateFilter();
        filter.Threshold = threshold;
        filter.Bound = bound;
        Option result = null;
        if (options != null && options.Count > 1)
        {
            result = options[1];
            List<MediaDownloader> candidates = new List<MediaDownloader>();
            try
            {
                candidates = options.Cast<MediaDownloader>().ToList();
            }
            catch (Exception ex) { ex.ToString(); }

            if (candidates.Count > 0)
            {
                candidates = candidates.FindAll(filter.AcceptsCandidate06);
                result = candidates.OrderBy(candidate =>
                    candidate.Resolution).ThenBy(candidate =>
                    candidate.AudioBitrate).LastOrDefault();
            }
        }

        return result;
    }

    /// <summary>
    /// Needs two options and falls back to options[0]. AcceptsCandidate31 behaves like
    /// AcceptsCandidate26, so the default threshold keeps Resolution above bound. Both Count tests
    /// use 1, so lists of exactly one element return null.
    /// </summary>
    public static Option PickFirstOfPair(List<Option> options, int
        bound, int threshold = -1)
    {
        var filter = new CandidateFilter();
        filter.Threshold = threshold;
        filter.Bound = bound;
        Option result = null;
        if (options != null && options.Count > 1)
        {
            result = options[0];
            List<MediaDownloader> candidates = new List<MediaDownloader>();
            try
            {
                candidates = options.Cast<MediaDownloader>().ToList();
            }
            catch (Exception ex) { ex.ToString(); }

            if (candidates.Count > 1)
            {
                candidates = candidates.FindAll(filter.AcceptsCandidate31);
                result = candidates.OrderBy(candidate =>
                    candidate.Resolution).ThenBy(candidate =>
                    candidate.AudioBitrate).LastOrDefault();
            }
        }

        return result;
    }

    /// <summary>
    /// Falls back to options[1] and filters with AcceptsCandidate32. The default threshold keeps
    /// Resolution at most bound. With threshold 0, entries also need AudioBitrate above 0, so (9,
    /// 0) is dropped for bound 10.
    /// </summary>
    public static Option PickSecondOfPair(List<Option> options, int
        bound, int threshold = -1)
    {
        var filter = new CandidateFilter();
        filter.Threshold = threshold;
        filter.Bound = bound;
        Option result = null;
        if (options != null && options.Count > 1)
        {
            result = options[1];
            List<MediaDownloader> candidates = new List<MediaDownloader>();
            try
            {
                candidates = options.Cast<MediaDownloader>().ToList();
            }
            catch (Exception ex) { ex.ToString(); }

            if (candidates.Count > 0)
            {
                candidates = candidates.FindAll(filter.AcceptsCandidate32);
                result = candidates.OrderBy(candidate =>
                    candidate.Resolution).ThenBy(candidate =>
                    candidate.AudioBitrate).LastOrDefault();
            }
        }

        return result;
    }

    /// <summary>
    /// Uses AcceptsCandidate12, whose Resolution test depends on threshold. Below 1 it keeps
    /// Resolution at most bound; from 1 up it keeps Resolution above bound, or AudioBitrate
    /// negative or above threshold. Falls back to options[1] only if the cast fails.
    /// </summary>
    public static Option PickSecondAtCeiling(List<Option> options, int
        bound, int threshold = -1)
    {
        var filter = new CandidateFilter();
        filter.Threshold = threshold;
        filter.Bound = bound;
        Option result = null;
        if (options != null && options.Count > 1)
        {
            result = options[1];
            List<MediaDownloader> candidates = new List<MediaDownloader>();
            try
            {
                candidates = options.Cast<MediaDownloader>().ToList();
            }
            catch (Exception ex) { ex.ToString(); }

            if (candidates.Count > 0)
            {
                candidates = candidates.FindAll(filter.AcceptsCandidate12);
                result = candidates.OrderBy(candidate =>
                    candidate.Resolution).ThenBy(candidate =>
                    candidate.AudioBitrate).LastOrDefault();
            }
        }

        return result;
    }

    /// <summary>
    /// Accepts a single option but filters only when there are at least two. The filter is
    /// AcceptsCandidate07, which with the default threshold keeps Resolution above bound.
    /// </summary>
    public static Option PickFirstAtCeiling(List<Option> options, int
        bound, int threshold = -1)
    {
        var filter = new CandidateFilter();
        filter.Threshold = threshold;
        filter.Bound = bound;
        Option result = null;
        if (options != null && options.Count > 0)
        {
            result = options[0];
            List<MediaDownloader> candidates = new List<MediaDownloader>();
            try
            {
                candidates = options.Cast<MediaDownloader>().ToList();
            }
            catch (Exception ex) { ex.ToString(); }

            // This is stricter than the outer test. With exactly one option the filter is skipped,
            // and options[0] is returned even if AcceptsCandidate07 would reject it.
            if (candidates.Count > 1)
            {
                candidates = candidates.FindAll(filter.AcceptsCandidate07);
                result = candidates.OrderBy(candidate =>
                    candidate.Resolution).ThenBy(candidate =>
                    candidate.AudioBitrate).LastOrDefault();
            }
        }

        return result;
    }

    /// <summary>
    /// Filters with AcceptsCandidate06 after requiring two options in both tests. The default
    /// threshold keeps Resolution above bound. For threshold 2 and bound 10, the entry must have
    /// Resolution at most 10 and AudioBitrate of at least 3.
    /// </summary>
    public static Option PickSecondAtFloor(List<Option> options, int
        bound, int threshold = -1)
    {
        var filter = new CandidateFilter();
        filter.Threshold = threshold;
        filter.Bound = bound;
        Option result = null;
        if (options != null && options.Count > 1)
        {
            result = options[1];
            List<MediaDownloader> candidates = new List<MediaDownloader>();
            try
            {
                candidates = options.Cast<MediaDownloader>().ToList();
            }
            catch (Exception ex) { ex.ToString(); }

            if (candidates.Count > 1)
            {
                candidates = candidates.FindAll(filter.AcceptsCandidate06);
                result = candidates.OrderBy(candidate =>
                    candidate.Resolution).ThenBy(candidate =>
                    candidate.AudioBitrate).LastOrDefault();
            }
        }

        return result;
    }

    /// <summary>
    /// Uses AcceptsCandidate17. Any negative threshold, including the default, keeps Resolution at
    /// most bound. Threshold 0 moves to the second branch, which also needs AudioBitrate of at
    /// least 1.
    /// </summary>
    public static Option PickSecondAtCap(List<Option> options, int
        bound, int threshold = -1)
    {
        var filter = new CandidateFilter();
        filter.Threshold = threshold;
        filter.Bound = bound;
        Option result = null;
        if (options != null && options.Count > 1)
        {
            result = options[1];
            List<MediaDownloader> candidates = new List<MediaDownloader>();
            try
            {
                candidates = options.Cast<MediaDownloader>().ToList();
            }
            catch (Exception ex) { ex.ToString(); }

            if (candidates.Count > 0)
            {
                candidates = candidates.FindAll(filter.AcceptsCandidate17);
                result = candidates.OrderBy(candidate =>
                    candidate.Resolution).ThenBy(candidate =>
                    candidate.AudioBitrate).LastOrDefault();
            }
        }

        return result;
    }

    /// <summary>
    /// Uses AcceptsCandidate37. The default threshold keeps Resolution above bound. From 1 up,
    /// AudioBitrate must lie between 1 and threshold with Resolution at most bound, so the sort
    /// then picks the highest such AudioBitrate at the top Resolution.
    /// </summary>
    public static Option PickSecondAtMax(List<Option> options, int
        bound, int threshold = -1)
    {
        var filter = new CandidateFilter();
        filter.Threshold = threshold;
        filter.Bound = bound;
        Option result = null;
        if (options != null && options.Count > 1)
        {
            result = options[1];
            List<MediaDownloader> candidates = new List<MediaDownloader>();
            try
            {
                candidates = options.Cast<MediaDownloader>().ToList();
            }
            catch (Exception ex) { ex.ToString(); }

            if (candidates.Count > 0)
            {
                candidates = candidates.FindAll(filter.AcceptsCandidate37);
                result = candidates.OrderBy(candidate =>
                    candidate.Resolution).ThenBy(candidate =>
                    candidate.AudioBitrate).LastOrDefault();
            }
        }

        return result;
    }

    /// <summary>
    /// Two options are required, but the fallback is options[0], so a single-element list returns
    /// null. AcceptsCandidate29 keeps Resolution at most bound for threshold below 1.
    /// </summary>
    public static Option PickFirstAtMin(List<Option> options, int
        bound, int threshold = -1)
    {
        var filter = new CandidateFilter();
        filter.Threshold = threshold;
        filter.Bound = bound;
        Option result = null;
        if (options != null && options.Count > 1)
        {
            result = options[0];
            List<MediaDownloader> candidates = new List<MediaDownloader>();
            try
            {
                candidates = options.Cast<MediaDownloader>().ToList();
            }
            catch (Exception ex) { ex.ToString(); }

            if (candidates.Count > 0)
            {
                candidates = candidates.FindAll(filter.AcceptsCandidate29);
                result = candidates.OrderBy(candidate =>
                    candidate.Resolution).ThenBy(candidate =>
                    candidate.AudioBitrate).LastOrDefault();
            }
        }

        return result;
    }

    /// <summary>
    /// AcceptsCandidate21 accepts the same entries as AcceptsCandidate07, so this behaves like
    /// PickSecondBelowLimit except for its inner Count test of 0, which is never decisive after a
    /// successful cast.
    /// </summary>
    public static Option PickSecondAtMin(List<Option> options, int
        bound, int threshold = -1)
    {
        var filter = new CandidateFilter();
        filter.Threshold = threshold;
        filter.Bound = bound;
        Option result = null;
        if (options != null && options.Count > 1)
        {
            result = options[1];
            List<MediaDownloader> candidates = new List<MediaDownloader>();
            try
            {
                candidates = options.Cast<MediaDownloader>().ToList();
            }
            catch (Exception ex) { ex.ToString(); }

            if (candidates.Count > 0)
            {
                candidates = candidates.FindAll(filter.AcceptsCandidate21);
                result = candidates.OrderBy(candidate =>
                    candidate.Resolution).ThenBy(candidate =>
                    candidate.AudioBitrate).LastOrDefault();
            }
        }

        return result;
    }

    /// <summary>
    /// It has the same guards, fallback and filter as PickSecondWithinBand, so both return the same
    /// entry for the same arguments.
    /// </summary>
    public static Option PickSecondAtFloorTwo(List<Option> options, int
        bound, int threshold = -1)
    {
        var filter = new CandidateFilter();
        filter.Threshold = threshold;
        filter.Bound = bound;
        Option result = null;
        if (options != null && options.Count > 1)
        {
            result = options[1];
            List<MediaDownloader> candidates = new List<MediaDownloader>();
            try
            {
                candidates = options.Cast<MediaDownloader>().ToList();
            }
            catch (Exception ex) { ex.ToString(); }

            if (candidates.Count > 0)
            {
                candidates = candidates.FindAll(filter.AcceptsCandidate06);
                result = candidates.OrderBy(candidate =>
                    candidate.Resolution).ThenBy(candidate =>
                    candidate.AudioBitrate).LastOrDefault();
            }
        }

        return result;
    }

    /// <summary>
    /// Works on a single option. AcceptsCandidate11 keeps Resolution at most bound with the default
    /// threshold. Example with threshold 3 and bound 10: (10, 4) can be returned and (10, 3) is
    /// dropped.
    /// </summary>
    public static Option PickFirstAtMax(List<Option> options, int
        bound, int threshold = -1)
    {
        var filter = new CandidateFilter();
        filter.Threshold = threshold;
        filter.Bound = bound;
        Option result = null;
        if (options != null && options.Count > 0)
        {
            result = options[0];
            List<MediaDownloader> candidates = new List<MediaDownloader>();
            try
            {
                candidates = options.Cast<MediaDownloader>().ToList();
            }
            catch (Exception ex) { ex.ToString(); }

            if (candidates.Count > 0)
            {
                candidates = candidates.FindAll(filter.AcceptsCandidate11);
                result = candidates.OrderBy(candidate =>
                    candidate.Resolution).ThenBy(candidate =>
                    candidate.AudioBitrate).LastOrDefault();
            }
        }

        return result;
    }

    /// <summary>
    /// AcceptsCandidate25 always needs Resolution at most bound. Example with threshold 5 and bound
    /// 10: (9, 5) is kept, while (9, 6) and (11, 0) are dropped, so (9, 5) is returned.
    /// </summary>
    public static Option PickFirstAtFloor(List<Option> options, int
        bound, int threshold = -1)
    {
        var filter = new CandidateFilter();
        filter.Threshold = threshold;
        filter.Bound = bound;
        Option result = null;
        if (options != null && options.Count > 0)
        {
            result = options[0];
            List<MediaDownloader> candidates = new List<MediaDownloader>();
            try
            {
                candidates = options.Cast<MediaDownloader>().ToList();
            }
            catch (Exception ex) { ex.ToString(); }

            if (candidates.Count > 0)
            {
                candidates = candidates.FindAll(filter.AcceptsCandidate25);
                result = candidates.OrderBy(candidate =>
                    candidate.Resolution).ThenBy(candidate =>
                    candidate.AudioBitrate).LastOrDefault();
            }
        }

        return result;
    }

    /// <summary>
    /// Accepts one option as input, but filters with AcceptsCandidate33 only when there are two or
    /// more.
    /// </summary>
    public static Option PickFirstAtFloorTwo(List<Option> options, int
        bound, int threshold = -1)
    {
        var filter = new CandidateFilter();
        filter.Threshold = threshold;
        filter.Bound = bound;
        Option result = null;
        if (options != null && options.Count > 0)
        {
            result = options[0];
            List<MediaDownloader> candidates = new List<MediaDownloader>();
            try
            {
                candidates = options.Cast<MediaDownloader>().ToList();
            }
            catch (Exception ex) { ex.ToString(); }

            // With exactly one option this skips filtering and returns options[0] unchecked.
            if (candidates.Count > 1)
            {
                candidates = candidates.FindAll(filter.AcceptsCandidate33);
                result = candidates.OrderBy(candidate =>
                    candidate.Resolution).ThenBy(candidate =>
                    candidate.AudioBitrate).LastOrDefault();
            }
        }

        return result;
    }

    /// <summary>
    /// Does no work when called. Everything happens as the returned iterator is stepped. State is
    /// left at its default 0, which MoveNext treats as the first step, and the key and callbacks
    /// are passed unchanged to each matching loader.
    /// </summary>
    public IEnumerator RequestItemsRoutine01(string key, Action<List<Option>>
        onSuccess, Action<string> onError)
    {
        // Owner links the iterator to this selector's loaders list, which is read at the first
        // MoveNext, not here.
        return new RoutineIterator { Key = key, OnSuccess = onSuccess, OnError = onError, Owner = this };
    }

    /// <summary>
    /// Builds the same iterator as RequestItemsRoutine01. Each call returns a new object, so
    /// routines never share progress.
    /// </summary>
    public IEnumerator RequestItemsRoutine02(string key, Action<List<Option>>
        onSuccess, Action<string> onError)
    {
        return new RoutineIterator { Key = key, OnSuccess = onSuccess, OnError = onError, Owner = this };
    }

    public IEnumerator RequestItemsRoutine03(string key, Action<List<Option>>
        onSuccess, Action<string> onError)
    {
        return new RoutineIterator { Key = key, OnSuccess = onSuccess, OnError = onError, Owner = this };
    }

    public IEnumerator RequestItemsRoutine04(string key, Action<List<Option>>
        onSuccess, Action<string> onError)
    {
        return new RoutineIterator { Key = key, OnSuccess = onSuccess, OnError = onError, Owner = this };
    }

    public IEnumerator RequestItemsRoutine05(string key, Action<List<Option>>
        onSuccess, Action<string> onError)
    {
        return new RoutineIterator { Key = key, OnSuccess = onSuccess, OnError = onError, Owner = this };
    }

    public IEnumerator RequestItemsRoutine06(string key, Action<List<Option>>
        onSuccess, Action<string> onError)
    {
        return new RoutineIterator { Key = key, OnSuccess = onSuccess, OnError = onError, Owner = this };
    }

    public IEnumerator RequestItemsRoutine07(string key, Action<List<Option>>
        onSuccess, Action<string> onError)
    {
        return new RoutineIterator { Key = key, OnSuccess = onSuccess, OnError = onError, Owner = this };
    }

    public IEnumerator RequestItemsRoutine08(string key, Action<List<Option>>
        onSuccess, Action<string> onError)
    {
        return new RoutineIterator { Key = key, OnSuccess = onSuccess, OnError = onError, Owner = this };
    }

    public IEnumerator RequestItemsRoutine09(string key, Action<List<Option>>
        onSuccess, Action<string> onError)
    {
        return new RoutineIterator { Key = key, OnSuccess = onSuccess, OnError = onError, Owner = this };
    }

    public IEnumerator RequestItemsRoutine10(string key, Action<List<Option>>
        onSuccess, Action<string> onError)
    {
        return new RoutineIterator { Key = key, OnSuccess = onSuccess, OnError = onError, Owner = this };
    }

    public IEnumerator RequestItemsRoutine11(string key, Action<List<Option>>
        onSuccess, Action<string> onError)
    {
        return new RoutineIterator { Key = key, OnSuccess = onSuccess, OnError = onError, Owner = this };
    }

    public IEnumerator RequestItemsRoutine12(string key, Action<List<Option>>
        onSuccess, Action<string> onError)
    {
        return new RoutineIterator { Key = key, OnSuccess = onSuccess, OnError = onError, Owner = this };
    }

    public IEnumerator RequestItemsRoutine13(string key, Action<List<Option>>
        onSuccess, Action<string> onError)
    {
        return new RoutineIterator { Key = key, OnSuccess = onSuccess, OnError = onError, Owner = this };
    }

    public IEnumerator RequestItemsRoutine14(string key, Action<List<Option>>
        onSuccess, Action<string> onError)
    {
        return new RoutineIterator { Key = key, OnSuccess = onSuccess, OnError = onError, Owner = this };
    }

    public IEnumerator RequestItemsRoutine15(string key, Action<List<Option>>
        onSuccess, Action<string> onError)
    {
        return new RoutineIterator { Key = key, OnSuccess = onSuccess, OnError = onError, Owner = this };
    }

    /// <summary>
    /// Identical to RequestItemsRoutine01. Which numbered method is used makes no difference to the
    /// loaders asked or the callbacks passed.
    /// </summary>
    public IEnumerator RequestItemsRoutine16(string key, Action<List<Option>>
        onSuccess, Action<string> onError)
    {
        return new RoutineIterator { Key = key, OnSuccess = onSuccess, OnError = onError, Owner = this };
    }

    public IEnumerator RequestItemsRoutine17(string key, Action<List<Option>>
        onSuccess, Action<string> onError)
    {
        return new RoutineIterator { Key = key, OnSuccess = onSuccess, OnError = onError, Owner = this };
    }

    public IEnumerator RequestItemsRoutine18(string key, Action<List<Option>>
        onSuccess, Action<string> onError)
    {
        return new RoutineIterator { Key = key, OnSuccess = onSuccess, OnError = onError, Owner = this };
    }

    public IEnumerator RequestItemsRoutine19(string key, Action<List<Option>>
        onSuccess, Action<string> onError)
    {
        return new RoutineIterator { Key = key, OnSuccess = onSuccess, OnError = onError, Owner = this };
    }

    public IEnumerator RequestItemsRoutine20(string key, Action<List<Option>>
        onSuccess, Action<string> onError)
    {
        return new RoutineIterator { Key = key, OnSuccess = onSuccess, OnError = onError, Owner = this };
    }

    public IEnumerator RequestItemsRoutine21(string key, Action<List<Option>>
        onSuccess, Action<string> onError)
    {
        return new RoutineIterator { Key = key, OnSuccess = onSuccess, OnError = onError, Owner = this };
    }

    public IEnumerator RequestItemsRoutine22(string key, Action<List<Option>>
        onSuccess, Action<string> onError)
    {
        return new RoutineIterator { Key = key, OnSuccess = onSuccess, OnError = onError, Owner = this };
    }

    /// <summary>
    /// Identical to the other RequestItemsRoutine methods: a new RoutineIterator in state 0 bound
    /// to this selector.
    /// </summary>
    public IEnumerator RequestItemsRoutine23(string key, Action<List<Option>>
        onSuccess, Action<string> onError)
    {
        return new RoutineIterator { Key = key, OnSuccess = onSuccess, OnError = onError, Owner = this };
    }

    private sealed partial class RoutineIterator : IEnumerator, IDisposable, IEnumerator<object>
    {
        /// <summary>
        /// A struct enumerator kept in a field, so each MoveNext advances it in place across
        /// resumptions; a copy in a local would lose the position. List&lt;T&gt;.Enumerator throws
        /// InvalidOperationException on resume if the list changed while suspended.
        /// </summary>
        internal List<LoaderBase>.Enumerator RuleEnumerator;
        /// <summary>
        /// The loader whose GetVideos result is currently held in CurrentValue.
        /// </summary>
        internal LoaderBase CurrentRule;
        internal string Key;
        internal Action<List<Option>> OnSuccess;
        internal Action<string> OnError;
        internal ItemSelector Owner;
        /// <summary>
        /// Null until the first matching loader. Afterwards it holds the last GetVideos result,
        /// even after the routine ends.
        /// </summary>
        internal object CurrentValue;
        /// <summary>
        /// Set only by Dispose. When true, MoveNext does not move back to state 1, so the following
        /// call returns false.
        /// </summary>
        internal bool IsDone;
        /// <summary>
        /// 0 means not started, 1 means suspended after yielding a loader's result, and -1 means
        /// running, finished or disposed. Only 0 and 1 let MoveNext do work.
        /// </summary>
        internal int State;

        /// <summary>
        /// Walks the loaders and yields the video coroutine of each one whose key check accepts
        /// Key, so the runner waits on it before going on with the next loader.
        /// </summary>
        public bool MoveNext()
        {
            int previousState = State;
            // Marking the iterator as running first makes a nested or repeated call fall through
            // to the return-false branch.
            State = -1;
            if (previousState == 0)
            {
                // Taken from the owner's list only at the first step, so loaders added between
                // creation and that step are included.
                RuleEnumerator = Owner.loaders.GetEnumerator();
            }
            else if (previousState != 1)
            {
                // Reached in state -1: after the end, after Dispose, or during a step already in
                // progress.
                return false;
            }
            // On resume from state 1 the loop continues with the loader after the one that yielded
            // last.
            while (RuleEnumerator.MoveNext())
            {
                CurrentRule = RuleEnumerator.Current;
                if (CurrentRule.IsValidUrl(Key))
                {
                    // Every matching loader receives the same Key, OnSuccess and OnError. The
                    // returned object is what the runner gets through Current.
                    CurrentValue = CurrentRule.GetVideos(Key, OnSuccess, OnError);
                    if (!IsDone)
                    {
                        State = 1;
                    }
                    // Returns true even when IsDone is set, so this value is still handed out.
                    // State then stays -1 and the next call ends the routine.
                    return true;
                }
            }
            // Reached only after the last loader, leaving State at -1 so further calls return
            // false.
            RuleEnumerator.Dispose();
            return false;
        }

        object IEnumerator.Current
        {
            get { return CurrentValue; }
        }

        object IEnumerator<object>.Current
        {
            get { return CurrentValue; }
        }

        public void Reset()
        {
            // An iterator cannot be rewound; call a RequestItemsRoutine method again for a fresh
            // one.
            throw new NotSupportedException();
        }

        public void Dispose()
        {
            int previousState = State;
            IsDone = true;
            State = -1;
            // Only a suspended iterator holds a live list enumerator. State 0 has none yet, and a
            // finished iterator already disposed it.
            if (previousState == 1)
            {
                RuleEnumerator.Dispose();
            }
        }
    }
}
