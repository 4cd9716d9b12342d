/* Stand-in for Windows' Gdi32.dll under Mono: only BitBlt, with the same nine arguments. It hands
 * the copy on to the BitBlt that libgdiplus.so.0 exports, which copies between the handles that
 * Mono's Graphics.GetHdc gives but takes no raster operation but SRCCOPY. CAPTUREBLT only matters
 * for layered windows on Windows, so its bit is cleared and the rest is passed on. */
#include <dlfcn.h>

#define CAPTUREBLT 0x40000000

typedef int (*bitblt_fn)(void *, int, int, int, int, void *, int, int, int);

int BitBlt(void *hdcDest, int xDest, int yDest, int w, int h, void *hdcSrc, int xSrc, int ySrc, int rasterOp)
{
    static bitblt_fn gdiplus_bitblt;

    if (!gdiplus_bitblt) {
        void *gdiplus = dlopen("libgdiplus.so.0", RTLD_NOW);
        if (!gdiplus)
            return 0;
        gdiplus_bitblt = (bitblt_fn) dlsym(gdiplus, "BitBlt");
        if (!gdiplus_bitblt)
            return 0;
    }
    return gdiplus_bitblt(hdcDest, xDest, yDest, w, h, hdcSrc, xSrc, ySrc, rasterOp & ~CAPTUREBLT);
}
