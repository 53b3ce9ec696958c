/*
 * STAND-IN for the company's native Steam wrapper "ParisSteam.dll", which is not in the tree.
 * Called through DllImport by 003_Paris/src/Engine/Steam/SteamWorks.cs (the game) and
 * 002_LocEditor/src/Paris/Engine/Steam/SteamWorks.cs (the LocEditor); only the entry points those
 * two files (and their callers) call are here.
 *
 * Steam is a sign-in, licence and store service, so this is a plain stand-in for the run:
 * - it starts, and keeps stats, achievements, leaderboard scores and cloud files in memory;
 * - every HasAPP answers NOT OWNED (the game's licence check and the DLC stay in force);
 * - it finds no lobby and no peer (nothing is sent or received, no lobby is created or joined);
 * - the LocEditor's Workshop calls share and publish files within the run.
 * Built by stubs/Stubs.csproj (gcc -shared -fPIC) and copied beside the programs that reference
 * ParisStubs, under the name .NET probes for "ParisSteam.dll" on Linux.
 *
 * Where the two callers' signatures differ (a user id as int or as 64-bit id, GetUserID and
 * GetAccountID returning int or 64-bit, GetLobbyNameFromIndex returning a pointer or an int),
 * the function takes or returns the wider type and only its low 32 bits carry meaning, which
 * serves both under the x86-64 and AArch64 calling conventions.
 */
#include <stdbool.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <pthread.h>

/* Steam values the callers rely on (EResult, leaderboard sort method, data request). */
#define EResultNone 0
#define EResultOK 1
#define EResultFileNotFound 9

#define SORT_ASCENDING 1
#define SORT_DESCENDING 2

#define FETCH_GLOBAL 0
#define FETCH_AROUND_USER 1
#define FETCH_FRIENDS 2

#define UGC_RESULTS_PER_PAGE 50

/* The account of the one local user; the user's name is the login name. */
#define LOCAL_ACCOUNT_ID 1u
/* The app id the game checks ownership of; the stand-in runs as that app (and owns nothing). */
#define PARIS_APP_ID 218820u

typedef void (*LogCallback)(int level, const char *message);

static pthread_mutex_t g_lock = PTHREAD_MUTEX_INITIALIZER;
static LogCallback g_log = NULL;
static bool g_running = false;
static bool g_statsReady = false;
static bool g_lobbyListRetrieved = false;
static bool g_lobbyJoinable = false;
static char g_personaName[128] = "";

static void Log(int level, const char *message)
{
	if (g_log != NULL)
		g_log(level, message);
}

/* ---------------------------------------------------------------- achievements and stats */

typedef struct Achievement
{
	char *name;
	struct Achievement *next;
} Achievement;

typedef struct Stat
{
	char *name;
	bool isFloat;
	int iValue;
	float fValue;
	struct Stat *next;
} Stat;

static Achievement *g_achievements = NULL;
static Stat *g_stats = NULL;

static Achievement *FindAchievement(const char *name)
{
	for (Achievement *a = g_achievements; a != NULL; a = a->next)
		if (strcmp(a->name, name) == 0)
			return a;
	return NULL;
}

/* A stat takes the type of its first use; the other type's call then fails, as with Steam. */
static Stat *GetStat(const char *name, bool isFloat)
{
	for (Stat *s = g_stats; s != NULL; s = s->next)
		if (strcmp(s->name, name) == 0)
			return s->isFloat == isFloat ? s : NULL;
	Stat *s = calloc(1, sizeof(Stat));
	s->name = strdup(name);
	s->isFloat = isFloat;
	s->next = g_stats;
	g_stats = s;
	return s;
}

/* ---------------------------------------------------------------- leaderboards */

typedef struct Entry
{
	char name[128];
	uint32_t accountID;
	int score;
	int rank;
} Entry;

typedef struct Board
{
	int id;
	char *name;
	int sortMode;
	int displayType;
	Entry *entries; /* kept in rank order */
	int count;
	struct Board *next;
} Board;

