/* Stand-in for the native AutoScanLib that ManagedAutoScan wraps, and for the C runtime's
 * operator new and delete that src/Module.cs calls: the real library is not to be had.
 *
 * It finds regions in 8-bit binary PGM (P5) images: a target pixel is one whose grey is below
 * 128 + fLLROffset, a region is a 4-connected group of target pixels, and its outline is its
 * bounding box. Results go back in the MSVC 32-bit layouts that Module.cs walks, so every block
 * that may land in a 4-byte slot comes from one arena mapped below 2 GiB. */
#define _GNU_SOURCE
#include <pthread.h>
#include <stdbool.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>

#define ARENA_AT   ((char *)0x10000000)
#define ARENA_SIZE ((size_t)0x10000000)

typedef struct { uint32_t next, prev; } Links;                 /* a list node's links */
typedef struct { uint32_t alloc, head, size; } List;            /* std::list */
typedef struct { uint32_t alloc; union { char buf[16]; uint32_t ptr; } bx; uint32_t size, res; } String;
typedef struct { Links links; int x, y; } PointNode;
typedef struct {
    int Size; bool Selected; int iBckRoi, ObjID, InteriorFlag, Frame, RegionNum, RegionBelongTo;
    double dProbability; List points;
} Item;
typedef struct { Links links; Item value; } ItemNode;
typedef struct {
    int iMinROISize, iAreaInfluence, iClasChoice; float fLLROffset, fNumMode; int iProcMode, iDebugFlag;
    bool bGetHoles; String TrainingFile, ImageFile; int imageDim[2];
} tagPixelLevel;
typedef struct { int iMinROISize, iSubImageSize, iClasChoice; float fLLROffset, fNumMode; int iDebugFlag; String TrainingFile; } tagSubImage;
typedef struct { int iMinROISize, iClasChoice; float fLLROffset, fNumMode; int iDebugFlag; String TrainingFile; } tagObject;

/* The scanner: CUnmanagedAutoScan in src/NativeTypes.cs has its size. */
typedef struct {
    uint32_t *feedback;      /* the CFeedback; its first 4 bytes point to its vtable */
    unsigned char *pixels;   /* the current image, NULL until one loads */
    int width, height;
    char *path;              /* where the current image came from */
    char *message;           /* the last failure */
} Scanner;

/* A 4-connected group of target or of non-target pixels, with its bounding box. */
typedef struct { int first, size, left, top, right, bottom; bool edge, target; int number; } Group;

_Static_assert(sizeof(tagPixelLevel) == 96 && sizeof(tagSubImage) == 52 && sizeof(tagObject) == 48, "tag layouts");
_Static_assert(sizeof(ItemNode) == 64 && sizeof(PointNode) == 16 && sizeof(Scanner) == 40, "node and scanner sizes");

static pthread_mutex_t arena_lock = PTHREAD_MUTEX_INITIALIZER;
static char *arena_top, *arena_end;
static size_t *freed;        /* freed blocks, each linking to the next through its first word */

static void die(const char *why)
{
    fprintf(stderr, "AutoScanLib stand-in: %s\n", why);
    abort();
}

static uint32_t low(void *p) { return (uint32_t)(uintptr_t)p; }
static void *at(uint32_t address) { return (void *)(uintptr_t)address; }

/* A zeroed block below 2 GiB; a block is its size (header included) followed by its bytes. */
void *AllocateRaw(unsigned count)
{
    size_t size = 8 + ((size_t)count + 7) / 8 * 8, *block = NULL, **link;
    if (size < 16) size = 16;
    pthread_mutex_lock(&arena_lock);
    for (link = &freed; *link; link = (size_t **)(*link + 1))
        if (**link >= size) {
            block = *link;
            *link = (size_t *)block[1];
            break;
        }
    if (!block) {
        if (!arena_top) {
            arena_top = mmap(ARENA_AT, ARENA_SIZE, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS | MAP_NORESERVE, -1, 0);
            if (arena_top == MAP_FAILED || (uintptr_t)arena_top + ARENA_SIZE > 0x80000000u) die("no arena below 2 GiB");
            arena_end = arena_top + ARENA_SIZE;
        }
        if ((size_t)(arena_end - arena_top) < size) die("the arena is full");
        block = (size_t *)arena_top;
        *block = size;
        arena_top += size;
    }
    pthread_mutex_unlock(&arena_lock);
    memset(block + 1, 0, *block - 8);
    return block + 1;
}

void FreeRaw(void *p)
{
    size_t *block = (size_t *)p - 1;
    if (!p) return;
    pthread_mutex_lock(&arena_lock);
    block[1] = (size_t)freed;
    freed = block;
    pthread_mutex_unlock(&arena_lock);
}

void *new(unsigned count) { return AllocateRaw(count); }
void delete(void *p) { FreeRaw(p); }

static void **base_table;

static void pure_virtual(void *feedback, int count) { die("pure virtual function call"); }
static void make_base_table(void) { base_table = new(sizeof(void *)); base_table[0] = (void *)pure_virtual; }

