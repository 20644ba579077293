/*
 * Renders PDF pages through the native FPDF_RenderPageBitmap call into a reusable native bitmap,
 * copies the pixels into a managed byte buffer, optionally blends colored rectangles over them,
 * and returns the result as raw bytes, a new or existing Texture2D, or a PanelModel wrapper. Every
 * rendering path ends in RenderPixelBytesWithSettings, which keeps the native bitmap and the byte
 * buffer as instance state and reuses them while sizes allow. Each instance adds a library
 * reference when constructed and releases it once on dispose or finalization. The static helpers
 * create a temporary instance and dispose it with a using block.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public class PdfRenderer2 : IDisposable {
    /// <summary>
    /// Bit values OR-ed together into the flags argument of RenderPageBitmap.
    /// </summary>
    const int AnnotationsFlag = 0x00000001;
    const int LcdTextFlag = 0x00000002;
    const int GrayscaleFlag = 0x00000008;
    const int ReverseByteOrderFlag = 0x00000010;
    const int PrintingFlag = 0x00000800;
    const int NoSmoothTextFlag = 0x00001000;
    const int NoSmoothPathFlag = 0x00004000;

    [Serializable]
    public class RenderSettings {
        public bool renderAnnotations;
        public bool optimizeTextForLCDDisplay;
        public bool grayscale;
        public bool renderForPrinting;
        public bool disableSmoothText;
        public bool disableSmoothPath;

        public static RenderSettings defaultRenderSettings {
            // Returns a fresh instance with every option false, so no caller can change a shared
            // default.
            get { return new RenderSettings(); }
        }

        /// <summary>
        /// Builds the native flags word from the options. With defaults the result is 0x10; with
        /// grayscale and renderForPrinting set it is 0x10 | 0x08 | 0x800 = 0x818.
        /// </summary>
        public int BuildRenderFlagsTwelfth() {
            // Reverse byte order is always included so the buffer is read later as r, g, b, a per
            // pixel, matching RGBA32.
            int flags = ReverseByteOrderFlag;
            if (renderAnnotations) {
                flags |= AnnotationsFlag;
            }
            if (optimizeTextForLCDDisplay) {
                flags |= LcdTextFlag;
            }
            if (grayscale) {
                flags |= GrayscaleFlag;
            }
            if (renderForPrinting) {
                flags |= PrintingFlag;
            }
            if (disableSmoothText) {
                flags |= NoSmoothTextFlag;
            }
            if (disableSmoothPath) {
                flags |= NoSmoothPathFlag;
            }
            return flags;
        }
    }

    // IDisposable Dispose pattern

    bool disposed;
    /// <summary>
    /// Native bitmap, reused between renders of the same size and replaced when the size changes.
    /// </summary>
    PdfBitmap pdf;
    /// <summary>
    /// Pixel copy returned to callers; it only grows, so it can be longer than width * height * 4.
    /// </summary>
    byte[] backingBuffer;

    public PdfRenderer2() {
        PdfLibrary.AddReference2("PDFRenderer");
    }

    /// <summary>
    /// The native bitmap wrapper is disposed only on the explicit Dispose path, not from the
    /// finalizer.
    /// </summary>
    protected virtual void DisposeCore(bool disposing) {
        if (!disposed) {
            if (disposing) {
                if (pdf != null) {
                    pdf.Dispose();
                }
                pdf = null;
            }

            // Runs on both the Dispose and finalizer paths; the disposed flag keeps the reference
            // release to one call per instance.
            PdfLibrary.ReleaseReference6("PDFRenderer");

            disposed = true;
        }
    }

    public void Dispose() {
        DisposeCore(true);
        GC.SuppressFinalize(this);
    }

    ~PdfRenderer2() {
        DisposeCore(false);
    }

    [DllImport("pdfrenderer", EntryPoint = "FPDF_RenderPageBitmap")]
    static extern void RenderPageBitmap(IntPtr hBitmap, IntPtr page, int start_x, int start_y, int size_x, int size_y,
        int rotate, int flags);

    // Render to texture

    public Texture2D CreateArgbTextureFromPage(PdfPage page) {
        // The page size at scale 1 is truncated to whole pixels for the texture size.
        return CreateArgbTexture(page, (int) page.GetPageSizeCached(1f).x, (int) page.GetPageSizeCached(1f).y, null,
            RenderSettings.defaultRenderSettings);
    }

    public Texture2D CreateArgbTextureSized(PdfPage page, int width, int height) {
        return CreateArgbTexture(page, width, height, null, RenderSettings.defaultRenderSettings);
    }

    public Texture2D CreateArgbTextureWithRects(PdfPage page, int width, int height,
        ColoredRectProvider backgroundColorModifier) {
        return CreateArgbTexture(page, width, height, backgroundColorModifier, RenderSettings.defaultRenderSettings);
    }

    public Texture2D CreateArgbTexture(PdfPage page, int width, int height, ColoredRectProvider backgroundColorModifier,
        RenderSettings settings) {
        var texture = new Texture2D(width, height, TextureFormat.RGBA32, false);
        DrawPageIntoTextureFull(page, texture, backgroundColorModifier, settings);
        return texture;
    }

    /// <summary>
    /// The temporary renderer is disposed before returning, but the texture holds its own pixel
    /// data after loading, so Value stays usable.
    /// </summary>
    public static PanelModel<Texture2D> RenderZoomedTextureResult(PdfPage page, float scale = 1f) {
        var returnObject = new PanelModel<Texture2D>();
        using (var renderer = new PdfRenderer2()) {
            returnObject.Active = true;
            returnObject.Enabled = true;
            returnObject.Locked = true;
            var normSize = page.GetPageSizeCached(scale);
            returnObject.Value = renderer.CreateArgbTextureSized(page, (int) normSize.x, (int) normSize.y);
        }
        return returnObject;
    }

    public static PanelModel<Texture2D> RenderSizedTextureResult(PdfPage page, int width, int height) {
        return RenderVectorTextureResult(page, new Vector2(width, height));
    }

    public static PanelModel<Texture2D> RenderVectorTextureResult(PdfPage page, Vector2 size) {
        var returnObject = new PanelModel<Texture2D>();
        using (var renderer = new PdfRenderer2()) {
            returnObject.Active = true;
            returnObject.Enabled = true;
            returnObject.Locked = true;
            returnObject.Value = renderer.CreateArgbTextureSized(page, (int) size.x, (int) size.y);
        }
        return returnObject;
    }

    // Render to preallocated texture2d

    public void DrawPageIntoTextureDefault(PdfPage page, Texture2D target) {
        DrawPageIntoTextureFull(page, target, null, RenderSettings.defaultRenderSettings);
    }

    public void DrawPageIntoTextureWithRects(PdfPage page, Texture2D target, ColoredRectProvider backgroundColorModifier) {
        DrawPageIntoTextureFull(page, target, backgroundColorModifier, RenderSettings.defaultRenderSettings);
    }

    public void DrawPageIntoTextureFull(PdfPage page, Texture2D target, ColoredRectProvider backgroundColorModifier,
        RenderSettings settings) {
        var data = RenderPixelBytesWithSettings(page, target.width, target.height, backgroundColorModifier, settings);
        if (data != null) {
            // && binds tighter than ||, so this reads as the format is none of the four listed, or
            // the texture has more than one mip level; either case takes the per-pixel path.
            if (target.format != TextureFormat.RGBA32 &&
                target.format != TextureFormat.ARGB32 &&
                target.format != TextureFormat.BGRA32 &&
                target.format != (TextureFormat) 37 ||
                target.mipmapCount > 1) {
                // Repacks the bytes four at a time into Color32 so SetPixels32 can convert to the
                // target's own format.
                var pixels = new Color32[target.width * target.height];
                for (var n = 0; n < pixels.Length; ++n) {
                    pixels[n] = new Color32(data[n * 4], data[n * 4 + 1], data[n * 4 + 2], data[n * 4 + 3]);
                }

                target.SetPixels32(pixels);
                target.Apply();
            } else {
                // The buffer is already laid out as four bytes per pixel, so it is loaded
                // directly.
                target.LoadRawTextureData(data);
                target.Apply();
            }
        }
    }

    public static PanelModel<Texture2D> DrawPageIntoTextureNow(PdfPage page, Texture2D target) {
        var returnObject = new PanelModel<Texture2D>();
        using (var renderer = new PdfRenderer2()) {
            returnObject.Active = true;
            returnObject.Enabled = true;
            returnObject.Locked = true;
            renderer.DrawPageIntoTextureDefault(page, target);
            // Value is the same target texture passed in, now filled with the page.
            returnObject.Value = target;
        }
        return returnObject;
    }

    // Render raw rgba32

    public byte[] RenderPagePixelBytes(PdfPage page) {
        return RenderPixelBytesWithSettings(page, (int) page.GetPageSizeCached(1f).x, (int) page.GetPageSizeCached(1f).y,
            null, RenderSettings.defaultRenderSettings);
    }

    public byte[] RenderPixelBytesSized(PdfPage page, int width, int height) {
        return RenderPixelBytesWithSettings(page, width, height, null, RenderSettings.defaultRenderSettings);
    }

    public byte[] RenderPixelBytesWithRects(PdfPage page, int width, int height, ColoredRectProvider backgroundColorModifier) {
        return RenderPixelBytesWithSettings(page, width, height, backgroundColorModifier, RenderSettings.defaultRenderSettings);
    }

    public byte[] RenderPixelBytesWithSettings(PdfPage page, int width, int height,
        ColoredRectProvider backgroundColorModifier, RenderSettings settings) {
        // Creates a new native bitmap only when none exists or the requested size differs,
        // disposing the old one first.
        if (pdf == null || !pdf.IsSameSize5(width, height)) {
            if (pdf != null) {
                pdf.Dispose();
            }

            pdf = new PdfBitmap(width, height, false);
        }

        // Fills the whole bitmap before rendering so content from an earlier page cannot show
        // through.
        pdf.FillRegion1(0, 0, width, height, int.MaxValue);

        // A null settings argument falls back to the default flags.
        var flags = settings?.BuildRenderFlagsTwelfth() ?? RenderSettings.defaultRenderSettings.BuildRenderFlagsTwelfth();

        RenderPageBitmap(pdf.Handle, page.Handle, 0, 0, width, height, 0, flags);

        var result = pdf.BufferPointer1();
        // Returns null when the native bitmap yields no buffer; DrawPageIntoTextureFull then
        // leaves the texture untouched.
        if (result == IntPtr.Zero) {
            return null;
        }

        // Callers share this array; the next render overwrites it, so they must copy it if they
        // need to keep it.
        if (backingBuffer == null || backingBuffer.Length < width * height * 4) {
            backingBuffer = new byte[width * height * 4];
        }

        Marshal.Copy(result, backingBuffer, 0, width * height * 4);

        var backgroundColoredRectList = backgroundColorModifier?.GetBackgroundColoredRectList(page);
        if (backgroundColoredRectList != null && backgroundColoredRectList.Count > 0) {
            foreach (var item in backgroundColoredRectList) {
                // Each color channel becomes a byte; for example 0.5 gives (int)127.5 = 127.
                var r = (int) (item.color.r * 255.0f) & 0xff;
                var g = (int) (item.color.g * 255.0f) & 0xff;
                var b = (int) (item.color.b * 255.0f) & 0xff;
                var a = (int) (item.color.a * 255.0f) & 0xff;

                // Blend weight from the byte alpha: alpha 127 gives opacity of about 0.498, so red
                // 255 over a black pixel becomes about 127.
                var opacity = a / 255.0f;
                var remaining = 1.0f - opacity;

                // The rect is converted into pixel coordinates for the bitmap size; its height
                // comes out negative, which the loops below rely on.
                var normRect = page.RectToDeviceOrigin(item.rect, new Vector2(width, height));

                // Iterates -height rows starting at y + height. For y 100 and height -20 this
                // covers rows 80 to 99.
                for (var y = 0; y < -(int) normRect.height; ++y) {
                    for (var x = 0; x < (int) normRect.width; ++x) {
                        var offset = (((int) normRect.y + y + (int) normRect.height) * width + (int) normRect.x + x) *
                                     4;

                        var bgR = backingBuffer[offset];
                        var bgG = backingBuffer[offset + 1];
                        var bgB = backingBuffer[offset + 2];

                        backingBuffer[offset] = (byte) Mathf.Clamp(opacity * r + remaining * bgR, 0, 255);
                        backingBuffer[offset + 1] = (byte) Mathf.Clamp(opacity * g + remaining * bgG, 0, 255);
                        backingBuffer[offset + 2] = (byte) Mathf.Clamp(opacity * b + remaining * bgB, 0, 255);
                        // Blended pixels are written fully opaque whatever the rect's alpha.
                        backingBuffer[offset + 3] = 255;
                    }
                }
            }
        }

        return backingBuffer;
    }
}