static Board *g_boards = NULL;
static Entry *g_download = NULL;
static int g_downloadCount = 0;

static Board *FindBoard(int id)
{
	for (Board *b = g_boards; b != NULL; b = b->next)
		if (b->id == id)
			return b;
	return NULL;
}

static bool Better(const Board *b, int score, int than)
{
	return b->sortMode == SORT_ASCENDING ? score < than : score > than;
}

static void Rerank(Board *b)
{
	for (int i = 1; i < b->count; i++)
	{
		Entry e = b->entries[i];
		int j = i - 1;
		while (j >= 0 && Better(b, e.score, b->entries[j].score))
		{
			b->entries[j + 1] = b->entries[j];
			j--;
		}
		b->entries[j + 1] = e;
	}
	for (int i = 0; i < b->count; i++)
		b->entries[i].rank = i + 1;
}

/* ---------------------------------------------------------------- cloud files and workshop */

typedef struct CloudFile
{
	char *name;
	unsigned char *data;
	int size;
	bool shared;
	struct CloudFile *next;
} CloudFile;

#define k_cchPublishedDocumentTitleMax 129
#define k_cchPublishedDocumentDescriptionMax 8000
#define k_cchTagListMax 1025
#define k_cchFilenameMax 260
#define k_cchPublishedFileURLMax 256

/* Same layout as SteamWorks.SteamUGCDetails_t of the LocEditor (sequential, natural alignment). */
typedef struct SteamUGCDetails_t
{
	uint64_t m_nPublishedFileId;
	int32_t m_eResult;
	int32_t m_eFileType;
	uint32_t m_nCreatorAppID;
	uint32_t m_nConsumerAppID;
	char m_rgchTitle[k_cchPublishedDocumentTitleMax];
	char m_rgchDescription[k_cchPublishedDocumentDescriptionMax];
	uint64_t m_ulSteamIDOwner;
	uint32_t m_rtimeCreated;
	uint32_t m_rtimeUpdated;
	uint32_t m_rtimeAddedToUserList;
	int32_t m_eVisibility;
	bool m_bBanned;
	bool m_bAcceptedForUse;
	bool m_bTagsTruncated;
	char m_rgchTags[k_cchTagListMax];
	uint64_t m_hFile;
	uint64_t m_hPreviewFile;
	char m_pchFileName[k_cchFilenameMax];
	int32_t m_nFileSize;
	int32_t m_nPreviewFileSize;
	char m_rgchURL[k_cchPublishedFileURLMax];
	uint32_t m_unVotesUp;
	uint32_t m_unVotesDown;
	float m_flScore;
} SteamUGCDetails_t;

typedef struct WorkshopItem
{
	SteamUGCDetails_t details;
	struct WorkshopItem *next;
} WorkshopItem;

static CloudFile *g_files = NULL;
static WorkshopItem *g_items = NULL; /* published by this user, newest first */
static uint64_t g_nextPublishedFileId = 1;
static int g_fileShareResult = EResultNone;
static int g_publishResult = EResultNone;
static uint64_t g_publishedFileId = 0;
static WorkshopItem **g_query = NULL;
static int g_queryCount = 0;
static bool g_queryHasMorePages = false;

static CloudFile *FindFile(const char *name)
{
	for (CloudFile *f = g_files; f != NULL; f = f->next)
		if (strcmp(f->name, name) == 0)
			return f;
	return NULL;
}

static void CopyText(char *dest, size_t size, const char *src)
{
	snprintf(dest, size, "%s", src != NULL ? src : "");
}

static void FillItemFiles(WorkshopItem *item, const char *file, const char *preview)
{
	CloudFile *f = FindFile(file);
	CloudFile *p = (preview != NULL && preview[0] != '\0') ? FindFile(preview) : NULL;
	CopyText(item->details.m_pchFileName, sizeof(item->details.m_pchFileName), file);
	item->details.m_nFileSize = f != NULL ? f->size : 0;
	item->details.m_nPreviewFileSize = p != NULL ? p->size : 0;
	item->details.m_hFile = item->details.m_nPublishedFileId;
	item->details.m_hPreviewFile = p != NULL ? item->details.m_nPublishedFileId : 0;
}