uint32_t *ConstructFeedback(uint32_t *feedback)
{
    static pthread_once_t once = PTHREAD_ONCE_INIT;
    pthread_once(&once, make_base_table);
    *feedback = low(base_table);
    return feedback;
}

/* Calls FeedResult, slot 0 of the feedback's vtable. */
static bool found(Scanner *s, int count)
{
    void **table = at(*s->feedback);
    ((void (*)(void *, int))table[0])(s->feedback, count);
    return true;
}

static bool fail(Scanner *s, char **err, const char *what, const char *name)
{
    free(s->message);
    if (asprintf(&s->message, "%s%s", what, name) < 0) die("out of memory");
    *err = s->message;
    return false;
}

static void drop_image(Scanner *s)
{
    free(s->pixels);
    free(s->path);
    s->pixels = NULL;
    s->path = NULL;
}

Scanner *ConstructScanner(Scanner *s, uint32_t *feedback)
{
    memset(s, 0, sizeof *s);
    s->feedback = feedback;
    return s;
}

void ReleaseScanner(Scanner *s) { drop_image(s); }

void DestroyScanner(Scanner *s)
{
    drop_image(s);
    free(s->message);
    s->message = NULL;
}

static const char *chars(const String *s) { return s->res >= 16 ? at(s->bx.ptr) : s->bx.buf; }

/* Makes the PGM at path the current image; on failure the old one stays. */
static bool load(Scanner *s, const char *path, char **err)
{
    FILE *f = fopen(path, "rb");
    unsigned char *pixels = NULL;
    int w, h, max;
    if (f && fscanf(f, "P5 %d %d %d", &w, &h, &max) == 3 && w > 0 && h > 0 && max < 256 && fgetc(f) != EOF) {
        pixels = malloc((size_t)w * h);
        if (fread(pixels, 1, (size_t)w * h, f) != (size_t)w * h) {
            free(pixels);
            pixels = NULL;
        }
    }
    if (f) fclose(f);
    if (!pixels) return fail(s, err, "cannot read image ", path);
    drop_image(s);
    s->pixels = pixels;
    s->width = w;
    s->height = h;
    s->path = strdup(path);
    return true;
}

static bool can_open(Scanner *s, const char *path, char **err)
{
    FILE *f = fopen(path, "rb");
    if (!f) return fail(s, err, "cannot open training file ", path);
    fclose(f);
    return true;
}

static void push_back(List *list, Links *node)
{
    Links *head = at(list->head), *last = at(head->prev);
    node->next = list->head;
    node->prev = head->prev;
    last->next = head->prev = low(node);
    list->size++;
}

/* Appends an item for g, with its bounding box clockwise from top-left as the outline. */
static void add_item(List *items, const Group *g, int classChoice, int regionNum, int belongTo, int interior)
{
    ItemNode *node = new(sizeof(ItemNode));
    Links *head = new(sizeof(PointNode));
    int corner[4][2] = {{g->left, g->top}, {g->right, g->top}, {g->right, g->bottom}, {g->left, g->bottom}};
    head->next = head->prev = low(head);
    node->value.points.head = low(head);
    for (int i = 0; i < 4; i++) {
        PointNode *point = new(sizeof(PointNode));
        point->x = corner[i][0];
        point->y = corner[i][1];
        push_back(&node->value.points, &point->links);
    }
    node->value.Size = g->size;
    node->value.ObjID = classChoice;
    node->value.InteriorFlag = interior;
    node->value.RegionNum = regionNum;
    node->value.RegionBelongTo = belongTo;
    node->value.dProbability = (double)g->size / ((g->right - g->left + 1) * (g->bottom - g->top + 1));
    push_back(items, &node->links);
}

/* Splits the current image into groups in the order of their first pixel; label gets each
 * pixel's group. */
static Group *find_groups(const Scanner *s, float offset, int *label, int *count)
{
    int w = s->width, n = 0, *queue = malloc(sizeof(int) * w * s->height);
    Group *groups = NULL;
    for (int i = 0; i < w * s->height; i++) label[i] = -1;
    for (int start = 0; start < w * s->height; start++) {
        if (label[start] >= 0) continue;
        groups = realloc(groups, sizeof(Group) * (n + 1));
        Group *g = &groups[n];
        int len = 1;
        *g = (Group){start, 0, w, s->height, -1, -1, false, s->pixels[start] < 128 + offset, 0};
        label[start] = n;
        queue[0] = start;
        for (int q = 0; q < len; q++) {
            int p = queue[q], x = p % w, y = p / w;
            int next[4] = {p - w, p + w, p - 1, p + 1};
            bool inside[4] = {y > 0, y < s->height - 1, x > 0, x < w - 1};
            g->size++;
            if (x < g->left) g->left = x;
            if (x > g->right) g->right = x;
            if (y < g->top) g->top = y;
            if (y > g->bottom) g->bottom = y;
            for (int k = 0; k < 4; k++)
                if (!inside[k]) g->edge = true;
                else if (label[next[k]] < 0 && (s->pixels[next[k]] < 128 + offset) == g->target) {
                    label[next[k]] = n;
                    queue[len++] = next[k];
                }
        }
        n++;
    }
    free(queue);
    *count = n;
    return groups;
}

