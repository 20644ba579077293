/* Stand-in for the UniversalMediaPlayer native plugin (libUniversalMediaPlayer.so) that
 * src/VlcMediaPlayerBridge.cs imports: the UMPNative* functions over Debian's libvlc.
 * Video frames are decoded by libvlc and copied into the pixel buffer handed over by managed code, player events and
 * log lines wait in per-player queues (each getter pops, empty once read), audio samples are
 * kept as floats for the managed audio outputs. No graphics device: the render event has no
 * texture to upload to (the managed side reads the pixel buffer). */
#include <vlc/vlc.h>
#include <pthread.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MAX_PLAYERS 64
#define QUEUE_SIZE 512
#define MAX_SAMPLES (48000 * 2 * 4)

/* PlayerState numbering of src/PlayerState.cs */
enum { S_EMPTY, S_OPENING, S_BUFFERING, S_IMAGEREADY, S_PREPARED, S_PLAYING, S_PAUSED, S_STOPPED,
       S_ENDREACHED, S_ERROR, S_TIMECHANGED, S_POSITIONCHANGED, S_SNAPSHOT };

typedef struct { int state; float f; long long l; char *s; } event_t;
typedef struct { int level; char *msg; } log_t;
typedef void (*size_cb_t)(int width, int height);
typedef void (*log_cb_t)(const char *message);

typedef struct {
    pthread_mutex_t mutex;
    event_t events[QUEUE_SIZE]; int ev_head, ev_count; event_t last;
    log_t logs[QUEUE_SIZE]; int log_head, log_count; log_t last_log;
    unsigned char *pixels; int width, height, flip, frames;
    unsigned char *scratch; size_t scratch_size;
    size_cb_t size_cb;
    void *texture;
    float *samples; int sample_count; int rate, channels; char params[64];
} player_t;

static player_t players[MAX_PLAYERS];
static int player_count;
static pthread_mutex_t init_mutex = PTHREAD_MUTEX_INITIALIZER;
static log_cb_t unity_log;

static player_t *get(int id) { return (id >= 0 && id < player_count) ? &players[id] : NULL; }
static int id_of(void *opaque) { return (int)(intptr_t)opaque; }

static void push_event(int id, int state, float f, long long l, const char *s)
{
    player_t *p = get(id);
    if (!p) return;
    pthread_mutex_lock(&p->mutex);
    if (p->ev_count == QUEUE_SIZE) { /* full: the oldest event is dropped */
        free(p->events[p->ev_head].s);
        p->ev_head = (p->ev_head + 1) % QUEUE_SIZE; p->ev_count--;
    }
    event_t *e = &p->events[(p->ev_head + p->ev_count++) % QUEUE_SIZE];
    e->state = state; e->f = f; e->l = l; e->s = s ? strdup(s) : NULL;
    pthread_mutex_unlock(&p->mutex);
}

static void on_event(const libvlc_event_t *e, void *opaque)
{
    int id = id_of(opaque);
    switch (e->type) {
    case libvlc_MediaPlayerOpening: push_event(id, S_OPENING, -1, -1, NULL); break;
    case libvlc_MediaPlayerBuffering: push_event(id, S_BUFFERING, e->u.media_player_buffering.new_cache, -1, NULL); break;
    case libvlc_MediaPlayerPlaying: push_event(id, S_PLAYING, -1, -1, NULL); break;
    case libvlc_MediaPlayerPaused: push_event(id, S_PAUSED, -1, -1, NULL); break;
    case libvlc_MediaPlayerStopped: push_event(id, S_STOPPED, -1, -1, NULL); break;
    case libvlc_MediaPlayerEndReached: push_event(id, S_ENDREACHED, -1, -1, NULL); break;
    case libvlc_MediaPlayerEncounteredError: push_event(id, S_ERROR, -1, -1, NULL); break;
    case libvlc_MediaPlayerTimeChanged: push_event(id, S_TIMECHANGED, -1, e->u.media_player_time_changed.new_time, NULL); break;
    case libvlc_MediaPlayerPositionChanged: push_event(id, S_POSITIONCHANGED, e->u.media_player_position_changed.new_position, -1, NULL); break;
    case libvlc_MediaPlayerSnapshotTaken: push_event(id, S_SNAPSHOT, -1, -1, e->u.media_player_snapshot_taken.psz_filename); break;
    }
}