static void RunQuery(int page, const char *tag, bool mine)
{
	free(g_query);
	g_query = NULL;
	g_queryCount = 0;
	g_queryHasMorePages = false;
	if (!mine) /* nothing is subscribed to in the run */
		return;
	int matching = 0;
	for (WorkshopItem *i = g_items; i != NULL; i = i->next)
		if (tag == NULL || tag[0] == '\0' || strstr(i->details.m_rgchTags, tag) != NULL)
			matching++;
	int first = (page - 1) * UGC_RESULTS_PER_PAGE;
	if (page < 1 || first >= matching)
		return;
	g_query = calloc(UGC_RESULTS_PER_PAGE, sizeof(WorkshopItem *));
	int index = 0;
	for (WorkshopItem *i = g_items; i != NULL && g_queryCount < UGC_RESULTS_PER_PAGE; i = i->next)
	{
		if (tag == NULL || tag[0] == '\0' || strstr(i->details.m_rgchTags, tag) != NULL)
		{
			if (index >= first)
				g_query[g_queryCount++] = i;
			index++;
		}
	}
	g_queryHasMorePages = first + g_queryCount < matching;
}

/* ================================================================ SteamWorks */

bool ParisSteam_Init(void)
{
	pthread_mutex_lock(&g_lock);
	const char *user = getenv("USER");
	CopyText(g_personaName, sizeof(g_personaName), (user != NULL && user[0] != '\0') ? user : "Player");
	g_running = true;
	pthread_mutex_unlock(&g_lock);
	Log(1, "Steam stand-in started (in-memory stats, achievements, leaderboards and cloud; no licence, no lobby)");
	return true;
}

void ParisSteam_Shutdown(void)
{
	pthread_mutex_lock(&g_lock);
	g_running = false;
	g_statsReady = false;
	pthread_mutex_unlock(&g_lock);
	Log(1, "Steam stand-in shut down");
}

bool ParisSteam_IsSteamRunning(void)
{
	return g_running;
}

/* Every request is answered at once, so there is no callback left to run. */
void ParisSteam_RunCallbacks(void)
{
}

void ParisSteamUtils_SetLogCallback(LogCallback callback)
{
	g_log = callback;
}

uint32_t ParisSteamUtils_GetAppID(void)
{
	return PARIS_APP_ID;
}

/* The licence of the game and of every DLC: not owned, whatever the id. */
bool ParisSteamUtils_HasAPP(uint64_t appID)
{
	char message[96];
	snprintf(message, sizeof(message), "HasAPP(%llu): not owned", (unsigned long long)appID);
	Log(0, message);
	return false;
}

uint64_t ParisSteamUser_GetAccountID(void)
{
	return LOCAL_ACCOUNT_ID;
}

void ParisSteamUser_StartVoiceRecording(void)
{
	Log(0, "No voice channel without a lobby");
}

/* ---------------------------------------------------------------- friends and overlay */

const char *ParisSteamFriend_GetPersonaName(void)
{
	return g_personaName;
}

int ParisSteamFriend_GetFriendCount(void)
{
	return 0;
}

/* No friend index is valid: the name is empty and the state is Offline. */
const char *ParisSteamFriend_GetFriendPersonaName(int friendIndex)
{
	return "";
}

int ParisSteamFriend_GetFriendStatus(int friendIndex)
{
	return 0;
}

void ParisSteamFriend_ActivateOverlay(int overlayType)
{
	char message[64];
	snprintf(message, sizeof(message), "No overlay to show (type %d)", overlayType);
	Log(1, message);
}

/* ---------------------------------------------------------------- stats and achievements */

void ParisSteamStats_RequestStats(void)
{
	pthread_mutex_lock(&g_lock);
	g_statsReady = g_running;
	pthread_mutex_unlock(&g_lock);
}

bool ParisSteamStats_StatsReady(void)
{
	return g_statsReady;
}

