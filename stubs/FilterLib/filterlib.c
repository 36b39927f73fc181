/* Stand-in for the maker's native FilterLib.dll (FLT_* defog and stabilizer, Fisheye_* and
 * Fisheye_Cynelor_* dewarping, IMV_* panomorph dewarping) that XTile's Decoder, FilterMgr, Fisheye
 * and ImmerVision call through DllImport, for running under Mono on Linux. It filters and dewarps
 * nothing: pixels pass through (a frame of another output size is scaled to it), view, lens and
 * PTZ settings are kept and read back. Results are 0 (ERR_OK) where the callers check them. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

/* Fisheye_Buffer / IMV_Buffer as XTile marshals them */
typedef struct { uint32_t width, height; int32_t ch, colorFormat; uint8_t *data; } FisheyeBuffer;
typedef struct { uint32_t frameX, frameY, width, height, frameWidth, frameHeight; uint8_t *data; } ImvBuffer;

typedef struct { int width, height; } Flt;
typedef struct {
    int view, position, maxWidth, maxHeight, cynelorView;
    float zoomMin, zoomMax;
    double ptz[16][3];
    FisheyeBuffer in, out;
    ImvBuffer imvIn, imvOut;
    unsigned filter;
} Dewarp;

/* Copies a 32-bit picture, scaling it (nearest pixel) when the sizes differ. */
static void pass_through(const uint8_t *src, int sw, int sh, int spitch, uint8_t *dst, int dw, int dh, int dpitch)
{
    int x, y;
    if (!src || !dst || sw <= 0 || sh <= 0 || dw <= 0 || dh <= 0 || src == dst) return;
    for (y = 0; y < dh; y++) {
        const uint8_t *row = src + (size_t)(y * sh / dh) * spitch;
        uint32_t *out = (uint32_t *)(dst + (size_t)y * dpitch);
        if (sw == dw) { memcpy(out, row, (size_t)dw * 4); continue; }
        for (x = 0; x < dw; x++) out[x] = ((const uint32_t *)row)[x * sw / dw];
    }
}

/* ---- defog / stabilizer ---- */
void *FLT_CreateDefog(int Width, int Height)
{
    Flt *f = calloc(1, sizeof(Flt));
    if (f) { f->width = Width; f->height = Height; }
    return f;
}
void FLT_RunDefog(void *h, uint8_t *pIn, uint8_t *pOut)
{
    Flt *f = h;
    if (f) pass_through(pIn, f->width, f->height, f->width * 4, pOut, f->width, f->height, f->width * 4);
}
void FLT_ReleaseDefog(void *h) { free(h); }
void *FLT_CreateStabilizer(int Width, int Height) { return FLT_CreateDefog(Width, Height); }
int FLT_RunStabilizer(void *h, uint8_t *pIn, uint8_t *pOut)
{
    if (!h) return 0;
    FLT_RunDefog(h, pIn, pOut);
    return 1;   /* the output holds the (unchanged) frame */
}
void FLT_ReleaseStabilizer(void *h) { free(h); }

