/*
 * Decides how a requested activity is authorized for a caller's access level. Activities fall into
 * write, admin and read groups, each needing its own minimum level, while ListProjects defers to
 * the no-password rule and anything else is fully rejected.
 */
namespace Syritia.SecurityManager	{
	public class ProjectPasswordAuthorization : IAuthorizationComponent {

		#region IAuthorizationComponent Members

		public Authorization GetAuthorization(
			RequestedActivity activity,
			AccessLevel accessLevel)
		{
			// FullReject is the default for activities not named in the switch and for callers
			// below a group's minimum level.
			Authorization auth = Authorization.FullReject;
			switch(activity) {
			case RequestedActivity.AddAccessLevel:		// these all require write-level access.
			case RequestedActivity.CloseProject:
			case RequestedActivity.DeleteProblem:
			case RequestedActivity.ModifyProblem:
			case RequestedActivity.SetAccessLevel:
			case RequestedActivity.SetProjectLabel:
			case RequestedActivity.SetProjectLockTimout:
			case RequestedActivity.SetProjectOwner:
				// The >= test relies on the numeric order of the AccessLevel values, so reordering
				// that enum would change which callers pass.
				if (accessLevel >= AccessLevel.RequiresWrite)
					auth = Authorization.AllAsksReject;
				break;
			case RequestedActivity.Clone:				// these all require full admin-level access.
			case RequestedActivity.DeleteProject:
			case RequestedActivity.FinishProject:
				if (accessLevel >= AccessLevel.RequiresAdmin)
					auth = Authorization.AllAsksReject;
				break;
			case RequestedActivity.CreateProject:		// these all require read-level access.
			case RequestedActivity.GetAccessLevel:
			case RequestedActivity.GetLabels:
			case RequestedActivity.GetProblem:
			case RequestedActivity.GetProjectOwner:
			case RequestedActivity.GetProjectLockTimout:
			case RequestedActivity.ListAccessLevels:
			case RequestedActivity.ListCommitLevels:
			case RequestedActivity.ListLabeledVersions:
			case RequestedActivity.ListProblems:
			case RequestedActivity.NewProblem:
			case RequestedActivity.OpenProject:
				if (accessLevel >= AccessLevel.RequiresRead)
					auth = Authorization.AllAsksReject;
				break;
			case RequestedActivity.ListProjects:
				// ListProjects never consults accessLevel.
				auth = Authorization.ApplyNoPasswordRule;
				break;
			}
			return auth;
		}

		#endregion
	}
}