bool ParisSteamStats_SetAchievement(const char *name)
{
	bool ok = false;
	pthread_mutex_lock(&g_lock);
	if (g_statsReady && name != NULL)
	{
		if (FindAchievement(name) == NULL)
		{
			Achievement *a = calloc(1, sizeof(Achievement));
			a->name = strdup(name);
			a->next = g_achievements;
			g_achievements = a;
		}
		ok = true;
	}
	pthread_mutex_unlock(&g_lock);
	return ok;
}

bool ParisSteamStats_AchievementDone(const char *name)
{
	pthread_mutex_lock(&g_lock);
	bool done = g_statsReady && name != NULL && FindAchievement(name) != NULL;
	pthread_mutex_unlock(&g_lock);
	return done;
}

/* There is no app configuration with display texts: the name is the API name, no description.
 * The caller's string lives only for the call, so the name is copied into the library's own buffer. */
const char *ParisSteamStat_GetAchievementName(const char *name)
{
	static __thread char displayName[256];
	CopyText(displayName, sizeof(displayName), name);
	return displayName;
}

const char *ParisSteamStat_GetAchievementDescription(const char *name)
{
	return "";
}

bool ParisSteamStats_AddStatInt(const char *name, int increment)
{
	bool ok = false;
	pthread_mutex_lock(&g_lock);
	if (g_statsReady && name != NULL)
	{
		Stat *s = GetStat(name, false);
		if (s != NULL)
		{
			s->iValue += increment;
			ok = true;
		}
	}
	pthread_mutex_unlock(&g_lock);
	return ok;
}

bool ParisSteamStats_AddStatFloat(const char *name, float increment)
{
	bool ok = false;
	pthread_mutex_lock(&g_lock);
	if (g_statsReady && name != NULL)
	{
		Stat *s = GetStat(name, true);
		if (s != NULL)
		{
			s->fValue += increment;
			ok = true;
		}
	}
	pthread_mutex_unlock(&g_lock);
	return ok;
}

/* Stats are kept for the run only; storing them is reported, nothing is sent. */
void ParisSteamStats_StoreStats(void)
{
	int count = 0;
	pthread_mutex_lock(&g_lock);
	for (Stat *s = g_stats; s != NULL; s = s->next)
		count++;
	pthread_mutex_unlock(&g_lock);
	char message[64];
	snprintf(message, sizeof(message), "Stats stored for the run (%d stats)", count);
	Log(0, message);
}

/* ---------------------------------------------------------------- leaderboards */

/* Every find, download and post is answered at once, so the boards are always ready. */
bool ParsiSteamStats_LeaderboardsReady(void)
{
	return g_running;
}

void ParsiSteamStats_FindLeaderboard(int id, const char *name, int sortMode, int displayType)
{
	pthread_mutex_lock(&g_lock);
	Board *b = FindBoard(id);
	if (b == NULL)
	{
		b = calloc(1, sizeof(Board));
		b->id = id;
		b->name = strdup(name != NULL ? name : "");
		b->next = g_boards;
		g_boards = b;
	}
	b->sortMode = sortMode;
	b->displayType = displayType;
	pthread_mutex_unlock(&g_lock);
}

/* The user's best score is kept, as Steam's "keep best" upload does. */
void ParisSteamStats_PostScore(int id, int score)
{
	pthread_mutex_lock(&g_lock);
	Board *b = FindBoard(id);
	if (b != NULL)
	{
		Entry *mine = NULL;
		for (int i = 0; i < b->count; i++)
			if (b->entries[i].accountID == LOCAL_ACCOUNT_ID)
				mine = &b->entries[i];
		if (mine == NULL)
		{
			b->entries = realloc(b->entries, (b->count + 1) * sizeof(Entry));
			mine = &b->entries[b->count++];
			mine->accountID = LOCAL_ACCOUNT_ID;
			CopyText(mine->name, sizeof(mine->name), g_personaName);
			mine->score = score;
		}
		else if (Better(b, score, mine->score))
		{
			mine->score = score;
		}
		Rerank(b);
	}
	pthread_mutex_unlock(&g_lock);
}

