/* Stand-in for the maker's native DecoderLib.dll (DEC_* entry points) that XTile's Decoder,
 * AudioCapture and FilterMgr and PanoramaView's Decoder call through DllImport, for running under
 * Mono on Linux. The work is handed to FFmpeg's libavcodec / libswscale (Debian's libavcodec-dev,
 * libswscale-dev): the codec is read from the stream itself (H.264, H.265 or JPEG), frames come
 * out as 32-bit BGRA pixels. No hardware (CUDA) decoder is there, so none is ever creatable.
 * Audio: G.711 mu-law / A-law, IMA ADPCM and G.726 are decoded, G.711 encoded (talk).
 * Decoders made by DEC_CreateVideo2 / DEC_CreateVideoEx2 take frames that begin with the 20-byte
 * chunk head (FrameHead); DEC_CreateVideo's take the coded bytes alone. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <libavcodec/avcodec.h>
#include <libavutil/imgutils.h>
#include <libswscale/swscale.h>

#define CHUNK_HEAD 20
#define E_NO_PICTURE 4128
#define E_FAIL 65535

typedef struct {
    int audio;                 /* 0 video, 1 audio */
    int chunk;                 /* frames carry the 20-byte head */
    int type;                  /* audio type code (4096..) */
    int bilinear;
    int encode;
    AVCodecContext *ctx;
    AVFrame *frame;
    AVPacket *pkt;
    int have_picture;
} Dec;

static Dec *dec_new(int audio, int chunk, int type)
{
    Dec *d = calloc(1, sizeof(Dec));
    if (!d) return NULL;
    d->audio = audio;
    d->chunk = chunk;
    d->type = type;
    d->frame = av_frame_alloc();
    d->pkt = av_packet_alloc();
    return d;
}

/* The codec of an elementary stream, from its first bytes. */
static enum AVCodecID sniff_video(const uint8_t *p, int len)
{
    int i;
    if (len >= 2 && p[0] == 0xFF && p[1] == 0xD8) return AV_CODEC_ID_MJPEG;
    for (i = 0; i + 3 < len; i++) {
        if (p[i] == 0 && p[i + 1] == 0 && p[i + 2] == 1) {
            uint8_t b = p[i + 3];
            int t265 = (b >> 1) & 0x3F, t264 = b & 0x1F;
            if ((b & 0x81) == 0 && t265 >= 32 && t265 <= 34) return AV_CODEC_ID_HEVC;   /* VPS/SPS/PPS */
            if (t264 == 7 || t264 == 8 || t264 == 5) return AV_CODEC_ID_H264;             /* SPS/PPS/IDR */
            if ((b & 0x81) == 0 && (t265 == 19 || t265 == 20)) return AV_CODEC_ID_HEVC;   /* IDR */
            i += 2;
        }
    }
    return AV_CODEC_ID_NONE;
}

static int open_codec(Dec *d, enum AVCodecID id, int sample_rate, int bit_rate, int encode)
{
    const AVCodec *c = encode ? avcodec_find_encoder(id) : avcodec_find_decoder(id);
    if (!c) return -1;
    d->ctx = avcodec_alloc_context3(c);
    if (!d->ctx) return -1;
    if (d->audio) {
        d->ctx->sample_rate = sample_rate > 0 ? sample_rate : 8000;
#if LIBAVCODEC_VERSION_MAJOR >= 60 || (LIBAVCODEC_VERSION_MAJOR == 59 && LIBAVCODEC_VERSION_MINOR >= 24)
        av_channel_layout_default(&d->ctx->ch_layout, 1);
#else
        d->ctx->channels = 1;
#endif
        d->ctx->bit_rate = bit_rate;
        if (id == AV_CODEC_ID_ADPCM_G726) d->ctx->bits_per_coded_sample = bit_rate > 0 ? bit_rate / 8000 : 4;
        if (encode) d->ctx->sample_fmt = AV_SAMPLE_FMT_S16;
    } else {
        d->ctx->flags |= AV_CODEC_FLAG_LOW_DELAY;
        d->ctx->thread_count = 1;
    }
    if (avcodec_open2(d->ctx, c, NULL) < 0) {
        avcodec_free_context(&d->ctx);
        return -1;
    }
    d->encode = encode;
    return 0;
}