/* ---- Fisheye dewarping interface ---- */
void *Fisheye_CreateDewarpingInterface(void) { return calloc(1, sizeof(Dewarp)); }
void Fisheye_ReleaseDewarpingInterface(void *h) { free(h); }
void Fisheye_SetCameraMaxResolution(void *h, int Width, int Height)
{
    Dewarp *d = h;
    if (d) { d->maxWidth = Width; d->maxHeight = Height; }
}
unsigned Fisheye_SetInputParams(void *h, const FisheyeBuffer *b) { Dewarp *d = h; if (!d || !b) return 2; d->in = *b; return 0; }
unsigned Fisheye_SetOutputParams(void *h, const FisheyeBuffer *b) { Dewarp *d = h; if (!d || !b) return 2; d->out = *b; return 0; }
unsigned Fisheye_SetViewType(void *h, int View) { Dewarp *d = h; if (!d) return 2; d->view = View; return 0; }
unsigned Fisheye_GetViewType(void *h, int *View) { Dewarp *d = h; if (!d || !View) return 2; *View = d->view; return 0; }
unsigned Fisheye_SetCameraPosition(void *h, int Position) { Dewarp *d = h; if (!d) return 2; d->position = Position; return 0; }
unsigned Fisheye_SetZoomLimits(void *h, float zoomMin, float zoomMax) { Dewarp *d = h; if (!d) return 2; d->zoomMin = zoomMin; d->zoomMax = zoomMax; return 0; }
unsigned Fisheye_SetPtzPosition(void *h, int View, int index, const double *ptz)
{
    Dewarp *d = h;
    if (!d || !ptz || index < 0 || index >= 16) return 2;
    (void)View;
    memcpy(d->ptz[index], ptz, sizeof(d->ptz[index]));
    return 0;
}
unsigned Fisheye_GetPtzPosition(void *h, int View, int index, double *ptz)
{
    Dewarp *d = h;
    if (!d || !ptz || index < 0 || index >= 16) return 2;
    (void)View;
    memcpy(ptz, d->ptz[index], sizeof(d->ptz[index]));
    return 0;
}
unsigned Fisheye_Update(void *h)
{
    Dewarp *d = h;
    if (!d) return 2;
    pass_through(d->in.data, d->in.width, d->in.height, d->in.width * 4, d->out.data, d->out.width, d->out.height, d->out.width * 4);
    return 0;
}

/* ---- Cynelor fisheye engine ---- */
void *Fisheye_Cynelor_CreateFisheye(void) { return calloc(1, sizeof(Dewarp)); }
void Fisheye_Cynelor_DestroyFisheye(void *h) { free(h); }
void Fisheye_Cynelor_ChangeViewMode(void *h, int view) { Dewarp *d = h; if (d) d->cynelorView = view; }
void Fisheye_Cynelor_GetViewMode(void *h, int *view) { Dewarp *d = h; if (d && view) *view = d->cynelorView; }
void Fisheye_Cynelor_MouseEvent(void *h, int eventType, int x, int y) { (void)h; (void)eventType; (void)x; (void)y; }
int Fisheye_Cynelor_MouseWheel(void *h, int zDelta, int x, int y) { (void)zDelta; (void)x; (void)y; return h != NULL; }
int Fisheye_Cynelor_SetPtzPosition(void *h, int idx, float pan, float tilt, float zoom)
{
    Dewarp *d = h;
    if (!d || idx < 0 || idx >= 16) return 0;
    d->ptz[idx][0] = pan; d->ptz[idx][1] = tilt; d->ptz[idx][2] = zoom;
    return 1;
}
int Fisheye_Cynelor_GetPtzPosition(void *h, int idx, float *pan, float *tilt, float *zoom)
{
    Dewarp *d = h;
    if (!d || idx < 0 || idx >= 16 || !pan || !tilt || !zoom) return 0;
    *pan = (float)d->ptz[idx][0]; *tilt = (float)d->ptz[idx][1]; *zoom = (float)d->ptz[idx][2];
    return 1;
}
int Fisheye_Cynelor_DrawMemory(void *h, int nScreenWidth, int nScreenHeight, int nSrcWidth, int nSrcHeight, const uint8_t *pInput,
                               int nDstWidth, int nDstHeight, uint8_t *pOutput, int nPitch)
{
    (void)nScreenWidth; (void)nScreenHeight;
    if (!h || !pInput || !pOutput) return 0;
    pass_through(pInput, nSrcWidth, nSrcHeight, nSrcWidth * 4, pOutput, nDstWidth, nDstHeight, nPitch > 0 ? nPitch : nDstWidth * 4);
    return 1;
}