/* Global: ranks minRange..maxRange (ranks start at 1); around the user: ranks relative to the
 * user's (nothing if the user has no score); friends: the user and friends (there are none). */
bool ParisSteamStats_DownloadScores(int id, int fetchType, int minRange, int maxRange)
{
	pthread_mutex_lock(&g_lock);
	Board *b = FindBoard(id);
	if (b == NULL)
	{
		pthread_mutex_unlock(&g_lock);
		return false;
	}
	free(g_download);
	g_download = calloc(b->count > 0 ? b->count : 1, sizeof(Entry));
	g_downloadCount = 0;
	int myRank = 0;
	for (int i = 0; i < b->count; i++)
		if (b->entries[i].accountID == LOCAL_ACCOUNT_ID)
			myRank = b->entries[i].rank;
	for (int i = 0; i < b->count; i++)
	{
		const Entry *e = &b->entries[i];
		bool take = false;
		switch (fetchType)
		{
		case FETCH_GLOBAL:
			take = e->rank >= minRange && e->rank <= maxRange;
			break;
		case FETCH_AROUND_USER:
			take = myRank > 0 && e->rank >= myRank + minRange && e->rank <= myRank + maxRange;
			break;
		case FETCH_FRIENDS:
			take = e->accountID == LOCAL_ACCOUNT_ID;
			break;
		}
		if (take)
			g_download[g_downloadCount++] = *e;
	}
	pthread_mutex_unlock(&g_lock);
	return true;
}

int ParisSteamStats_GetScoreCount(void)
{
	return g_downloadCount;
}

int ParisSteamStats_GetScore(int index)
{
	return (index >= 0 && index < g_downloadCount) ? g_download[index].score : 0;
}

int ParisSteamStats_GetScorerRank(int index)
{
	return (index >= 0 && index < g_downloadCount) ? g_download[index].rank : 0;
}

const char *ParisSteamStats_GetScorerName(int index)
{
	return (index >= 0 && index < g_downloadCount) ? g_download[index].name : "";
}

/* ---------------------------------------------------------------- cloud storage */

bool ParisSteamCS_Write(const char *name, const void *data, int size)
{
	if (name == NULL || size < 0 || (data == NULL && size > 0))
		return false;
	pthread_mutex_lock(&g_lock);
	CloudFile *f = FindFile(name);
	if (f == NULL)
	{
		f = calloc(1, sizeof(CloudFile));
		f->name = strdup(name);
		f->next = g_files;
		g_files = f;
	}
	free(f->data);
	f->data = malloc(size > 0 ? size : 1);
	if (size > 0)
		memcpy(f->data, data, size);
	f->size = size;
	pthread_mutex_unlock(&g_lock);
	return true;
}

int ParisSteamCS_Read(const char *name, void *data, int size)
{
	int read = 0;
	pthread_mutex_lock(&g_lock);
	CloudFile *f = name != NULL ? FindFile(name) : NULL;
	if (f != NULL && data != NULL && size > 0)
	{
		read = size < f->size ? size : f->size;
		memcpy(data, f->data, read);
	}
	pthread_mutex_unlock(&g_lock);
	return read;
}

int ParisSteamCS_FileSize(const char *name)
{
	pthread_mutex_lock(&g_lock);
	CloudFile *f = name != NULL ? FindFile(name) : NULL;
	int size = f != NULL ? f->size : 0;
	pthread_mutex_unlock(&g_lock);
	return size;
}

bool ParisSteamCS_FileExists(const char *name)
{
	pthread_mutex_lock(&g_lock);
	bool exists = name != NULL && FindFile(name) != NULL;
	pthread_mutex_unlock(&g_lock);
	return exists;
}

/* ---------------------------------------------------------------- workshop (LocEditor) */

int ParisSteamCS_FileShare(const char *name)
{
	pthread_mutex_lock(&g_lock);
	CloudFile *f = name != NULL ? FindFile(name) : NULL;
	if (f != NULL)
		f->shared = true;
	g_fileShareResult = f != NULL ? EResultOK : EResultFileNotFound;
	pthread_mutex_unlock(&g_lock);
	return f != NULL;
}

