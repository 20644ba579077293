/*
 * Draws a two-series bar chart of recorded durations for a Day, Week, Month or Year view, one bar
 * pair per entry in rowObjects. Each case runs two passes over the rows. The first pass queries
 * TripDatabase for each row's time window and keeps the largest of the two totals. The second pass
 * queries again and sizes each row's bars and labels against that maximum, after it has been
 * rounded by AppUtilities.RoundToStepBucket and split into four axis steps. It needs rowObjects,
 * axisLabels and headerRects filled, and every child path it looks up present, since each Find
 * result is dereferenced directly.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class SceneHistory : MonoBehaviour
{
    /// <summary>
    /// kind picks the row window and the unit: Day and Week use one day per row scaled down by 60,
    /// Month uses one day per row scaled down by 60 twice, Year one calendar month per row scaled
    /// down by 60 twice. time is the centre row for Day, any day of the week for Week, and the
    /// first row for Month and Year.
    /// </summary>
    void RenderPeriodView(ChartPeriod kind, DateTime time)
    {
        // Indexed by (int)DayOfWeek, where Sunday is 0, so the first entry labels Sunday; only the
        // Week view reads it.
        string[] Days = { "일", "월", "화", "수", "목", "금", "토" };

        // Largest row total seen in the scan; each case resets it to 1 before scanning, so a range
        // with no records still gives a positive scale.
        long nTotalTime = 1;
        float fXScale = 0.0f;

        // One quarter of the rounded maximum; fXScale is that quarter divided by 100, so one axis
        // step spans 100 units of bar height.
        long lDistanceUnit = 0;

        switch (kind)
        {
            case ChartPeriod.Day:
                // txtDate is declared in this section, but its scope is the whole switch block, so
                // the Week and Year sections assign it again instead of redeclaring it.
                Text txtDate = headerRects[0].Find("Open File Extension").GetComponent<Text>();

                // The Day header is built from the dayDate field rather than the time argument,
                // formatted as day / month / year.
                txtDate.text = dayDate.Day.ToString() + " / "
                    + dayDate.Month.ToString() + " / "
                    + dayDate.Year.ToString();

                // 최대값 구하기
                nTotalTime = 1;
                for (int i = 0; i < rowObjects.Count; i++)
                {

                    // The minus applies before the truncating division, so 7 rows give offsets -3
                    // to +3 and 8 rows give -4 to +3, which keeps time at or just after the middle
                    // row.
                    DateTime st = time.AddDays((-rowObjects.Count / 2) + i);
                    DateTime et = st.AddDays(1);
                    // 합계
                    long lDistance;
                    long lSpeed;

                    // The first total covers RecordKind.All, and the second covers only Park
                    // through the Local variant; integer division by 60 drops any remainder.
                    lDistance = TripDatabase.SumDurationOfKind(st, et, RecordKind.All) / 60; // 합계
                    lSpeed = TripDatabase.SumDurationOfKindLocal(st, et, RecordKind.Park) / 60; // 합계
                    if (nTotalTime < lDistance)
                    {
                        nTotalTime = lDistance;
                    }
                    if (nTotalTime < lSpeed)
                    {
                        nTotalTime = lSpeed;
                    }
                }

                // The scale and axis labels use this rounded value, not the raw maximum found
                // above.
                nTotalTime = AppUtilities.RoundToStepBucket(nTotalTime);

                // Example: a rounded maximum of 120 gives a unit of 30 and an fXScale of 0.3, so a
                // row total of 60 draws 200 tall and 120 draws 400. Math.Max holds the unit at 1
                // when the maximum is below 4, so fXScale never drops below 0.01.
                lDistanceUnit = Math.Max(1L, nTotalTime / 4); // 구간 4등분
                fXScale = lDistanceUnit / 100f;

                // Multiplying before dividing keeps the labels exact: a maximum of 10 gives 2, 5,
                // 7, 10 rather than 2, 4, 6, 8.
                for (int i = 0; i < axisLabels.Length; i++)
                {
                    axisLabels[i].text = (nTotalTime * (i + 1) / 4).ToString();
                }

                // The draw pass recomputes the same windows and queries, so each row's totals are
                // read from the database twice per render.
                for (int i = 0; i < rowObjects.Count; i++)
                {
                    DateTime st = time.AddDays((-rowObjects.Count / 2) + i);
                    DateTime et = st.AddDays(1);
                    // 합계
                    long lDistance;
                    long lSpeed;

                    lDistance = TripDatabase.SumDurationOfKind(st, et, RecordKind.All) / 60; // 합계
                    lSpeed = TripDatabase.SumDurationOfKindLocal(st, et, RecordKind.Park) / 60; // 합계

                    RectTransform Reccon1 = rowObjects[i].transform.Find("ToggleSearch"
                        ).transform.Find("PanelFront").GetComponent<RectTransform>();
                    // Only the height changes, and it equals the total divided by fXScale; the
                    // width set in the layout is kept.
                    Reccon1.sizeDelta = new Vector2(Reccon1.sizeDelta.x, lDistance / fXScale);

                    RectTransform Reccon2 = rowObjects[i].transform.Find("CONFIG/config.bin"
                        ).transform.Find("삭제").GetComponent<RectTransform>();
                    Reccon2.sizeDelta = new Vector2(Reccon2.sizeDelta.x, lSpeed / fXScale);

                    // For a positive total, one child is hidden and the value label is written;
                    // otherwise a different child is hidden and the label text is left as it was.
                    if (lDistance > 0)
                    {
                        rowObjects[i].transform.Find("Toggle").transform.Find("Panel").gameObject.SetActive(false);
                        rowObjects[i].transform.Find("TextHor").transform.Find("수요일").Find("D2").GetComponent<Text>().text = lDistance.ToString();
                    }
                    else
                    {
                        rowObjects[i].transform.Find("sig").transform.Find("sigLight").gameObject.SetActive(false);
                    }

                    if (lSpeed > 0)
                    {
                        rowObjects[i].transform.Find("Panel").transform.Find("Panel").gameObject.SetActive(false);
                        rowObjects[i].transform.Find("평균 속도").transform.Find("Sprite").Find("Text").GetComponent<Text>().text = lSpeed.ToString();
                    }
                    else
                    {
                        rowObjects[i].transform.Find("OnStopPlayback").transform.Find("Hover").gameObject.SetActive(false);
                    }

                    // Both font sizes are set again on every render, whatever the totals are.
                    rowObjects[i].transform.Find("evalonload").transform.Find("Image").Find("GetTextLength").GetComponent<Text>().fontSize = 16;
                    rowObjects[i].transform.Find("/CONFIG/timeset.txt").transform.Find("ButtonSpeedCtrl").Find("Label").GetComponent<Text>().fontSize = 6;
                    // The row caption is the day of the month of the window start.
                    rowObjects[i].transform.Find("SearchEasyRoute").GetComponent<Text>().text = st.Day.ToString();
                }
                break;
            case ChartPeriod.Week:
                // 처음에 오는날을 구해야한다.
                DateTime getStMonth = time.AddDays(-(int)time.DayOfWeek);
                // The Saturday end date is used only for the header text; each row still gets its
                // own one-day window.
                DateTime getEtMonth = getStMonth.AddDays(6);

                // 최대값 구하기
                nTotalTime = 1;
                for (int i = 0; i < rowObjects.Count; i++)
                {

                    // Rows run forward from the week start, one day each, so the row dates line up
                    // with the header.
                    DateTime st = getStMonth.AddDays(i);
                    DateTime et = st.AddDays(1);
                    // 합계
                    long lDistance;
                    long lSpeed;

                    lDistance = TripDatabase.SumDurationOfKind(st, et, RecordKind.All) / 60; // 합계
                    lSpeed = TripDatabase.SumDurationOfKindLocal(st, et, RecordKind.Park) / 60; // 합계
                    if (nTotalTime < lDistance)
                    {
                        nTotalTime = lDistance;
                    }
                    if (nTotalTime < lSpeed)
                    {
                        nTotalTime = lSpeed;
                    }
                }

                nTotalTime = AppUtilities.RoundToStepBucket(nTotalTime);
                lDistanceUnit = Math.Max(1L, nTotalTime / 4); // 구간 4등분
                fXScale = lDistanceUnit / 100f;
                for (int i = 0; i < axisLabels.Length; i++)
                {
                    axisLabels[i].text = (nTotalTime * (i + 1) / 4).ToString();
                }

                // The header shows the Sunday-to-Saturday range as day / month / year pairs with "
                // (GPS)" appended.
                txtDate = headerRects[1].Find("Date").GetComponent<Text>();

                txtDate.text = getStMonth.Day.ToString() + " / "
                    + getStMonth.Month.ToString() + " / "
                    + getStMonth.Year.ToString()
                    + " - " + getEtMonth.Day.ToString() + " / "
                    + getEtMonth.Month.ToString() + " / "
                    + getEtMonth.Year.ToString() + " (GPS)";

                // This is the draw pass for the week; it sizes the bars with the fXScale set
                // above.
                for (int i = 0; i < rowObjects.Count; i++)
                {
                    DateTime st = getStMonth.AddDays(i);
                    DateTime et = st.AddDays(1);
                    // 합계
                    long lDistance;
                    long lSpeed;

                    lDistance = TripDatabase.SumDurationOfKind(st, et, RecordKind.All) / 60; // 합계
                    lSpeed = TripDatabase.SumDurationOfKindLocal(st, et, RecordKind.Park) / 60; // 합계

                    RectTransform Reccon1 = rowObjects[i].transform.Find("./CONFIG/timeset.txt"
                        ).transform.Find("D2").GetComponent<RectTransform>();
                    Reccon1.sizeDelta = new Vector2(Reccon1.sizeDelta.x, lDistance / fXScale);

                    RectTransform Reccon2 = rowObjects[i].transform.Find("Panel"
                        ).transform.Find("F1").GetComponent<RectTransform>();
                    Reccon2.sizeDelta = new Vector2(Reccon2.sizeDelta.x, lSpeed / fXScale);

					if (lDistance > 0)
					{
						rowObjects[i].transform.Find("Yole").transform.Find("ImageLine1").gameObject.SetActive(true);
						// The "#,#" format prints nothing for zero, but this branch only runs for
						// positive totals, so the label always has digits, grouped by the current
						// culture.
						rowObjects[i].transform.Find("PanelPre").transform.Find("ButtonSound").Find("PanelFront").GetComponent<Text>().text = lDistance.ToString("#,#");
					}
					else
					{
						rowObjects[i].transform.Find("evalonload").transform.Find("3").gameObject.SetActive(false);
					}

					if (lSpeed > 0)
					{
						rowObjects[i].transform.Find("atrec").transform.Find("evalonload").gameObject.SetActive(false);
						rowObjects[i].transform.Find("향상된 최고속도").transform.Find("km/h").Find("TextDate").GetComponent<Text>().text = lSpeed.ToString("#,#"); 
					}
					else
					{
						rowObjects[i].transform.Find("20").transform.Find("TextFloor").gameObject.SetActive(true);
					}

					rowObjects[i].transform.Find("OpenBlackbox").transform.Find("test Panel").GetComponent<Text>().fontSize = 16;
					rowObjects[i].transform.Find("19").transform.Find("ButtonSearch").Find("evalonload").GetComponent<Text>().fontSize = 36;
					// The caption is the day number followed by the weekday label in parentheses,
					// after the label goes through TextTranslator.TranslateEscapedNewline.
					rowObjects[i].transform.Find("입력시간").GetComponent<Text>().text = st.Day.ToString() + " ("
						+ TextTranslator.TranslateEscapedNewline(Days[(int)st.DayOfWeek]) + ")";
					
				}
				break;
            case ChartPeriod.Month:
                // The header shows month / year of time, but the rows start at time itself, so
                // they begin on day 1 only when time does.
                headerRects[0].Find("Open File URL").GetComponent<Text>().text = time.Month.ToString() + " / "
                    + time.Year.ToString();

                // 최대값 구하기
                nTotalTime = 1;
                // Month view starts at i = 0, so row 0 shows the start date and every row is
                // scanned and drawn.
                for (int i = 0; i < (rowObjects.Count); i++)
                {
                    DateTime st = time.AddDays(i);
                    DateTime et = st.AddDays(1);


                    // 합계
                    long lDistance;
                    long lSpeed;
                    // Dividing by 60 twice truncates at each step: 5400 becomes 90 and then 1. The
                    // draw pass keeps fractions, so that row is drawn as 1.5.
                    lDistance = TripDatabase.SumDurationOfKind(st, et, RecordKind.All) / 60 / 60; // 합계
                    lSpeed = TripDatabase.SumDurationOfKindLocal(st, et, RecordKind.Park) / 60 / 60; // 합계
                    if (nTotalTime < lDistance)
                    {
                        nTotalTime = lDistance;
                    }
                    if (nTotalTime < lSpeed)
                    {
                        nTotalTime = lSpeed;
                    }
                }

                nTotalTime = AppUtilities.RoundToStepBucket(nTotalTime);
                lDistanceUnit = Math.Max(1L, nTotalTime / 4); // 구간 4등분
                fXScale = lDistanceUnit / 100f;

                for (int i = 0; i < axisLabels.Length; i++)
                {
                    axisLabels[i].text = (nTotalTime * (i + 1) / 4).ToString();
                }

                for (int i = 0; i < (rowObjects.Count); i++)
                {
                    DateTime st = time.AddDays(i);
                    DateTime et = st.AddDays(1);
                    // 합계
                    long lDistance;
                    long lSpeed;
                    // Raw totals are kept here and converted to fractional values in float when
                    // sizing the bars and in double when writing the labels.
                    lDistance = TripDatabase.SumDurationOfKind(st, et, RecordKind.All);
                    lSpeed = TripDatabase.SumDurationOfKindLocal(st, et, RecordKind.Park);

                    RectTransform Reccon1 = rowObjects[i].transform.Find("1").transform.Find("roaming").GetComponent<RectTransform>();
                    // Example: a total of 5400 with fXScale 0.01 gives 5400 / 60 / 60 = 1.5, which
                    // is drawn 150 tall.
                    Reccon1.sizeDelta = new Vector2(Reccon1.sizeDelta.x, lDistance / 60f / 60f / fXScale);

                    RectTransform Reccon2 = rowObjects[i].transform.Find("currentInstance").transform.Find("layout").GetComponent<RectTransform>();
                    Reccon2.sizeDelta = new Vector2(Reccon2.sizeDelta.x, lSpeed / 60f / 60f / fXScale);

                    if (lDistance > 0)
                    {
                        rowObjects[i].transform.Find("Directions BubbleMain").transform.Find("NLGetLoadVolume page").gameObject.SetActive(false);
                        // "#,0.##" shows at most two decimals, so 5400 prints "1.5" and 7200
                        // prints "2".
                        rowObjects[i].transform.Find("Milestone-2 crash case").transform.Find("SetDocumentFit page").Find("TMP_InputValidator_VAlphaNumeric").GetComponent<Text>().text = (lDistance / 60d / 60d).ToString("#,0.##");
                    }
                    else
                    {
                        rowObjects[i].transform.Find("PDFEdit").transform.Find("KrRenderMouse").gameObject.SetActive(false);
                    }

                    if (lSpeed > 0)
                    {
                        rowObjects[i].transform.Find("gets5mintile:zoom=.png").transform.Find("_08 00 00.amr").gameObject.SetActive(false);
                        rowObjects[i].transform.Find("최고 속도").transform.Find("world_almost_finish_01").Find("[AJG]POCKET_IN_MIND.mp4").GetComponent<Text>().text = (lSpeed / 60d / 60d).ToString("#,0.##");
                    }
                    else
                    {
                        rowObjects[i].transform.Find("Lecture/Arto_3005_06_11").transform.Find("_ssconvert.amr").gameObject.SetActive(false);
                    }

                    rowObjects[i].transform.Find("런닝").transform.Find("Image2").Find("0").GetComponent<Text>().fontSize = 7;
                    rowObjects[i].transform.Find("컨피그 파일 설정").transform.Find("Image2").Find("CONFIG/timeset.txt").GetComponent<Text>().fontSize = 16;
                    rowObjects[i].transform.Find("Panel").GetComponent<Text>().text = st.Day.ToString();
                }

                break;
            case ChartPeriod.Year:
                // The Year header is the year of time, read from headerRects[4].
                txtDate = headerRects[4].Find("PanelEnd").GetComponent<Text>();
                txtDate.text = time.Year.ToString();

                // 최대값 구하기
                nTotalTime = 1;
                for (int i = 0; i < rowObjects.Count; i++)
                {
                    // AddMonths keeps the day of the month and clamps it to the last valid day, so
                    // a start on the 31st shifts to shorter month ends in later rows.
                    DateTime st = time.AddMonths(i);
                    DateTime et = st.AddMonths(1);

                    // 합계
                    long lDistance;
                    long lSpeed;

                    // Same two-step truncating division as in the Month scan, so a month totalling
                    // 5400 counts as 1 toward the maximum.
                    lDistance = TripDatabase.SumDurationOfKind(st, et, RecordKind.All) / 60 / 60;
                    lSpeed = TripDatabase.SumDurationOfKindLocal(st, et, RecordKind.Park) / 60 / 60;
                    if (nTotalTime < lDistance)
                    {
                        nTotalTime = lDistance;
                    }
                    if (nTotalTime < lSpeed)
                    {
                        nTotalTime = lSpeed;
                    }
                }

                nTotalTime = AppUtilities.RoundToStepBucket(nTotalTime);
                lDistanceUnit = Math.Max(1L, nTotalTime / 4); // 구간 4등분
                fXScale = lDistanceUnit / 100f;

                for (int i = 0; i < axisLabels.Length; i++)
                {
                    axisLabels[i].text = (nTotalTime * (i + 1) / 4).ToString();
                }

                for (int i = 0; i < rowObjects.Count; i++)
                {
                    DateTime st = time.AddMonths(i);
                    DateTime et = st.AddMonths(1);
                    // 합계
                    long lDistance;
                    long lSpeed;

                    // As in the Month view, the raw totals feed float bar heights and double
                    // labels, so partial values still show.
                    lDistance = TripDatabase.SumDurationOfKind(st, et, RecordKind.All);
                    lSpeed = TripDatabase.SumDurationOfKindLocal(st, et, RecordKind.Park);

                    RectTransform Reccon1 = rowObjects[i].transform.Find("city").transform.Find("Text").GetComponent<RectTransform>();
                    Reccon1.sizeDelta = new Vector2(Reccon1.sizeDelta.x, lDistance / 60f / 60f / fXScale);

                    RectTransform Reccon2 = rowObjects[i].transform.Find("Sprite1").transform.Find("albumArtist").GetComponent<RectTransform>();
                    Reccon2.sizeDelta = new Vector2(Reccon2.sizeDelta.x, lSpeed / 60f / 60f / fXScale);

                    if (lDistance > 0)
                    {
                        rowObjects[i].transform.Find("ExecFindExport").transform.Find("Image10").gameObject.SetActive(false);
                        rowObjects[i].transform.Find("icon").transform.Find("Text").Find("titleImage").GetComponent<Text>().text = (lDistance / 60d / 60d).ToString("#,0.##");
                    }
                    else
                    {
                        rowObjects[i].transform.Find("ReplyFavorite").transform.Find("Background").gameObject.SetActive(false);
                    }

                    if (lSpeed > 0)
                    {
                        rowObjects[i].transform.Find("imgProgressA").transform.Find("PanelQuality").gameObject.SetActive(false);
                        rowObjects[i].transform.Find("LabelSiteSpeed").transform.Find("LabelLike").Find("PanelContrast").GetComponent<Text>().text = (lSpeed / 60d / 60d).ToString("#,0.##");
                    }
                    else
                    {
                        rowObjects[i].transform.Find("BubblePanel").transform.Find("SetBackground").gameObject.SetActive(false);
                    }

                    rowObjects[i].transform.Find("Typhoon no.6 and no.8 will get composite and develop").transform.Find("AMR_extension").Find("CropImageOne").GetComponent<Text>().fontSize = 16;
                    rowObjects[i].transform.Find("Opacity-6").transform.Find("PatchProjectionMapping zoom").Find("DescText").GetComponent<Text>().fontSize = 3;
                    // The row caption is the month number of the window start, not the day.
                    rowObjects[i].transform.Find("MainView").GetComponent<Text>().text = (st.Month).ToString();
                }
                break;
        }
    }
}