/* ---- panomorph (IMV) ---- */
void *IMV_CreateCameraInterface(void) { return calloc(1, sizeof(Dewarp)); }
intptr_t IMV_ReleaseCameraInterface(void *h) { free(h); return 0; }
intptr_t IMV_CheckCameraType(void *h, const ImvBuffer *b, unsigned rgbFormat) { (void)rgbFormat; return h && b ? 0 : 2; }
intptr_t IMV_SetVideoParams(void *h, const ImvBuffer *in, const ImvBuffer *out, unsigned colorFormat, unsigned viewType, unsigned cameraPosition)
{
    Dewarp *d = h;
    (void)colorFormat;
    if (!d || !in || !out) return 2;
    d->imvIn = *in; d->imvOut = *out; d->view = (int)viewType; d->position = (int)cameraPosition;
    return 0;
}
intptr_t IMV_SetInputVideoParams(void *h, const ImvBuffer *in) { Dewarp *d = h; if (!d || !in) return 2; d->imvIn = *in; return 0; }
intptr_t IMV_SetOutputVideoParams(void *h, const ImvBuffer *out) { Dewarp *d = h; if (!d || !out) return 2; d->imvOut = *out; return 0; }
intptr_t IMV_SetViewType(void *h, unsigned viewType) { Dewarp *d = h; if (!d) return 2; d->view = (int)viewType; return 0; }
intptr_t IMV_SetCameraPosition(void *h, unsigned pos) { Dewarp *d = h; if (!d) return 2; d->position = (int)pos; return 0; }
intptr_t IMV_SetZoomLimits(void *h, float zoomMin, float zoomMax) { Dewarp *d = h; if (!d) return 2; d->zoomMin = zoomMin; d->zoomMax = zoomMax; return 0; }
intptr_t IMV_SetFiltering(void *h, unsigned filterType) { Dewarp *d = h; if (!d) return 2; d->filter = filterType; return 0; }
intptr_t IMV_SetPosition(void *h, float pan, float tilt, float zoom, unsigned coordinates, unsigned viewIndex)
{
    Dewarp *d = h;
    (void)coordinates;
    if (!d || viewIndex >= 16) return 2;
    d->ptz[viewIndex][0] = pan; d->ptz[viewIndex][1] = tilt; d->ptz[viewIndex][2] = zoom;
    return 0;
}
intptr_t IMV_GetPosition(void *h, float *pan, float *tilt, float *zoom, unsigned viewIndex)
{
    Dewarp *d = h;
    if (!d || viewIndex >= 16 || !pan || !tilt || !zoom) return 2;
    *pan = (float)d->ptz[viewIndex][0]; *tilt = (float)d->ptz[viewIndex][1]; *zoom = (float)d->ptz[viewIndex][2];
    return 0;
}
intptr_t IMV_GetPositionFromOutputVideoPolygon(void *h, int nbPts, const int *x, const int *y, int w, int hgt, float *pan, float *tilt, float *zoom)
{
    (void)nbPts; (void)x; (void)y; (void)w; (void)hgt;
    return IMV_GetPosition(h, pan, tilt, zoom, 0);
}
int IMV_GetLensDescriptionCount(void *h) { (void)h; return 0; }   /* no lens descriptions ship with the stand-in */
intptr_t IMV_GetLensDescription(void *h, int idx, char *RPL, char *Name, int *pLenRPL, int *pLenName)
{
    (void)h; (void)idx; (void)RPL; (void)Name;
    if (pLenRPL) *pLenRPL = 0;
    if (pLenName) *pLenName = 0;
    return 3;
}
intptr_t IMV_SetLens(void *h, const char *RPL) { (void)RPL; return h ? 0 : 2; }
intptr_t IMV_Update(void *h)
{
    Dewarp *d = h;
    if (!d) return 2;
    pass_through(d->imvIn.data, d->imvIn.width, d->imvIn.height, d->imvIn.frameWidth * 4,
                 d->imvOut.data, d->imvOut.width, d->imvOut.height, d->imvOut.frameWidth * 4);
    return 0;
}