int ParisSteamCS_GetFileShareResult(void)
{
	return g_fileShareResult;
}

/* A file is published only once it has been written to the cloud and shared. */
int ParisSteamCS_PublishWorkshopFile(const char *file, const char *preview, uint32_t consumerAppID,
	const char *title, const char *description, int visibility, const char *tag, int fileType)
{
	pthread_mutex_lock(&g_lock);
	CloudFile *f = file != NULL ? FindFile(file) : NULL;
	CloudFile *p = (preview != NULL && preview[0] != '\0') ? FindFile(preview) : NULL;
	if (f == NULL || !f->shared || (preview != NULL && preview[0] != '\0' && (p == NULL || !p->shared)))
	{
		g_publishResult = EResultFileNotFound;
		pthread_mutex_unlock(&g_lock);
		return 0;
	}
	WorkshopItem *item = calloc(1, sizeof(WorkshopItem));
	SteamUGCDetails_t *d = &item->details;
	d->m_nPublishedFileId = g_nextPublishedFileId++;
	d->m_eResult = EResultOK;
	d->m_eFileType = fileType;
	d->m_nCreatorAppID = PARIS_APP_ID;
	d->m_nConsumerAppID = consumerAppID;
	CopyText(d->m_rgchTitle, sizeof(d->m_rgchTitle), title);
	CopyText(d->m_rgchDescription, sizeof(d->m_rgchDescription), description);
	d->m_ulSteamIDOwner = LOCAL_ACCOUNT_ID;
	d->m_eVisibility = visibility;
	d->m_bAcceptedForUse = true;
	CopyText(d->m_rgchTags, sizeof(d->m_rgchTags), tag);
	FillItemFiles(item, file, preview);
	item->next = g_items;
	g_items = item;
	g_publishedFileId = d->m_nPublishedFileId;
	g_publishResult = EResultOK;
	pthread_mutex_unlock(&g_lock);
	return 1;
}

int ParisSteamCS_UpdatePublishedFile(uint64_t publishedFileId, const char *file, const char *preview,
	const char *title, const char *description, int visibility)
{
	int result = EResultFileNotFound;
	pthread_mutex_lock(&g_lock);
	WorkshopItem *item = g_items;
	while (item != NULL && item->details.m_nPublishedFileId != publishedFileId)
		item = item->next;
	CloudFile *f = file != NULL ? FindFile(file) : NULL;
	if (item != NULL && f != NULL && f->shared)
	{
		SteamUGCDetails_t *d = &item->details;
		CopyText(d->m_rgchTitle, sizeof(d->m_rgchTitle), title);
		CopyText(d->m_rgchDescription, sizeof(d->m_rgchDescription), description);
		d->m_eVisibility = visibility;
		d->m_rtimeUpdated++;
		FillItemFiles(item, file, preview);
		g_publishedFileId = publishedFileId;
		result = EResultOK;
	}
	pthread_mutex_unlock(&g_lock);
	return result;
}

int ParisSteamCS_GetPublishResult(void)
{
	return g_publishResult;
}

uint64_t ParisSteamCS_GetPublishedFileID(void)
{
	return g_publishedFileId;
}

/* The run has no legal agreement to accept. */
bool ParisSteamCS_RequireWorkshopAgreement(void)
{
	return false;
}

void ParisSteamCS_QuerySubscribedUGC(int page, const char *tag)
{
	pthread_mutex_lock(&g_lock);
	RunQuery(page, tag, false);
	pthread_mutex_unlock(&g_lock);
}

void ParisSteamCS_QueryMyUGC(int page, const char *tag)
{
	pthread_mutex_lock(&g_lock);
	RunQuery(page, tag, true);
	pthread_mutex_unlock(&g_lock);
}

bool ParisSteamCS_IsQueryingUGC(void)
{
	return false;
}

bool ParisSteamCS_HasMorePages(void)
{
	return g_queryHasMorePages;
}

