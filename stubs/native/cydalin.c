/* Stand-in for the native password manager of CydaLin-CydaLin.dll (the C++ class CPwdMngWrapper
   that CydaLin.CPwdMngWrapper wraps), for Mono on Linux. An ELF linker reads '@' in a symbol name
   as a version, so the decorated names the imports ask for cannot be exported as they are: the
   dllentry lines of Syritia.dll.config map each decorated name to its function here.
   No password can be entered here, so every log-on and password change is refused and no level
   is ever reached; the other queries answer from the manager's state. */
#include <time.h>

enum { LEVEL_NONE, LEVEL_DEVELOPMENT = 3 };

/* Seconds after the last ResetTimer in which a log-on counts as verified. */
#define LOGON_TIMEOUT (30 * 60)

/* The managed side allocates 16 bytes (CydaLin.CPwdMng) for it. */
struct pwd_mng {
    time_t last_activity;
    int level;
    unsigned char project_open, project_pwd_data;
};

_Static_assert(sizeof(struct pwd_mng) <= 16, "CPwdMng holds 16 bytes");

void CPwdMngWrapper_Construct(struct pwd_mng *m)
{
    m->last_activity = time(NULL);
    m->level = LEVEL_NONE;
    m->project_open = 0;
    m->project_pwd_data = 0;
}

/* Ends the log-on and closes the project. */
void CPwdMngWrapper_Destruct(struct pwd_mng *m)
{
    m->level = LEVEL_NONE;
    m->project_open = 0;
}

/* Every level of this manager needs a password, so being at a level means being logged on. */
unsigned char CPwdMngWrapper_IsLoggedOn(struct pwd_mng *m)
{
    return m->level != LEVEL_NONE;
}

unsigned char CPwdMngWrapper_CurrentLevelRequiresPwd(struct pwd_mng *m)
{
    return m->level != LEVEL_NONE;
}

/* Returns FALSE: the password the log-on asks for cannot be given. */
int CPwdMngWrapper_LogOn(struct pwd_mng *m, unsigned char *verify_log_on, unsigned char allow_one_time_pwd)
{
    return 0;
}

int CPwdMngWrapper_LogOff(struct pwd_mng *m, unsigned char dialog)
{
    m->level = LEVEL_NONE;
    return 1;
}

/* Refused: the current password cannot be given. */
unsigned char CPwdMngWrapper_ChangePassword(struct pwd_mng *m)
{
    return 0;
}

void CPwdMngWrapper_ResetTimer(struct pwd_mng *m)
{
    m->last_activity = time(NULL);
}

/* Opens the new project, which takes the level configuration's password data, and logs off: the
   log-on to it is refused. */
unsigned char CPwdMngWrapper_LogOnNewProject(struct pwd_mng *m)
{
    m->project_open = 1;
    m->project_pwd_data = 1;
    m->level = LEVEL_NONE;
    return 0;
}

unsigned char CPwdMngWrapper_VerifyCurrentLogOn(struct pwd_mng *m)
{
    return m->level != LEVEL_NONE && time(NULL) - m->last_activity < LOGON_TIMEOUT;
}

unsigned char CPwdMngWrapper_IsProjectOpen(struct pwd_mng *m)
{
    return m->project_open;
}

unsigned char CPwdMngWrapper_IsDevelopmentLevel(struct pwd_mng *m)
{
    return m->level == LEVEL_DEVELOPMENT;
}

/* The level configuration protects every level, so an open project must carry password data. */
unsigned char CPwdMngWrapper_CurrentProjectIsConsistentWithPwdLevelConfiguration(struct pwd_mng *m)
{
    return !m->project_open || m->project_pwd_data;
}

unsigned char CPwdMngWrapper_CurrentProjectHasPwdData(struct pwd_mng *m)
{
    return m->project_open && m->project_pwd_data;
}

/* Only at the development level. */
unsigned char CPwdMngWrapper_CurrentProjectClearAllPwdData(struct pwd_mng *m)
{
    if (m->level != LEVEL_DEVELOPMENT)
        return 0;
    m->project_pwd_data = 0;
    return 1;
}

unsigned char CPwdMngWrapper_PrepareLevelChangeOkInternal(struct pwd_mng *m)
{
    return m->project_open;
}
