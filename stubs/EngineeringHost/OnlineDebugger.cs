// Stand-in: the engineering program's online debugger. Its PLC holds values by variable name; the
// debug object (IOnlDebug) it advises to the online mediator (Syritia.AFMediator) of an ST view watches a group of
// them, reads and writes them. A change of a watched variable posts the view its "online values
// changed" message, which the view hands to the mediator (b.Module1.ViewOnOnlineValuesChanged).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Syritia.AFMediator;
using Syritia.Online.Services;

namespace EngineeringHost
{
    internal static unsafe class OnlineDebugger
    {
        /// <summary>
        /// The PLC's variables; IEC names are not case-sensitive.
        /// </summary>
        private static readonly Dictionary<string, object> plc = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        private static string[] group = new string[0];

        /// <summary>
        /// Set when a watched variable changed and the view has not handled the message yet.
        /// </summary>
        private static bool posted;

        private static OnlineMediator mediator;

        private static IOnlineSubscription2 subscription;

        /// <summary>
        /// online subscribe|delete|set|write|values: the subscription of the ST view and the PLC.
        /// </summary>
        public static void Online(string[] a)
        {
            switch (a[0])
            {
                case "subscribe":
                    open();
                    foreach (var variable in a.Skip(1))
                    {
                        subscription.AddItem(variable, variable);
                    }

                    if (subscription.Active)
                    {
                        subscription.ApplyChanges();
                    }
                    else
                    {
                        subscription.Active = true;
                    }

                    break;
                case "delete":
                    subscription.DeleteItem(subscription.OnlineItems.First(item => item.ItemId == a[1]).ClientHandle);
                    subscription.ApplyChanges();
                    break;
                case "set":
                    store(a[1], a[2]);
                    break;
                case "write":
                    open();
                    mediator.EndWriteVariables(mediator.BeginWriteVariables(new[] { a[1] }, new object[] { a[2] }, null, null));
                    break;
                case "values":
                    Console.WriteLine("PLC: " + string.Join(" ", plc.Select(variable => variable.Key + "=" + variable.Value)));
                    break;
            }

            // The posted message goes through the debug event object of the open ST view (b) to
            // its window; without the view, it is handled here as the view's message loop would.
            if (posted)
            {
                posted = false;
                if (mediator == StWorkbench.ViewMediator)
                {
                    StWorkbench.RefreshView();
                }
                else
                {
                    mediator.OnlineValuesChanged();
                }
            }
        }

        /// <summary>
        /// Opens the ST view online: its mediator, advised with a new debug object, and the view's
        /// subscription, whose notifications are printed.
        /// </summary>
        private static void open()
        {
            if (mediator == null)
            {
                var debugObject = (IOnlDebug*)Marshal.AllocHGlobal(sizeof(IOnlDebug));
                debugObject->CreateVariableGroupEntry = (IntPtr)(delegate*<string[], void>)&createVariableGroup;
                debugObject->ReadVariablesEntry = (IntPtr)(delegate*<string[], object[]>)&readVariables;
                debugObject->WriteVariablesEntry = (IntPtr)(delegate*<string[], object[], void>)&writeVariables;
                mediator = StWorkbench.ViewMediator ?? new OnlineMediator();
                mediator.AdviseDebugObject(debugObject);
                subscription = mediator.CreateSubscription("View");
                subscription.Notification += (s, e) => Console.WriteLine(subscription.Name + ": " + string.Join(" ", e.Notification.Values.Select(value => value.ItemId + "=" + value.Value)));
            }
        }

        /// <summary>
        /// A new group is reported to the view with its values at once.
        /// </summary>
        private static void createVariableGroup(string[] variables)
        {
            group = variables;
            posted = true;
        }

        private static object[] readVariables(string[] variables)
        {
            object value;
            return variables.Select(variable => plc.TryGetValue(variable, out value) ? value : null).ToArray();
        }

        private static void writeVariables(string[] variables, object[] values)
        {
            for (var index = 0; index < variables.Length; index++)
            {
                store(variables[index], values[index]);
            }
        }

        private static void store(string variable, object value)
        {
            object old;
            posted |= group.Contains(variable, StringComparer.OrdinalIgnoreCase) && !(plc.TryGetValue(variable, out old) && Equals(old, value));
            plc[variable] = value;
        }
    }
}
