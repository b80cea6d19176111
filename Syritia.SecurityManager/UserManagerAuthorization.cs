/*
 * Decides whether an access level may perform a requested user-management activity. Each activity
 * is grouped with others that share a minimum level, and the answer is PERMIT only when the
 * caller's level meets that group's check. VALIDATE_SESSION gets NA whatever the level, and
 * activities not listed get DENY.
 */
using System.Runtime.Remoting;
using Syritia.SecurityManager;

namespace Syritia.SecurityManager
{
    public class UserManagerAuthorization : IAuthorizationComponent
    {
        #region IAuthorizationComponent Members

        public Authorization GetAuthorization(RequestedActivity activity, AccessLevel accessLevel)
        {
            // Starting from DENY means that both a failed level check and an unlisted activity
            // fall through to DENY without further assignment.
            Authorization levelAuthorization = Authorization.DENY;
            switch (activity)
            {
                case RequestedActivity.CHANGE_PASSWORD:
                case RequestedActivity.GET_ALL_GROUPS:
                    // The >= comparisons rely on the declared order of AccessLevel values. For
                    // example, DELETE_USER asked with VIEWER is permitted only if VIEWER orders at
                    // or above EDITOR.
                    if (accessLevel >= AccessLevel.VIEWER)
                    {
                        levelAuthorization = Authorization.PERMIT;
                    }
                    break;
                case RequestedActivity.DELETE_USER:
                case RequestedActivity.GET_ALL_USERS:
                case RequestedActivity.GET_CURRENT_LOGGED_IN_USER:
                case RequestedActivity.GET_USER_CATEGORIES:
                case RequestedActivity.GET_USERS_BY_CATEGORY:
                case RequestedActivity.ADD_USER_GROUP_MAP:
                case RequestedActivity.DELETE_USER_GROUP_MAPS:
                case RequestedActivity.GET_ALL_USER_GROUP_MAPS:
                    if (accessLevel >= AccessLevel.EDITOR)
                    {
                        levelAuthorization = Authorization.PERMIT;
                    }
                    break;
                case RequestedActivity.CLOSE_ACTIVE_SESSION:
                case RequestedActivity.ADD_GROUP:
                case RequestedActivity.DELETE_GROUP:
                case RequestedActivity.GET_ALL_GROUPS_BY_USER:
                case RequestedActivity.GET_ALL_USERS_BY_GROUP:
                case RequestedActivity.GET_SESSIONS_BY_USER:
                case RequestedActivity.GET_USERS_BY_SESSION:
                case RequestedActivity.GET_ALL_SESSIONS:
                case RequestedActivity.GET_GROUP_BY_NAME:
                case RequestedActivity.INSERT_USER:
                    if (accessLevel >= AccessLevel.ADMIN)
                    {
                        levelAuthorization = Authorization.PERMIT;
                    }
                    break;
                case RequestedActivity.LOGIN:
                case RequestedActivity.LOGOUT:
                case RequestedActivity.AUTHENTICATE:
                    // This check uses equality rather than a threshold, so only SYSTEM itself
                    // passes, whatever other levels order above it.
                    if (accessLevel == AccessLevel.SYSTEM)
                    {
                        levelAuthorization = Authorization.PERMIT;
                    }
                    break;
                case RequestedActivity.VALIDATE_SESSION:
                    // NA is returned for every access level, so the level check is skipped for
                    // this activity.
                    levelAuthorization = Authorization.NA;
                    break;
                default:
                    break;
            }
            return levelAuthorization;
        }

        #endregion
    }
}
