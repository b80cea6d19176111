namespace Syritia.SecurityManager
{
    /// <summary>
    /// A component that decides whether an activity is allowed at a caller's access level.
    /// </summary>
    public interface IAuthorizationComponent
    {
        Authorization GetAuthorization(RequestedActivity activity, AccessLevel accessLevel);
    }

    /// <summary>
    /// The answers of both components. Nothing orders them, so each keeps its own value and a
    /// caller can tell which rule answered.
    /// </summary>
    public enum Authorization
    {
        FullReject,
        AllAsksReject,
        ApplyNoPasswordRule,
        DENY,
        PERMIT,
        NA
    }

    /// <summary>
    /// One scale of levels under both vocabularies, ascending, as the components compare them:
    /// the project levels are the user-manager levels of the same rank; SYSTEM is above ADMIN.
    /// 0 is no level.
    /// </summary>
    public enum AccessLevel
    {
        RequiresRead = 1,
        RequiresWrite = 2,
        RequiresAdmin = 3,
        VIEWER = RequiresRead,
        EDITOR = RequiresWrite,
        ADMIN = RequiresAdmin,
        SYSTEM = 4
    }

    /// <summary>
    /// The project activities (ProjectPasswordAuthorization) and the user-manager activities
    /// (UserManagerAuthorization); each component refuses the other's.
    /// </summary>
    public enum RequestedActivity
    {
        AddAccessLevel,
        CloseProject,
        DeleteProblem,
        ModifyProblem,
        SetAccessLevel,
        SetProjectLabel,
        SetProjectLockTimout,
        SetProjectOwner,
        Clone,
        DeleteProject,
        FinishProject,
        CreateProject,
        GetAccessLevel,
        GetLabels,
        GetProblem,
        GetProjectOwner,
        GetProjectLockTimout,
        ListAccessLevels,
        ListCommitLevels,
        ListLabeledVersions,
        ListProblems,
        NewProblem,
        OpenProject,
        ListProjects,
        ADD_GROUP,
        CHANGE_PASSWORD,
        ADD_USER_GROUP_MAP,
        GET_ALL_GROUPS,
        DELETE_USER,
        GET_ALL_USERS,
        GET_CURRENT_LOGGED_IN_USER,
        GET_USER_CATEGORIES,
        GET_USERS_BY_CATEGORY,
        DELETE_USER_GROUP_MAPS,
        GET_ALL_USER_GROUP_MAPS,
        CLOSE_ACTIVE_SESSION,
        DELETE_GROUP,
        GET_ALL_GROUPS_BY_USER,
        GET_ALL_USERS_BY_GROUP,
        GET_SESSIONS_BY_USER,
        GET_USERS_BY_SESSION,
        GET_ALL_SESSIONS,
        GET_GROUP_BY_NAME,
        INSERT_USER,
        LOGIN,
        LOGOUT,
        AUTHENTICATE,
        VALIDATE_SESSION
    }
}