/* libvlc's ERROR (4) and WARNING (3) become the managed side's 3 (Error) and 4 (Warning). */
static void on_log(void *data, int level, const libvlc_log_t *ctx, const char *fmt, va_list args)
{
    player_t *p = get(id_of(data));
    char buf[1024];
    if (!p) return;
    vsnprintf(buf, sizeof buf, fmt, args);
    pthread_mutex_lock(&p->mutex);
    if (p->log_count == QUEUE_SIZE) {
        free(p->logs[p->log_head].msg);
        p->log_head = (p->log_head + 1) % QUEUE_SIZE; p->log_count--;
    }
    log_t *l = &p->logs[(p->log_head + p->log_count++) % QUEUE_SIZE];
    l->level = level == LIBVLC_ERROR ? 3 : level == LIBVLC_WARNING ? 4 : level;
    l->msg = strdup(buf);
    pthread_mutex_unlock(&p->mutex);
}

static void *video_lock(void *opaque, void **planes)
{
    player_t *p = get(id_of(opaque));
    planes[0] = p->scratch;
    return NULL;
}

/* VLC decodes into the scratch picture; each display copies it into the managed buffer (rows
 * bottom-up when flipped), so a picture shown again while paused gives the same buffer. */
static void video_display(void *opaque, void *picture)
{
    player_t *p = get(id_of(opaque));
    pthread_mutex_lock(&p->mutex);
    if (p->pixels && (size_t)p->width * 4 * p->height <= p->scratch_size) {
        size_t stride = (size_t)p->width * 4;
        if (p->flip)
            for (int y = 0; y < p->height; y++)
                memcpy(p->pixels + y * stride, p->scratch + (size_t)(p->height - 1 - y) * stride, stride);
        else
            memcpy(p->pixels, p->scratch, stride * p->height);
    }
    p->frames++;
    pthread_mutex_unlock(&p->mutex);
}

static unsigned video_format(void **opaque, char *chroma, unsigned *width, unsigned *height, unsigned *pitches, unsigned *lines)
{
    player_t *p = get(id_of(*opaque));
    size_t size = (size_t)*width * 4 * *height;
    memcpy(chroma, "RV32", 4);
    pitches[0] = *width * 4;
    lines[0] = *height;
    if (p->scratch_size < size) {
        free(p->scratch);
        p->scratch = malloc(size);
        p->scratch_size = size;
    }
    if (p->size_cb) p->size_cb((int)*width, (int)*height);
    return 1;
}

static void video_cleanup(void *opaque) { }

static int audio_setup(void **opaque, char *format, unsigned *rate, unsigned *channels)
{
    player_t *p = get(id_of(*opaque));
    memcpy(format, "FL32", 4);
    if (p->rate > 0) *rate = p->rate;
    if (p->channels > 0) *channels = p->channels;
    p->rate = *rate; p->channels = *channels;
    snprintf(p->params, sizeof p->params, "%d@%d", p->rate, p->channels);
    return 0;
}

static void audio_play(void *data, const void *samples, unsigned count, int64_t pts)
{
    player_t *p = get(id_of(data));
    int n = (int)count * (p->channels > 0 ? p->channels : 2);
    pthread_mutex_lock(&p->mutex);
    if (!p->samples) p->samples = malloc(sizeof(float) * MAX_SAMPLES);
    if (p->sample_count + n > MAX_SAMPLES) p->sample_count = 0; /* nobody reads: start over */
    memcpy(p->samples + p->sample_count, samples, sizeof(float) * n);
    p->sample_count += n;
    pthread_mutex_unlock(&p->mutex);
}

static void render_event(int event_id) { }

int UMPNativeInit(void)
{
    pthread_mutex_lock(&init_mutex);
    int id = player_count < MAX_PLAYERS ? player_count++ : -1;
    pthread_mutex_unlock(&init_mutex);
    if (id < 0) { if (unity_log) unity_log("UniversalMediaPlayer: too many players"); return -1; }
    memset(&players[id], 0, sizeof(player_t));
    pthread_mutex_init(&players[id].mutex, NULL);
    return id;
}

void UMPNativeSetUnityLogMessageCallback(log_cb_t callback) { unity_log = callback; }
void *UMPNativeMediaPlayerEventCallback(void) { return (void *)on_event; }
void *UMPNativeGetLogMessageCallback(void) { return (void *)on_log; }
void *UMPNativeGetVideoLockCallback(void) { return (void *)video_lock; }
void *UMPNativeGetVideoDisplayCallback(void) { return (void *)video_display; }
void *UMPNativeGetVideoFormatCallback(void) { return (void *)video_format; }
void *UMPNativeGetVideoCleanupCallback(void) { return (void *)video_cleanup; }
void *UMPNativeGetAudioSetupCallback(void) { return (void *)audio_setup; }
void *UMPNativeGetAudioPlayCallback(void) { return (void *)audio_play; }
void *UMPNativeGetUnityRenderCallback(void) { return (void *)render_event; }
void UMPNativeDirectRender(int id) { render_event(id); }
void UMPNativeUpdateIndex(int id) { }

