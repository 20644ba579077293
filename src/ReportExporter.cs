/// <summary>
/// Builds an accident-report PDF with iTextSharp and hands it to the system print command.
/// WriteAccidentFormPdf stores its five arguments in static fields, then writes report.pdf under
/// persistentDataPath with a title, up to two camera images and four labelled text sections. The
/// send and export methods replay the stored values with a new memo or a flipped image order, so
/// they depend on an earlier write. LaunchReportPrinter sends that same fixed file to lpr.
/// </summary>
public class ReportExporter
{
    /// <summary>
    /// These fields keep the arguments of the last WriteAccidentFormPdf call; before any call they
    /// are null and false.
    /// </summary>
    private static string occurredAt;

    private static string location;

    private static string gSensor;

    private static string memo;

    private static bool rearFirst;

    /// <summary>
    /// Only the memo changes; time, location, G-sensor text and image order come from the last
    /// write.
    /// </summary>
    public static void SendAccidentFormReport(string memoPassed)
    {
        WriteAccidentFormPdf(occurredAt, location, gSensor, memoPassed, rearFirst);
    }

    public static void SendAccidentFormReportCopy(string memoPassed)
    {
        WriteAccidentFormPdf(occurredAt, location, gSensor, memoPassed, rearFirst);
    }

    /// <summary>
    /// Because the write stores the flipped flag, each call swaps the order again: starting from
    /// false, the first call puts rear first and stores true, the next puts front first.
    /// </summary>
    public static void ExportAccidentFormReportAlt()
    {
        WriteAccidentFormPdf(occurredAt, location, gSensor, memo, !rearFirst);
    }

    public static void WriteAccidentFormPdf(string occurredAtPassed, string locationPassed, string gSensorPassed, string memoPassed, bool rearFirstPassed)
    {
        occurredAt = occurredAtPassed;
        location = locationPassed;
        gSensor = gSensorPassed;
        memo = memoPassed;
        rearFirst = rearFirstPassed;
        // Identity-H with embedding lets the Korean headings render from the bundled TrueType
        // font.
        iTextSharp.text.pdf.BaseFont bf = iTextSharp.text.pdf.BaseFont.CreateFont(UnityEngine.Application.streamingAssetsPath + "/NanumBarunGothic.ttf", "Identity-H", true);
        iTextSharp.text.Font TITLEFont = new iTextSharp.text.Font(bf, 16f, iTextSharp.text.Font.NORMAL, iTextSharp.text.BaseColor.Black);
        iTextSharp.text.Font linkFont = new iTextSharp.text.Font(bf, 10f, iTextSharp.text.Font.NORMAL, iTextSharp.text.BaseColor.Blue);
        iTextSharp.text.Font BODYFont = new iTextSharp.text.Font(bf, 10f, iTextSharp.text.Font.NORMAL, iTextSharp.text.BaseColor.Black);
        // FileMode.Create overwrites any earlier report.pdf, and FileShare.None blocks other opens
        // until the stream is closed.
        System.IO.FileStream fileStream = new System.IO.FileStream(UnityEngine.Application.persistentDataPath + "/report.pdf", System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
        iTextSharp.text.Document doc = new iTextSharp.text.Document();
        iTextSharp.text.pdf.PdfWriter pdfWriter = iTextSharp.text.pdf.PdfWriter.GetInstance(doc, fileStream);
        doc.Open();
        iTextSharp.text.Paragraph title1 = new iTextSharp.text.Paragraph(TextTranslator.TranslateEscapedNewline("사고보고서"), TITLEFont);
        title1.Alignment = iTextSharp.text.Element.ALIGN_CENTER;
        doc.Add(title1);
        iTextSharp.text.Paragraph title2 = new iTextSharp.text.Paragraph("━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━", TITLEFont);
        title2.Alignment = iTextSharp.text.Element.ALIGN_CENTER;
        doc.Add(title2);
        string path1;
        string path2;
        // The flag only picks which image appears first; both files are still tried.
        if (rearFirstPassed)
        {
            path1 = UnityEngine.Application.persistentDataPath + "/rear.jpg";
            path2 = UnityEngine.Application.persistentDataPath + "/front.jpg";
        }
        else
        {
            path1 = UnityEngine.Application.persistentDataPath + "/front.jpg";
            path2 = UnityEngine.Application.persistentDataPath + "/rear.jpg";
        }
        // A missing image is skipped without error, so a report may have zero, one or two
        // pictures.
        if (System.IO.File.Exists(path1))
        {
            iTextSharp.text.Image jpg1 = iTextSharp.text.Image.GetInstance(path1);
            // Scaling keeps the aspect ratio inside 480 by 270 points, so 1920x1080 becomes
            // 480x270 and 1280x960 becomes 360x270.
            jpg1.ScaleToFit(480f, 270f);
            jpg1.Alignment = iTextSharp.text.Element.ALIGN_CENTER;
            doc.Add(jpg1);
        }
        if (System.IO.File.Exists(path2))
        {
            iTextSharp.text.Image jpg2 = iTextSharp.text.Image.GetInstance(path2);
            jpg2.ScaleToFit(480f, 270f);
            jpg2.Alignment = iTextSharp.text.Element.ALIGN_CENTER;
            doc.Add(jpg2);
        }
        int length = System.Convert.ToInt32(SceneMain.Instance().m_pMediaPlayerFront.Length);
        float depth = AviStreamIndex.GetDepthZero(length);
        float width = AviStreamIndex.GetWidthZero(length);
        float height = AviStreamIndex.GetHeightZero(length);
        // Each section is a blue numbered heading followed by its black body text.
        doc.Add(new iTextSharp.text.Paragraph("1. " + TextTranslator.TranslateEscapedNewline("발생일자") + " (yyyy/mm/dd hh:mm:ss)", linkFont));
        doc.Add(new iTextSharp.text.Paragraph(occurredAtPassed, BODYFont));
        doc.Add(new iTextSharp.text.Paragraph("2. " + TextTranslator.TranslateEscapedNewline("발생위치") + " (GPS)", linkFont));
        doc.Add(new iTextSharp.text.Paragraph(locationPassed, BODYFont));
        doc.Add(new iTextSharp.text.Paragraph("3. " + TextTranslator.TranslateEscapedNewline("G센서"), linkFont));
        doc.Add(new iTextSharp.text.Paragraph(gSensorPassed, BODYFont));
        doc.Add(new iTextSharp.text.Paragraph("4. " + TextTranslator.TranslateEscapedNewline("메모"), linkFont));
        doc.Add(new iTextSharp.text.Paragraph(memoPassed, BODYFont));
        // Closing the document finishes the PDF output into the stream, so it has to come before
        // the stream is closed.
        doc.Close();
        fileStream.Close();
    }

    /// <summary>
    /// Starts lpr and returns at once without waiting, so a failed print is not reported here.
    /// </summary>
    public static void LaunchReportPrinter(string fileLocation = "")
    {
        System.Diagnostics.Process process = new System.Diagnostics.Process();
        process.StartInfo.UseShellExecute = false;
        process.StartInfo.RedirectStandardInput = true;
        process.StartInfo.RedirectStandardOutput = true;
        process.StartInfo.FileName = "lpr";
        // Quoting keeps a persistentDataPath with spaces as one argument.
        process.StartInfo.Arguments = "\"" + UnityEngine.Application.persistentDataPath + "/report.pdf\"";
        process.StartInfo.CreateNoWindow = true;
        process.Start();
    }
}