int ParisSteamCS_GetUGCQueryCount(void)
{
	return g_queryCount;
}

void ParisSteamCS_GetUGCDetails(int index, SteamUGCDetails_t *details)
{
	if (details == NULL)
		return;
	pthread_mutex_lock(&g_lock);
	if (index >= 0 && index < g_queryCount)
		*details = g_query[index]->details;
	else
	{
		memset(details, 0, sizeof(*details));
		details->m_eResult = EResultFileNotFound;
	}
	pthread_mutex_unlock(&g_lock);
}

/* ---------------------------------------------------------------- networking: no lobby, no peer */

void ParisSteamNetworking_AddFindLobbyRule(const char *ruleName, int value, int flexible)
{
}

void ParisSteamNetworking_AddMatchMakingInfo(const char *ruleName, int value)
{
}

/* The search ends at once and finds nothing. */
void ParisSteamNetworking_FindSteamLobbies(int slotsNeeded)
{
	g_lobbyListRetrieved = true;
}

bool ParisSteamNetworking_GetHasRetrievedLobbyList(void)
{
	return g_lobbyListRetrieved;
}

int ParisSteamNetworking_GetNumberOfLobbies(void)
{
	return 0;
}

/* No lobby at any index: a null name (game) or host id 0 (LocEditor). */
const char *ParisSteamNetworking_GetLobbyNameFromIndex(int lobbyIndex)
{
	return NULL;
}

void ParisSteamNetworking_JoinSteamLobbyByIndex(int lobbyIndex)
{
	Log(2, "No lobby to join");
}

void ParisSteamNetworking_JoinSteamLobby(uint64_t lobbyID)
{
	Log(2, "No lobby to join");
}

void ParisSteamNetworking_CreateSteamLobby(int lobbyType, int maxMembers)
{
	Log(2, "No lobby can be created");
}

bool ParisSteamNetworking_GetHasCreatedNewLobby(void)
{
	return false;
}

bool ParisSteamNetworking_IsCreatingLobby(void)
{
	return false;
}

bool ParisSteamNetworking_GetIsJoiningLobby(void)
{
	return false;
}

bool ParisSteamNetworking_GetHasJoinedLobby(void)
{
	return false;
}

uint64_t ParisSteamNetworking_GetLobbyInvite(void)
{
	return 0;
}

void ParisSteamNetworking_ShowLobbyInviteOverlay(void)
{
	Log(1, "No overlay to show (lobby invite)");
}

void ParisSteamNetworking_SetIsLobbyJoinable(int joinable)
{
	g_lobbyJoinable = joinable != 0;
}

bool ParisSteamNetworking_GetIsLobbyJoinable(void)
{
	return g_lobbyJoinable;
}

void ParisSteamNetworking_LaunchGame(void)
{
}

void ParisSteamNetworking_InviteUserToLobby(int friendIndex)
{
}

bool ParisSteamNetworking_IsConnected(void)
{
	return false;
}

bool ParisSteamNetworking_IsHost(void)
{
	return false;
}

int ParisSteamNetworking_GetFirstLocalNetGamerId(void)
{
	return (int)LOCAL_ACCOUNT_ID;
}

int ParisSteamNetworking_GetRemoteUserCount(void)
{
	return 0;
}

/* No remote user at any index. */
uint64_t ParisSteamNetworking_GetUserID(int user)
{
	return 0;
}

/* No peer: nothing is sent (0) and nothing is received (0 bytes). */
int ParisSteamNetworking_SendPacketAll(const void *buffer, int size)
{
	return 0;
}

int ParisSteamNetworking_SendPacket(uint64_t userID, const void *buffer, int size)
{
	return 0;
}

int ParisSteamNetworking_ReceivePacket(void *buffer, int size, void *senderID)
{
	return 0;
}

void ParisSteamNetworking_KickPlayer(uint64_t userID)
{
}

void ParisSteamNetworking_Disconnect(void)
{
}

bool ParisSteamNetworking_IsPlayerStillInGame(uint64_t userID)
{
	return false;
}