static void *create_video(int chunk, const uint8_t *in, int len)
{
    Dec *d = dec_new(0, chunk, 0);
    (void)in; (void)len;   /* the codec is read from the first frame pushed */
    return d;
}

void *DEC_CreateVideo(int nDecType, int nWidth, int nHeight, int nFourCC, const uint8_t *pInBuf, int nInLength)
{
    (void)nDecType; (void)nWidth; (void)nHeight; (void)nFourCC;
    return create_video(0, pInBuf, nInLength);
}

void *DEC_CreateVideo2(int nDecType, int nWidth, int nHeight, int nFourCC, const uint8_t *pInBuf, int nInLength, int *bUseHwAccel)
{
    (void)nDecType; (void)nWidth; (void)nHeight; (void)nFourCC;
    if (bUseHwAccel) *bUseHwAccel = 0;
    return create_video(1, pInBuf, nInLength);
}

void *DEC_CreateVideoEx2(int nDecType, int nWidth, int nHeight, int nFourCC, const uint8_t *pInBuf, int nInLength,
                         const char *camId, int camIdLength, unsigned nProfile, int *bUseHwAccel)
{
    (void)camId; (void)camIdLength; (void)nProfile;
    return DEC_CreateVideo2(nDecType, nWidth, nHeight, nFourCC, pInBuf, nInLength, bUseHwAccel);
}

void DEC_Release(void *h)
{
    Dec *d = h;
    if (!d) return;
    if (d->ctx) avcodec_free_context(&d->ctx);
    av_frame_free(&d->frame);
    av_packet_free(&d->pkt);
    free(d);
}

int DEC_PushVideo(void *h, const uint8_t *pInBuf, int nInLength, int nFrameType, int bDeinterlaced, int bDeblocking)
{
    Dec *d = h;
    int ret;
    (void)nFrameType; (void)bDeinterlaced; (void)bDeblocking;
    if (!d || d->audio || !pInBuf) return E_FAIL;
    if (d->chunk) {
        if (nInLength <= CHUNK_HEAD) return E_FAIL;
        pInBuf += CHUNK_HEAD;
        nInLength -= CHUNK_HEAD;
    }
    if (!d->ctx) {
        enum AVCodecID id = sniff_video(pInBuf, nInLength);
        if (id == AV_CODEC_ID_NONE || open_codec(d, id, 0, 0, 0) < 0) return E_FAIL;
    }
    if (av_new_packet(d->pkt, nInLength) < 0) return E_FAIL;
    memcpy(d->pkt->data, pInBuf, nInLength);
    ret = avcodec_send_packet(d->ctx, d->pkt);
    av_packet_unref(d->pkt);
    if (ret < 0 && ret != AVERROR(EAGAIN)) return E_FAIL;
    /* keep the newest picture the decoder gives */
    for (;;) {
        AVFrame *f = av_frame_alloc();
        if (avcodec_receive_frame(d->ctx, f) < 0) { av_frame_free(&f); break; }
        av_frame_unref(d->frame);
        av_frame_move_ref(d->frame, f);
        av_frame_free(&f);
        d->have_picture = 1;
    }
    return 0;
}

static enum AVPixelFormat out_format(int fourcc)
{
    switch (fourcc) {
    case 0x32315659: return AV_PIX_FMT_YUV420P;   /* 'YV12' read as I420 order here */
    case 0x3231564E: return AV_PIX_FMT_NV12;      /* 'NV12' */
    default: return AV_PIX_FMT_BGRA;              /* 'BGRA' and 0: 32-bit, as A8R8G8B8 */
    }
}

