/*
 * Checks online values end to end in two ways: through the host process's online verbs, whose
 * printed View and PLC lines are compared, and directly against OnlineMediator and its
 * subscriptions with a debug object built in the test. That debug object holds function pointers
 * to the static methods CreateVariableGroup, ReadVariables and WriteVariables. Those methods read
 * from and record into the static fields Plc, Groups and Written, which the constructor empties
 * before each test. Unsafe code is needed for the function pointers and for passing the debug
 * object's address to AdviseDebugObject and UnadviseDebugObject.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Syritia.AFIntegration.DataAccess;
using Syritia.AFMediator;
using Syritia.Online.Services;
using Xunit;

namespace Syritia.Tests
{
    /// <summary>
    /// Online values of the ST view: OnlineMediator (Syritia.AFMediator) with DataAccessServer and OnlineSubscription
    /// (Syritia.AFIntegration), fed by the host stand-in's online debugger or by a debug object of the test.
    /// </summary>
    public unsafe class OnlineValuesTests
    {
        /// <summary>
        /// The PLC memory that ReadVariables reads, mapping a variable name to its value; a name
        /// missing here reads as null. It is static because function pointers can only target
        /// static methods, and those have no instance to read.
        /// </summary>
        private static readonly Dictionary<string, object> Plc = new Dictionary<string, object>();

        /// <summary>
        /// One entry per CreateVariableGroup call, holding the group's variable names joined by
        /// spaces.
        /// </summary>
        private static readonly List<string> Groups = new List<string>();

        /// <summary>
        /// One "name=value" entry for each variable passed to WriteVariables, in call order.
        /// </summary>
        private static readonly List<string> Written = new List<string>();

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test and keeps the
        /// static state of one test from reaching the next.
        /// </summary>
        public OnlineValuesTests()
        {
            Plc.Clear();
            Groups.Clear();
            Written.Clear();
        }

        [Fact]
        public void ActiveSubscriptionIsNotifiedOfChangedValuesUntilItsItemIsDeleted()
        {
            // Setting a before any subscription prints nothing, so five verbs give four lines. b
            // has no PLC value yet and shows as ???. Deleting a prints a view listing only b, and
            // later changes of b still notify.
            var output = Host("online set a 5", "online subscribe a b", "online set b 2", "online delete a", "online set b 3");
            Assert.Equal(new[] { "View: a=5 b=???", "View: a=5 b=2", "View: b=2", "View: b=3" }, output);
        }

        [Fact]
        public void WrittenValueReachesPlcAndNextNotification()
        {
            // The written value shows both in the next view line and in the host's PLC values.
            var output = Host("online subscribe a", "online write a 7", "online values");
            Assert.Equal(new[] { "View: a=???", "View: a=7", "PLC: a=7" }, output);
        }

        [Fact]
        public void MediatorServesDataAccessAndDebugAndWritesOnlyThroughTheAdvisedDebugObject()
        {
            var mediator = new OnlineMediator();
            // GetService answers with the mediator itself for both service interfaces and with
            // null for any other type, including a null type.
            Assert.Same(mediator, mediator.GetService(typeof(IDataAccessService2)));
            Assert.Same(mediator, mediator.GetService(typeof(IDebugService2)));
            Assert.Null(mediator.GetService(typeof(IServiceProvider)));
            Assert.Null(mediator.GetService(null));

            IOnlDebug advised = DebugObject(), other = DebugObject();
            // Advising null and unadvising a different debug object, even one built with the same
            // entries, leave the first one advised, so the write of a reaches WriteVariables.
            mediator.AdviseDebugObject(&advised);
            mediator.AdviseDebugObject(null);
            mediator.UnadviseDebugObject(&other);
            IAsyncResult completed = null;
            // The callback receives the same IAsyncResult that BeginWriteVariables returns. By the
            // time End returns, the handle is already signalled and the state has been passed
            // through.
            var write = mediator.BeginWriteVariables(new[] { "a" }, new object[] { 1 }, result => completed = result, "state");
            mediator.EndWriteVariables(write);
            Assert.Same(write, completed);
            Assert.True(write.IsCompleted && write.AsyncWaitHandle.WaitOne(0) && "state".Equals(write.AsyncState));
            // After unadvising, the write of b is not recorded. After advising again and
            // disposing, the write of c is not recorded either, so Written keeps only a=1.
            mediator.UnadviseDebugObject(&advised);
            mediator.BeginWriteVariables(new[] { "b" }, new object[] { 2 }, null, null);
            mediator.AdviseDebugObject(&advised);
            mediator.Dispose();
            mediator.BeginWriteVariables(new[] { "c" }, new object[] { 3 }, null, null);
            Assert.Equal(new[] { "a=1" }, Written);

            var server = new DataAccessServer();
            // DataAccessServer on its own does not write: ending its write throws
            // NotImplementedException.
            Assert.Throws<NotImplementedException>(() => server.EndWriteVariables(server.BeginWriteVariables(new[] { "a" }, new object[] { 1 }, null, null)));
        }

        [Fact]
        public void ActivationAppliesPendingItemsOnceAndGroupsEachVariableOnce()
        {
            var mediator = new OnlineMediator();
            var debugObject = DebugObject();
            mediator.AdviseDebugObject(&debugObject);
            var subscription = mediator.CreateSubscription("S");
            var notified = new List<string>();
            // Each notification becomes one string of name=value@handle:status entries, so a
            // single assert can check values, handles and status together.
            subscription.Notification += (s, e) => notified.Add(string.Join(" ", e.Notification.Values.Select(v => v.ItemId + "=" + v.Value + "@" + v.ClientHandle + ":" + v.StatusCode)));
            subscription.AddItem("a", "h1");
            subscription.AddItem("b", "h2");
            // a is added twice under different handles; both remain items, yet the group created
            // on activation names a only once.
            subscription.AddItem("a", "h3");
            Plc["a"] = 5;
            // A change before activation notifies nothing: only one notification arrives in the
            // whole test.
            mediator.OnlineValuesChanged();

            subscription.Active = true;
            // c is added after activation, and setting Active again applies nothing more: Groups
            // holds one group and the notification has no c.
            subscription.AddItem("c", "h4");
            subscription.Active = true;
            mediator.OnlineValuesChanged();
            Assert.Equal(new[] { "a b" }, Groups);
            // b has no PLC value, so ReadVariables returns null for it and its item shows ??? with
            // status Bad.
            Assert.Equal(new[] { "a=5@h1:Good b=???@h2:Bad a=5@h3:Good" }, notified);
        }

        [Fact]
        public void DeletionTakesEffectAtApplyChangesForTheHandleOfAnAppliedItem()
        {
            var mediator = new OnlineMediator();
            var subscription = mediator.CreateSubscription("S");
            var handle = new object();
            subscription.AddItem("a", handle);
            subscription.AddItem("b", 1);
            // a is still pending here, so this delete has no effect: after ApplyChanges both a and
            // b are online items.
            subscription.DeleteItem(handle);
            subscription.ApplyChanges();
            // FindItem receives a separately boxed 1, so items are matched by value rather than by
            // reference.
            Assert.Equal("b", subscription.FindItem(1).ItemId);

            subscription.DeleteItem(handle);
            subscription.DeleteItem(1);
            // Deletes of applied items wait for ApplyChanges, so both items are still online until
            // then.
            Assert.Equal(2, subscription.OnlineItems.Count);
            subscription.ApplyChanges();
            Assert.Empty(subscription.OnlineItems);

            subscription.Destroy();
            Assert.Empty(mediator.Subscriptions);
        }

        private static IOnlDebug DebugObject()
        {
            // Each entry is the address of a static method cast to IntPtr. The mediator calls them
            // back, so the static fields record what it asks of the PLC.
            return new IOnlDebug
            {
                CreateVariableGroupEntry = (IntPtr)(delegate*<string[], void>)&CreateVariableGroup,
                ReadVariablesEntry = (IntPtr)(delegate*<string[], object[]>)&ReadVariables,
                WriteVariablesEntry = (IntPtr)(delegate*<string[], object[], void>)&WriteVariables,
            };
        }

        private static void CreateVariableGroup(string[] variables)
        {
            Groups.Add(string.Join(" ", variables));
        }

        private static object[] ReadVariables(string[] variables)
        {
            object value;
            // Values come back in the order of the names, with null for any name that Plc does not
            // hold.
            return variables.Select(v => Plc.TryGetValue(v, out value) ? value : null).ToArray();
        }

        private static void WriteVariables(string[] variables, object[] values)
        {
            // Values are paired with names by index, so values must be at least as long as
            // variables.
            Written.AddRange(variables.Select((v, i) => v + "=" + values[i]));
        }

        /// <summary>
        /// Runs the host's verbs; returns the lines it printed.
        /// </summary>
        private static string[] Host(params string[] verbs)
        {
            // The host starts with no data folder. Empty lines are dropped, so the result has one
            // entry per printed line.
            return HostProcess.Run(null, verbs).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