/* Appends the regions of the current image (when items is set), each followed by its holes
 * when holes is set, and returns how many items that makes. A hole is a group of non-target
 * pixels off the image edge; it belongs to the region above its first pixel. */
static int add_regions(Scanner *s, List *items, float offset, int minSize, int classChoice, bool holes,
                       int *ix, int *iy, int maxSize, int maxCount)
{
    int count, regions = 0, itemCount = 0, *label = malloc(sizeof(int) * s->width * s->height);
    Group *groups = find_groups(s, offset, label, &count);
    for (int i = 0; i < count; i++) {
        Group *g = &groups[i];
        if (!g->target || g->size < minSize || (maxSize > 0 && g->size > maxSize) || (maxCount > 0 && regions == maxCount))
            continue;
        g->number = ++regions;
        itemCount++;
        if (items) add_item(items, g, classChoice, g->number, 0, 0);
        if (ix) {
            ix[regions - 1] = (g->left + g->right) / 2;
            iy[regions - 1] = (g->top + g->bottom) / 2;
        }
        for (int j = i + 1; holes && j < count; j++)
            if (!groups[j].target && !groups[j].edge && label[groups[j].first - s->width] == i) {
                add_item(items, &groups[j], classChoice, 0, g->number, 1);
                itemCount++;
            }
    }
    free(label);
    free(groups);
    return itemCount;
}

bool ScanPixelLevel(Scanner *s, tagPixelLevel tag, char **err, List *items, int *ix, int *iy, int maxSize, int maxCount)
{
    if (!load(s, chars(&tag.ImageFile), err) || !can_open(s, chars(&tag.TrainingFile), err)) return false;
    return found(s, add_regions(s, items, tag.fLLROffset, tag.iMinROISize, tag.iClasChoice, tag.bGetHoles, ix, iy, maxSize, maxCount));
}

bool ScanPixelLevelUnlimited(Scanner *s, tagPixelLevel tag, char **err, List *items)
{
    return ScanPixelLevel(s, tag, err, items, NULL, NULL, 0, 0);
}

bool ScanObject(Scanner *s, tagObject tag, char **err, List *items, int *ix, int *iy, int maxSize, int maxCount)
{
    if (!s->pixels) return fail(s, err, "no image loaded", "");
    return found(s, add_regions(s, items, tag.fLLROffset, tag.iMinROISize, tag.iClasChoice, false, ix, iy, maxSize, maxCount));
}

/* Squares of iSubImageSize, clipped at the image's right and bottom edges. */
bool ScanSubImage(Scanner *s, tagSubImage tag, char **err, List *items, int *ic, int *ix, int *iy, int nCount, int maxSize, int maxCount)
{
    int n = 0, size = tag.iSubImageSize;
    if (!s->pixels) return fail(s, err, "no image loaded", "");
    for (int top = 0; top < s->height; top += size)
        for (int left = 0; left < s->width; left += size) {
            Group g = {0, 0, left, top, left + size - 1, top + size - 1, false, true, 0};
            if (g.right >= s->width) g.right = s->width - 1;
            if (g.bottom >= s->height) g.bottom = s->height - 1;
            for (int y = top; y <= g.bottom; y++)
                for (int x = left; x <= g.right; x++) g.size += s->pixels[y * s->width + x] < 128 + tag.fLLROffset;
            if (g.size < tag.iMinROISize || (maxSize > 0 && g.size > maxSize) || (maxCount > 0 && n == maxCount)) continue;
            add_item(items, &g, tag.iClasChoice, ++n, 0, 0);
            if (n <= nCount) {
                ic[n - 1] = tag.iClasChoice;
                ix[n - 1] = left;
                iy[n - 1] = top;
            }
        }
    return found(s, n);
}

bool ScanByPath(Scanner *s, const char *path, char **err, List *items)
{
    if (!load(s, path, err)) return false;
    return found(s, add_regions(s, items, 0, 1, 0, false, NULL, NULL, 0, 0));
}

bool ScanByName(Scanner *s, const char *name, char **err, List *items)
{
    char *path;
    if (!s->path) return fail(s, err, "no image loaded", "");
    const char *slash = strrchr(s->path, '/');
    if (asprintf(&path, "%.*s%s", slash ? (int)(slash - s->path + 1) : 0, s->path, name) < 0) die("out of memory");
    bool ok = ScanByPath(s, path, err, items);
    free(path);
    return ok;
}

bool Scan(Scanner *s, const char *image, const char **trainingFiles, int count, char **err)
{
    if (!load(s, image, err)) return false;
    for (int i = 0; i < count; i++)
        if (!can_open(s, trainingFiles[i], err)) return false;
    return found(s, add_regions(s, NULL, 0, 1, 0, false, NULL, NULL, 0, 0));
}