void UMPNativeSetPixelsVerticalFlip(int id, int flip) { player_t *p = get(id); if (p) p->flip = flip; }
void UMPNativeSetBufferSizeCallback(int id, size_cb_t cb) { player_t *p = get(id); if (p) p->size_cb = cb; }
void UMPNativeSetTexture(int id, void *texture) { player_t *p = get(id); if (p) p->texture = texture; }

void UMPNativeSetPixelsBuffer(int id, unsigned char *buffer, int width, int height)
{
    player_t *p = get(id);
    if (!p) return;
    pthread_mutex_lock(&p->mutex);
    p->pixels = buffer; p->width = width; p->height = height;
    pthread_mutex_unlock(&p->mutex);
}

/* The program releases before every resize and binds a new buffer only when the size changed, and
 * keeps its buffer across a stop; so the bound buffer stays until SetPixelsBuffer replaces it (no
 * picture is displayed between a stop or a format change and the next binding). */
void UMPNativePixelsBufferRelease(int id) { (void)id; }
void *UMPNativeGetPixelsBuffer(int id) { player_t *p = get(id); return p ? p->pixels : NULL; }
void *UMPNativeGetPixeslBuffer(int id) { return UMPNativeGetPixelsBuffer(id); }
int UMPNativeGetFramesCounter(int id) { player_t *p = get(id); return p ? p->frames : 0; }
void UMPNativeUpdateFramesCounter(int id, int value) { player_t *p = get(id); if (p) p->frames = value; }

/* Pops the oldest event; the value getters below describe it until the next pop. */
int UMPNativeGetState(int id)
{
    player_t *p = get(id);
    if (!p) return S_EMPTY;
    pthread_mutex_lock(&p->mutex);
    free(p->last.s);
    if (p->ev_count > 0) {
        p->last = p->events[p->ev_head];
        p->ev_head = (p->ev_head + 1) % QUEUE_SIZE; p->ev_count--;
    } else {
        p->last.state = S_EMPTY; p->last.f = -1; p->last.l = -1; p->last.s = NULL;
    }
    pthread_mutex_unlock(&p->mutex);
    return p->last.state;
}

float UMPNativeGetStateFloatValue(int id) { player_t *p = get(id); return p ? p->last.f : -1; }
long long UMPNativeGetStateLongValue(int id) { player_t *p = get(id); return p ? p->last.l : -1; }
const char *UMPNativeGetStateStringValue(int id) { player_t *p = get(id); return p ? p->last.s : NULL; }

/* Pops the oldest log line (NULL when none); UMPNativeGetLogLevel gives its level. */
const char *UMPNativeGetLogMessage(int id)
{
    player_t *p = get(id);
    if (!p) return NULL;
    pthread_mutex_lock(&p->mutex);
    free(p->last_log.msg);
    p->last_log.msg = NULL; p->last_log.level = -1;
    if (p->log_count > 0) {
        p->last_log = p->logs[p->log_head];
        p->log_head = (p->log_head + 1) % QUEUE_SIZE; p->log_count--;
    }
    pthread_mutex_unlock(&p->mutex);
    return p->last_log.msg;
}

int UMPNativeGetLogLevel(int id) { player_t *p = get(id); return p ? p->last_log.level : -1; }

void UMPNativeSetAudioParams(int id, int frequency, int channels)
{
    player_t *p = get(id);
    if (!p) return;
    p->rate = frequency; p->channels = channels;
    snprintf(p->params, sizeof p->params, "%d@%d", frequency, channels);
}

/* "rate<sep>channels" of the current audio format. */
const char *UMPNativeGetAudioParams(int id, char separator)
{
    player_t *p = get(id);
    if (!p) return NULL;
    snprintf(p->params, sizeof p->params, "%d%c%d", p->rate, separator, p->channels);
    return p->params;
}

int UMPNativeGetAudioChannels(int id) { player_t *p = get(id); return p ? p->channels : 0; }

/* With no buffer, returns how many samples wait; else copies up to length floats (format 0). */
int UMPNativeGetAudioSamples(int id, float *buffer, int length, int format)
{
    player_t *p = get(id);
    if (!p) return 0;
    pthread_mutex_lock(&p->mutex);
    int n = p->sample_count;
    if (buffer && length > 0) {
        n = length < n ? length : n;
        memcpy(buffer, p->samples, sizeof(float) * n);
    }
    pthread_mutex_unlock(&p->mutex);
    return n;
}

/* Drops the first count samples; 0 (or more than held) drops them all. */
int UMPNativeClearAudioSamples(int id, int count)
{
    player_t *p = get(id);
    if (!p) return 0;
    pthread_mutex_lock(&p->mutex);
    if (count <= 0 || count >= p->sample_count) p->sample_count = 0;
    else {
        memmove(p->samples, p->samples + count, sizeof(float) * (p->sample_count - count));
        p->sample_count -= count;
    }
    pthread_mutex_unlock(&p->mutex);
    return 1;
}