int DEC_GetVideo(void *h, int nPitch, uint8_t *pOutBuf, int nDevide, int bDeinterlaced, int *pnOutLength, int nFourCC)
{
    Dec *d = h;
    struct SwsContext *sws;
    int w, hgt, lines[4] = {0};
    uint8_t *planes[4] = {0};
    enum AVPixelFormat fmt = out_format(nFourCC);
    (void)bDeinterlaced;
    if (!d || d->audio || !pOutBuf) return E_FAIL;
    if (!d->have_picture) return E_NO_PICTURE;
    if (nDevide < 1) nDevide = 1;
    w = d->frame->width / nDevide;
    hgt = d->frame->height / nDevide;
    if (fmt == AV_PIX_FMT_BGRA) {
        if (nPitch < w * 4) return E_FAIL;
        planes[0] = pOutBuf;
        lines[0] = nPitch;
    } else {
        av_image_fill_arrays(planes, lines, pOutBuf, fmt, w, hgt, 1);
    }
    sws = sws_getContext(d->frame->width, d->frame->height, d->frame->format, w, hgt, fmt,
                         d->bilinear ? SWS_BILINEAR : SWS_POINT, NULL, NULL, NULL);
    if (!sws) return E_FAIL;
    sws_scale(sws, (const uint8_t *const *)d->frame->data, d->frame->linesize, 0, d->frame->height, planes, lines);
    sws_freeContext(sws);
    if (pnOutLength) *pnOutLength = fmt == AV_PIX_FMT_BGRA ? nPitch * hgt : av_image_get_buffer_size(fmt, w, hgt, 1);
    return 0;
}

int DEC_UseBilinearScaler(void *h, int nUseBilinear)
{
    Dec *d = h;
    if (!d) return E_FAIL;
    d->bilinear = nUseBilinear;
    return 0;
}

/* No hardware decoder: none can be made. */
void DEC_SetMaxCUDACount(int nMaxCount) { (void)nMaxCount; }

int DEC_GetCreatableCUDACount(int nDecType, int *nCreatedCount)
{
    (void)nDecType;
    if (nCreatedCount) *nCreatedCount = 0;
    return 0;
}

/* Scales a 32-bit image down by nDevide (filters hand tiles a smaller picture). */
int DEC_ImageScale(const uint8_t *pInBuf, int nInLength, int nInPitch, uint8_t *pOutBuf, int nOutLength, int nOutPitch,
                   int nWidth, int nHeight, int nDevide, int nFourCC)
{
    struct SwsContext *sws;
    int w, hgt;
    const uint8_t *src[4] = {pInBuf};
    uint8_t *dst[4] = {pOutBuf};
    int sl[4] = {nInPitch}, dl[4] = {nOutPitch};
    (void)nFourCC;
    if (!pInBuf || !pOutBuf || nWidth <= 0 || nHeight <= 0) return E_FAIL;
    if (nDevide < 1) nDevide = 1;
    w = nWidth / nDevide;
    hgt = nHeight / nDevide;
    if (nInPitch * nHeight > nInLength || nOutPitch * hgt > nOutLength || nOutPitch < w * 4) return E_FAIL;
    sws = sws_getContext(nWidth, nHeight, AV_PIX_FMT_BGRA, w, hgt, AV_PIX_FMT_BGRA, SWS_BILINEAR, NULL, NULL, NULL);
    if (!sws) return E_FAIL;
    sws_scale(sws, src, sl, 0, nHeight, dst, dl);
    sws_freeContext(sws);
    return 0;
}

/* Audio type codes as the talk path numbers them (AudioCapture). */
static enum AVCodecID audio_codec(int type)
{
    switch (type) {
    case 4097: return AV_CODEC_ID_PCM_MULAW;
    case 4098: return AV_CODEC_ID_ADPCM_IMA_WAV;
    case 4102: return AV_CODEC_ID_ADPCM_G726;
    case 4103: return AV_CODEC_ID_PCM_ALAW;
    default: return AV_CODEC_ID_NONE;
    }
}

void *DEC_CreateAudio(int nDecType)
{
    if (audio_codec(nDecType) == AV_CODEC_ID_NONE) return NULL;
    return dec_new(1, 0, nDecType);
}

static int16_t to_s16(const AVFrame *f, int i, int ch, int channels)
{
    switch (f->format) {
    case AV_SAMPLE_FMT_S16: return ((const int16_t *)f->data[0])[i * channels + ch];
    case AV_SAMPLE_FMT_S16P: return ((const int16_t *)f->data[ch])[i];
    case AV_SAMPLE_FMT_FLT: { float v = ((const float *)f->data[0])[i * channels + ch]; return (int16_t)(v > 1 ? 32767 : v < -1 ? -32768 : v * 32767); }
    case AV_SAMPLE_FMT_FLTP: { float v = ((const float *)f->data[ch])[i]; return (int16_t)(v > 1 ? 32767 : v < -1 ? -32768 : v * 32767); }
    default: return 0;
    }
}

