using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using Xunit;

// Clips as the camera writes them, made with ffmpeg at test time.
static class TestClips
{
    /// <summary>
    /// A two-track clip: MJPEG 160x120 at 10 fps, track 1 a test pattern, track 2 solid red; with
    /// <paramref name="record"/>, a '03tx' chunk a frame at the end of the movi list holding that
    /// frame's record (the index offsets stay valid).
    /// </summary>
    public static string MakeClip(string file, double seconds, Func<int, string> record = null)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        string tmp = file + ".tmp.avi";
        string args = string.Format(CultureInfo.InvariantCulture,
            "-v error -y -f lavfi -i testsrc=size=160x120:rate=10:duration={0} -f lavfi -i color=c=red:size=160x120:rate=10:duration={0} " +
            "-map 0:v -map 1:v -c:v mjpeg -q:v 3 \"{1}\"", seconds, tmp);
        using (Process p = Process.Start(new ProcessStartInfo("ffmpeg", args) { RedirectStandardError = true }))
        {
            string err = p.StandardError.ReadToEnd();
            p.WaitForExit();
            Assert.True(p.ExitCode == 0, err);
        }
        byte[] avi = File.ReadAllBytes(tmp);
        File.Delete(tmp);
        if (record == null)
        {
            File.WriteAllBytes(file, avi);
            return file;
        }
        var text = new MemoryStream();
        var w = new BinaryWriter(text);
        for (int i = 0; i < (int)(seconds * 10); i++)
        {
            byte[] r = Encoding.ASCII.GetBytes(record(i) + "\0");
            w.Write(Encoding.ASCII.GetBytes("03tx"));
            w.Write(r.Length);
            w.Write(r);
            if ((r.Length & 1) == 1) w.Write((byte)0);
        }
        int pos = 12;
        while (!(Encoding.ASCII.GetString(avi, pos, 4) == "LIST" && Encoding.ASCII.GetString(avi, pos + 8, 4) == "movi"))
        {
            int size = BitConverter.ToInt32(avi, pos + 4);
            pos += 8 + size + (size & 1);
        }
        int movi = BitConverter.ToInt32(avi, pos + 4);
        byte[] chunks = text.ToArray();
        var result = new List<byte>(avi);
        result.InsertRange(pos + 8 + movi, chunks);
        byte[] outBytes = result.ToArray();
        BitConverter.GetBytes(movi + chunks.Length).CopyTo(outBytes, pos + 4);
        BitConverter.GetBytes(BitConverter.ToInt32(avi, 4) + chunks.Length).CopyTo(outBytes, 4);
        File.WriteAllBytes(file, outBytes);
        return file;
    }
}
