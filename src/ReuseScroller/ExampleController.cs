/*
 * Scans a folder for AVI recordings, builds a VideoItem for each, and shows in a reusable scroller
 * list those whose category is in the current filter, with check-box selection, deletion and
 * previous/next playback. Open builds AllVideos, a name-sorted list where each item's index equals
 * its position. RefreshList derives the visible android_dataList from it by file existence and
 * m_listType, and Show changes that filter. Cell events reach OnCheck and OnPlay through
 * SetListener. m_nPlayingIndex holds the playing item's index in AllVideos, not its visible
 * position, so OnPlay, OnPrev and OnNext translate between the two with FindIndex.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace ReuseScroller
{
    public class ExampleController : BaseController<VideoItem>
    {
        /// <summary>
        /// DeleteSelectedFile calls this with true just before it deletes a checked file that is
        /// currently playing.
        /// </summary>
        public delegate void DeleteProgressHandler(bool isPlay);

        /// <summary>
        /// Visible-list positions of items checked through OnCheck: a position is added on check
        /// and all its copies are removed on uncheck; SetSelectReset and RefreshList leave this
        /// list unchanged.
        /// </summary>
        public List<int> m_listSelect = new List<int>();

        /// <summary>
        /// VideoItem.index of the playing video, which is its position in AllVideos; Open sets it
        /// to -1, meaning nothing is playing.
        /// </summary>
        public int m_nPlayingIndex;
        /// <summary>
        /// Every video found by the last Open, in name order; RefreshList filters it into
        /// android_dataList.
        /// </summary>
        protected List<VideoItem> AllVideos = new List<VideoItem>();

        /// <summary>
        /// Categories currently shown; it starts empty, so the first Show always counts as a
        /// change.
        /// </summary>
        public List<MediaCategory> m_listType = new List<MediaCategory>();

        /// <summary>
        /// Orders files by name with null names last; String.CompareTo compares using the current
        /// culture.
        /// </summary>
        private static int SortFileInfo(FileInfo a, FileInfo b)
        {
            if (a.Name == null && b.Name == null) return 0;
            if (a.Name == null) return 1;
            if (b.Name == null)
                return -1;
            return a.Name.CompareTo(b.Name);
        }

        protected override void Start()
        {
            // Show runs after base.Start; with m_listType still empty it sets all four categories
            // and refreshes, which leaves the list empty until Open fills AllVideos.
            base.Start();
            Show(new List<MediaCategory>
            {
                MediaCategory.PARK, MediaCategory.INF, MediaCategory.USER, MediaCategory.EVENT
            });
        }

        public override void SetListener(BaseCell<VideoItem> cell)
        {
            // The cast throws if the cell is not a VideoCell; missing events are created first so
            // AddListener has a target.
            var cellVideo = (VideoCell) cell;
            if (cellVideo.onCheckChanged == null) cellVideo.onCheckChanged = new VideoToggleEvent();
            if (cellVideo.onPlay == null) cellVideo.onPlay = new VideoPlayEvent();

            cellVideo.onCheckChanged.AddListener(OnCheck);
            cellVideo.onPlay.AddListener(OnPlay);
        }


        public void SetSelectReset()
        {
            // Unchecks each checked visible item and redraws its cell.
            for (var i = 0; i < android_dataList.Count; i++)
            {
                if (android_dataList[i].check)
                {
                    var item = android_dataList[i];
                    item.check = false;
                    UpdateCell(i, item, false);
                }
            }
        }

        public void Open(string path, bool isSubFolder = false)
        {
            // Reset before loading because item indexes are reassigned below and an old index
            // would point at a different video.
            m_nPlayingIndex = -1;

            // The path may arrive URL-encoded, e.g. %20 for a space; a missing folder returns
            // early and leaves the current lists unchanged.
            var unescapeStr = Uri.UnescapeDataString(path);
            var dirInfo = new DirectoryInfo(unescapeStr);
            if (dirInfo.Exists == false)
                return;

            var fileInfos = new List<FileInfo>();
            // Files directly in the folder are taken only with isSubFolder; the four category
            // folders, matched case-insensitively, are always scanned, other subfolders only with
            // isSubFolder, and only one level deep.
            if (isSubFolder)
                fileInfos.AddRange(FilterVideoFiles(dirInfo.GetFiles()));
            var dir = dirInfo.GetDirectories();
            for (var i = 0; i < dir.Length; ++i)
                switch (dir[i].Name.ToUpper())
                {
                    case "INF":
                    case "EVENT":
                    case "PARK":
                    case "USER":
                        fileInfos.AddRange(FilterVideoFiles(dir[i].GetFiles()));
                        break;
                    default:
                        if (isSubFolder)
                            fileInfos.AddRange(FilterVideoFiles(dir[i].GetFiles()));
                        break;
                }

            // Sorting before numbering makes each item's index its position in AllVideos, which
            // OnPrev and OnNext rely on when they index AllVideos with m_nPlayingIndex.
            fileInfos.Sort(SortFileInfo);

            var videoItems = new List<VideoItem>();
            for (var i = 0; i < fileInfos.Count; ++i)
            {
                // The category comes from the file name, so a file in the PARK folder named with
                // _EVT_ becomes an EVENT item.
                var eType = GetVideoType(fileInfos[i].FullName);
                var dt = File.GetLastWriteTime(fileInfos[i].FullName);

                // The header is loaded so that FormatElapsedClock reports this file; the info text
                // is the write time as year, then month, day, hour and minute padded to two
                // digits, then " | " and that clock text.
                AviStreamIndex.LoadNewlineText(fileInfos[i].FullName, LoadMode.AVIHEADER);
                var info = dt.Year + "-" + dt.Month.ToString("D2") + "-" + dt.Day.ToString("D2") + " " +
                           dt.Hour.ToString("D2") + ":" + dt.Minute.ToString("D2") + " | " +
                           AviStreamIndex.FormatElapsedClock();

                // The index is the count so far, so 0, 1, 2 in sort order; the name is upper-cased
                // except the suffix, e.g. rec_evt_1.Avi becomes REC_EVT_1.avi.
                videoItems.Add(new VideoItem(videoItems.Count, eType,
                    fileInfos[i].Name.ToUpper().Replace("_2.AVI", "_2.avi").Replace("_1.AVI", "_1.avi"),
                    fileInfos[i].FullName, info));
            }

            AllVideos = videoItems;
            // A forced refresh takes fresh items from AllVideos, so no check or playing state
            // carries over.
            RefreshList(true);
        }

        public int GetSelectVideoCount()
        {
            return android_dataList.FindAll(x => x.check).Count;
        }

        private void OnCheck(int tg, bool b)
        {
            // Only a real change is applied, so a repeated event neither redraws the cell nor adds
            // the position twice.
            if (android_dataList[tg].check != b)
            {
                var item = android_dataList[tg];
                item.check = b;
                UpdateCell(tg, item, false);
                if (b) m_listSelect.Add(tg);
                else
                    m_listSelect.RemoveAll(delegate(int i) { return i == tg; });
            }
        }

        /// <summary>
        /// Rebuilds android_dataList from AllVideos in AllVideos order, dropping items whose file
        /// no longer exists or whose category is not in m_listType. Without bIsForce an item
        /// already visible, matched by index, is kept as it is, so its check and playing flags
        /// survive; with it, the AllVideos item is used.
        /// </summary>
        public void RefreshList(bool bIsForce = false)
        {
            var list = new List<VideoItem>();
            for (var i = 0; i < AllVideos.Count; i++)
            {
                if (!File.Exists(AllVideos[i].path))
                    continue;

                if (m_listType.Contains(AllVideos[i].type))
                {
                    if (bIsForce)
                    {
                        list.Add(AllVideos[i]);
                    }
                    else
                    {
                        //이미 있다
                        var itemIndex = android_dataList.FindIndex(x => x.index == AllVideos[i].index);
                        if (itemIndex != -1)
                            list.Add(android_dataList[itemIndex]);
                        else
                            list.Add(AllVideos[i]);
                    }
                }
            }

            android_dataList = list;
        }

        public List<string> GetSelectVideoList()
        {
            var list = new List<string>();
            // Paths come out in visible order, not in the order they were checked.
            var selectList = android_dataList.FindAll(x => x.check == true);
            for (var i = 0; i < selectList.Count; i++)
                list.Add(selectList[i].path);
            return list;
        }

        /// <summary>
        /// Checks the upper-cased path for INF, EVT, PRK, then USR tokens followed by _1 or _2 and
        /// .AVI, returning the first match; e.g. a path containing x_prk_2.avi is PARK. Anything
        /// else is NONE, which the default filter never shows.
        /// </summary>
        public MediaCategory GetVideoType(string path)
        {
            var strVideoPath = path;
            var type = strVideoPath.ToUpper();
            if (type.IndexOf("_INF_2.AVI") >= 0 || type.IndexOf("_INF_1.AVI") >= 0)
                return MediaCategory.INF;
            if (type.IndexOf("_EVT_2.AVI") >= 0 || type.IndexOf("_EVT_1.AVI") >= 0)
                return MediaCategory.EVENT;
            if (type.IndexOf("_PRK_2.AVI") >= 0 || type.IndexOf("_PRK_1.AVI") >= 0)
                return MediaCategory.PARK;
            if (type.IndexOf("_USR_2.AVI") >= 0 || type.IndexOf("_USR_1.AVI") >= 0)
                return MediaCategory.USER;
            return MediaCategory.NONE;
        }

        public string GetVideoPath(int idx)
        {
            // Only the upper bound is checked: a too-large idx gives an empty string, while a
            // negative one makes the indexer throw.
            if (idx >= android_dataList.Count)
                return string.Empty;
            return android_dataList[idx].path;
        }

        public bool IsEmpty()
        {
            return android_dataList.Count == 0;
        }

        public bool OnPrev()
        {
            // Returns false when nothing plays, when the playing video is first in AllVideos, or
            // when it is first in the visible list.
            if (m_nPlayingIndex == -1)
                return false;
            if (m_nPlayingIndex - 1 < 0)
                return false;
            var indexNext = android_dataList.FindIndex(x => x.index == m_nPlayingIndex);
            if (indexNext != -1)
            {
                if (indexNext - 1 < 0) return false;
                OnPlay(indexNext - 1);
            }
            else
            {
                // The playing video is no longer visible, so AllVideos is searched backwards for
                // the nearest earlier video still visible; e.g. playing index 5, with 4 hidden and
                // 3 visible, plays 3.
                for (var index = m_nPlayingIndex - 1; index >= 0; index--)
                {
                    var findIndex = android_dataList.FindIndex(x => x.index == AllVideos[index].index);
                    if (findIndex != -1)
                    {
                        OnPlay(findIndex);
                        return true;
                    }
                }

                return false;
            }

            return true;
        }

        /// <summary>
        ///     선택 영상 삭제하기
        /// </summary>
        /// <returns>삭제갯수</returns>
        public int DeleteSelectedFile(DeleteProgressHandler delEvent = null)
        {
            // Only the checked visible items are deleted.
            var fileList = android_dataList.FindAll(ollidaelowl => ollidaelowl.check == true);
            for (var i = 0; i < fileList.Count; i++)
                try
                {
                    // The handler runs with true before each playing file's deletion.
                    if (fileList[i].playing && delEvent != null)
                        delEvent.Invoke(true);
                    File.Delete(fileList[i].path);
                }
                catch (Exception e)
                {
                    // A failing delete is logged and the loop goes on with the next file.
                    Debug.LogError("DeleteVideoSelect() " + e.Message);
                }

            if (fileList.Count > 0)
            {
                // The non-forced refresh drops deleted files through its File.Exists check, while
                // remaining items keep their flags; a file that failed to delete stays listed and
                // checked.
                RefreshList(false);
            }

            // Counts the checked items tried, including any whose delete failed.
            return fileList.Count;
        }

        /// <summary>
        /// Steps forward one visible item, wrapping to the first one when bReplay is true, and
        /// returns whether a play was requested.
        /// </summary>
        public bool OnNext(bool bReplay = true)
        {
            if (m_nPlayingIndex == -1)
                return false;
            var indexNext = android_dataList.FindIndex(x => x.index == m_nPlayingIndex);
            // When the last visible item is playing and bReplay is true, the first item is
            // played and nothing else.
            if (indexNext != -1 && indexNext + 1 >= android_dataList.Count)
                if (bReplay)
                {
                    // With a single visible item already playing, OnPlay(0) does nothing, but true
                    // is still returned.
                    OnPlay(0);
                    return true;
                }
                else
                    return false;

            if (indexNext != -1)
            {
                OnPlay(indexNext + 1);
            }
            else
            {
                // Same fallback forwards: the nearest later video in AllVideos that passes the
                // filter is played; when there is none and bReplay is true, the first item.
                for (var index = m_nPlayingIndex + 1; index < AllVideos.Count; index++)
                {
                    var findIndex = android_dataList.FindIndex(x => x.index == AllVideos[index].index);
                    if (findIndex != -1)
                    {
                        OnPlay(findIndex);
                        return true;
                    }
                }

                // On an empty list this returns false, since OnPlay(0) would throw there.
                if (!bReplay || IsEmpty())
                    return false;
                OnPlay(0);
            }

            return true;
        }

        /// <summary>
        /// Nothing happens if the item is already playing, so calling this again does not restart
        /// the video; idx must be a valid visible position or the indexer throws.
        /// </summary>
        public void OnPlay(int idx)
        {
            if (android_dataList[idx].playing == false)
            {
                var item = android_dataList[idx];
                item.playing = true;
                UpdateCell(idx, item, false);
                if (m_nPlayingIndex != -1)
                {
                    // The previous item is found by index because its visible position may have
                    // changed; if it was filtered out, only m_nPlayingIndex moves.
                    var prevIndex = android_dataList.FindIndex(x => x.index == m_nPlayingIndex);
                    if (prevIndex != -1)
                    {
                        var prevItem = android_dataList[prevIndex];
                        prevItem.playing = false;
                        UpdateCell(prevIndex, prevItem, false);
                    }
                }

                m_nPlayingIndex = item.index;

                // Scrolling assumes a fixed row height of 62: idx 10 gives y = 620, and a 400-high
                // viewport moves the content to 420, centring the row; for idx 2, 124 - 200 is
                // negative, so nothing moves, nor when y is past the content height.
                var nCellHeight_Landscape = 62f;
                var y = idx * nCellHeight_Landscape;
                var contentHeight = scrollerObj.content.rect.height;
                if (contentHeight > y)
                {
                    var scrollerHeight = scrollerObj.GetComponent<RectTransform>().rect.height;
                    var newPosition = y - scrollerHeight / 2;
                    if (newPosition > 0)
                        scrollerObj.content.anchoredPosition = new Vector2(0, newPosition);
                }

                // GetVideoPath(idx) is the path of the item just marked playing.
                SceneMain.Instance().PlayVideoList(GetVideoPath(idx));
            }
        }

        private List<FileInfo> FilterVideoFiles(FileInfo[] files)
        {
            // Keeps files whose extension is .AVI in any case, whose upper-cased path contains
            // _1.AVI or _2.AVI, and which are not hidden; e.g. clip_3.avi and clip_1.mp4 are
            // dropped.
            var lists = new List<FileInfo>();
            for (var i = 0; i < files.Length; i++)
            {
                var ext = System.IO.Path.GetExtension(files[i].FullName).ToUpper();
                if (!ext.ToUpper().Equals(".AVI"))
                    continue;
                if (files[i].FullName.ToUpper().IndexOf("_2.AVI") < 0 &&
                    files[i].FullName.ToUpper().IndexOf("_1.AVI") < 0)
                    continue;
                if ((files[i].Attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
                    continue;
                lists.Add(files[i]);
            }

            return lists;
        }

        public void Show(List<MediaCategory> typeList)
        {
            // same becomes true when either list holds a category the other lacks, so order and
            // duplicates do not count; e.g. [PARK, INF] after [INF, PARK] does nothing.
            var same = false;
            for (var i = 0; i < typeList.Count; i++)
                if (!m_listType.Contains(typeList[i]))
                {
                    same = true;
                    break;
                }

            if (same == false)
                for (var i = 0; i < m_listType.Count; i++)
                    if (!typeList.Contains(m_listType[i]))
                    {
                        same = true;
                        break;
                    }

            if (same)
            {
                // The caller's list object itself is stored, not a copy, and the non-forced
                // refresh keeps the check and playing flags of items that stay visible.
                m_listType = typeList;
                RefreshList(false);
            }
        }
    }
}