static int frame_channels(const AVFrame *f)
{
#if LIBAVCODEC_VERSION_MAJOR >= 60 || (LIBAVCODEC_VERSION_MAJOR == 59 && LIBAVCODEC_VERSION_MINOR >= 24)
    return f->ch_layout.nb_channels > 0 ? f->ch_layout.nb_channels : 1;
#else
    return f->channels > 0 ? f->channels : 1;
#endif
}

/* Coded audio in, 16-bit PCM out. */
int DEC_DecodeAudio(void *h, int nKbps, int nHz, const uint8_t *pInBuf, int nInLength, uint8_t *pOutBuf, int *pnOutLength)
{
    Dec *d = h;
    int out = 0, cap = pnOutLength ? *pnOutLength : 0;
    if (!d || !d->audio || !pInBuf || !pOutBuf) return E_FAIL;
    if (!d->ctx && open_codec(d, audio_codec(d->type), nHz, nKbps * 1000, 0) < 0) return E_FAIL;
    if (d->encode) return E_FAIL;
    if (av_new_packet(d->pkt, nInLength) < 0) return E_FAIL;
    memcpy(d->pkt->data, pInBuf, nInLength);
    if (avcodec_send_packet(d->ctx, d->pkt) < 0) { av_packet_unref(d->pkt); return E_FAIL; }
    av_packet_unref(d->pkt);
    while (avcodec_receive_frame(d->ctx, d->frame) >= 0) {
        int ch = frame_channels(d->frame), i, c;
        for (i = 0; i < d->frame->nb_samples; i++)
            for (c = 0; c < ch; c++) {
                if (cap > 0 && out + 2 > cap) break;
                int16_t s = to_s16(d->frame, i, c, ch);
                memcpy(pOutBuf + out, &s, 2);
                out += 2;
            }
        av_frame_unref(d->frame);
    }
    if (pnOutLength) *pnOutLength = out;
    return 0;
}

/* 16-bit mono PCM in, coded audio out (G.711 mu-law / A-law). */
int DEC_EncodeAudio(void *h, const uint8_t *pInBuf, int nInLength, uint8_t *pOutBuf, int *pnOutLength)
{
    Dec *d = h;
    AVFrame *f;
    int out = 0, cap = pnOutLength ? *pnOutLength : 0, samples = nInLength / 2;
    if (!d || !d->audio || !pInBuf || !pOutBuf || samples <= 0) return E_FAIL;
    if (!d->ctx && open_codec(d, audio_codec(d->type), 8000, 64000, 1) < 0) return E_FAIL;
    if (!d->encode) return E_FAIL;
    f = av_frame_alloc();
    f->nb_samples = samples;
    f->format = AV_SAMPLE_FMT_S16;
    f->sample_rate = d->ctx->sample_rate;
#if LIBAVCODEC_VERSION_MAJOR >= 60 || (LIBAVCODEC_VERSION_MAJOR == 59 && LIBAVCODEC_VERSION_MINOR >= 24)
    av_channel_layout_copy(&f->ch_layout, &d->ctx->ch_layout);
#else
    f->channels = 1;
#endif
    if (av_frame_get_buffer(f, 0) < 0) { av_frame_free(&f); return E_FAIL; }
    memcpy(f->data[0], pInBuf, samples * 2);
    if (avcodec_send_frame(d->ctx, f) < 0) { av_frame_free(&f); return E_FAIL; }
    av_frame_free(&f);
    while (avcodec_receive_packet(d->ctx, d->pkt) >= 0) {
        int n = d->pkt->size;
        if (cap > 0 && out + n > cap) n = cap - out;
        memcpy(pOutBuf + out, d->pkt->data, n);
        out += n;
        av_packet_unref(d->pkt);
    }
    if (pnOutLength) *pnOutLength = out;
    return 0;
}
