// Stand-in for the WebGL page bridge of the media player (the browser-side video element that
// VideoPlayerController drives through JavaScript). There is no web page on this platform: making
// one fails as it does off WebGL, so the WebGL paths are followed through the code and not run.
// Members are the ones VideoPlayerController calls.
using System;

public class NativeWindow
{
    public NativeWindow(object owner)
    {
        throw new PlatformNotSupportedException("NativeWindow: no web page outside WebGL.");
    }

    public long BBJNCKCAMKD(object player) { return 0L; }
    public int BBMHHIIPOMN(object player) { return 0; }
    public object BCOCHMEALOC() { return null; }
    public long BFNKHDOGCNE(object player) { return 0L; }
    public int BLDKLFNPELJ(object player) { return 0; }
    public void CCCJGOOPECE(bool value, object player) { }
    public void CFCMIKKOJCF(int value, object player) { }
    public void CFPPFBMDLAP(long value, object player) { }
    public int CPKLBCNPKKL(object player) { return 0; }
    public bool DNGECDOLBOF(object player) { return false; }
    public void DNGPCOMEPIG(object player) { }
    public int DPBKKMEEKJC(object player) { return 0; }
    public void EKCHILOJFEK(object player) { }
    public PlayerState FCEKGHNMPEN() { return PlayerState.Empty; }
    public int GAAIMLNHCCO(object player) { return 0; }
    public void GBNOPFNLEAD(float value, object player) { }
    public bool HAHAOMAFPHG(object player) { return false; }
    public void HLBPGFOIPEC(string path, object player) { }
    public int IHFEJPMFJPP(object player) { return 0; }
    public int JFPDLFHPHPC(object player) { return 0; }
    public void JMJIFKBMEEJ(float value, object player) { }
    public void JOCMBLMECPD(float value, object player) { }
    public object KCBNBECEDPL() { return null; }
    public void KFLKPJFPJFC(object player) { }
    public void KGKGNELCEAL(object player) { }
    public void LBGFCAJHODA(bool value, object player) { }
    public long LDIJIAMEOBN(object player) { return 0L; }
    public bool LHNMOMONNBG(object player) { return false; }
    public bool LIPFDBKCJPI(object player) { return false; }
    public float LKJCFDONADP(object player) { return 0f; }
    public float LONDPNGKNNI(object player) { return 0f; }
    public void LPKKBBADLHG(object player) { }
    public void MMAJCDOPPOI(object player) { }
    public PlayerState NHJCHDHGKBF() { return PlayerState.Empty; }
    public object OHLHICKPFHE() { return null; }
    public bool PDFPEIIMJPC(object player) { return false; }
    public void PGHANEDDLEI(object player) { }
    public void PMDNFGJMPFG(IntPtr texture) { }
    public void POAHJCEACPO(float value, object player) { }
    public long POJLAJFFONI(object player) { return 0L; }
}
