/*
 * Checks the answers of two authorization components for each requested activity at five access
 * levels. It also checks the fixed answers of the password manager wrapper, including that it
 * refuses a log-on.
 */
using System;
using System.Linq;
using CydaLin;
using Syritia.SecurityManager;
using Xunit;

namespace Syritia.Tests
{
    public class SecurityTests
    {
        /// <summary>
        /// No level, then read (viewer), write (editor), admin and system.
        /// </summary>
        private static readonly AccessLevel[] Levels = { 0, AccessLevel.RequiresRead, AccessLevel.RequiresWrite, AccessLevel.RequiresAdmin, AccessLevel.SYSTEM };

        [Theory]
        [InlineData(typeof(ProjectPasswordAuthorization), RequestedActivity.OpenProject, "FullReject AllAsksReject AllAsksReject AllAsksReject AllAsksReject")]
        [InlineData(typeof(ProjectPasswordAuthorization), RequestedActivity.CloseProject, "FullReject FullReject AllAsksReject AllAsksReject AllAsksReject")]
        [InlineData(typeof(ProjectPasswordAuthorization), RequestedActivity.Clone, "FullReject FullReject FullReject AllAsksReject AllAsksReject")]
        [InlineData(typeof(ProjectPasswordAuthorization), RequestedActivity.ListProjects, "ApplyNoPasswordRule ApplyNoPasswordRule ApplyNoPasswordRule ApplyNoPasswordRule ApplyNoPasswordRule")]
        [InlineData(typeof(ProjectPasswordAuthorization), RequestedActivity.LOGIN, "FullReject FullReject FullReject FullReject FullReject")]
        [InlineData(typeof(UserManagerAuthorization), RequestedActivity.GET_ALL_GROUPS, "DENY PERMIT PERMIT PERMIT PERMIT")]
        [InlineData(typeof(UserManagerAuthorization), RequestedActivity.DELETE_USER, "DENY DENY PERMIT PERMIT PERMIT")]
        [InlineData(typeof(UserManagerAuthorization), RequestedActivity.ADD_USER_GROUP_MAP, "DENY DENY PERMIT PERMIT PERMIT")]
        [InlineData(typeof(UserManagerAuthorization), RequestedActivity.ADD_GROUP, "DENY DENY DENY PERMIT PERMIT")]
        [InlineData(typeof(UserManagerAuthorization), RequestedActivity.INSERT_USER, "DENY DENY DENY PERMIT PERMIT")]
        [InlineData(typeof(UserManagerAuthorization), RequestedActivity.LOGIN, "DENY DENY DENY DENY PERMIT")]
        [InlineData(typeof(UserManagerAuthorization), RequestedActivity.VALIDATE_SESSION, "NA NA NA NA NA")]
        [InlineData(typeof(UserManagerAuthorization), RequestedActivity.OpenProject, "DENY DENY DENY DENY DENY")]
        public void ComponentAnswersEachActivityGroupByLevel(Type component, RequestedActivity activity, string expected)
        {
            // Both components are built through their parameterless constructor.
            var authorization = (IAuthorizationComponent)Activator.CreateInstance(component);

            // ProjectPasswordAuthorization answers FullReject, AllAsksReject or
            // ApplyNoPasswordRule, and UserManagerAuthorization answers DENY, PERMIT or NA. For
            // DELETE_USER, no level and read get DENY, while write and above get PERMIT.
            Assert.Equal(expected, string.Join(" ", Levels.Select(l => authorization.GetAuthorization(activity, l))));
        }

        [Fact]
        public void PasswordManagerRefusesLogOnAndAnswersFromItsState()
        {
            var manager = new CPwdMngWrapper();
            // LogOn returns 0 and leaves the manager logged off, with no project open.
            Assert.Equal(0, manager.LogOn(true, true));
            Assert.False(manager.IsLoggedOn());
            Assert.False(manager.IsProjectOpen());

            // LogOnNewProject returns false but still opens a project, and that project has
            // password data.
            Assert.False(manager.LogOnNewProject());
            Assert.True(manager.IsProjectOpen());
            Assert.True(manager.CurrentProjectHasPwdData());
            Assert.False(manager.CurrentProjectClearAllPwdData());
            Assert.False(manager.ChangePassword());
            // LogOff returns 1. Afterwards nothing reports a log-on, while the project keeps its
            // password data.
            Assert.Equal(1, manager.LogOff(false));
            Assert.False(manager.IsLoggedOn() || manager.CurrentLevelRequiresPwd() || manager.VerifyCurrentLogOn());
            Assert.True(manager.CurrentProjectHasPwdData());

            manager.Dispose();
            // A second Dispose does not throw.
            manager.Dispose();
        }
    }
}
