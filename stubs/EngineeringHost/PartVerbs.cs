// Stand-in (engineering program): the verbs that offer the authorization components (Syritia.SecurityManager)
// and the password manager (CydaLin) to the user and read the variable-format attributes (VariableFormatExtensions) of a
// type.
using System;
using System.Linq;
using System.Reflection;
using CydaLin;
using Syritia.SecurityManager;
using VariableFormatExtensions;

namespace EngineeringHost
{
    internal static class PartVerbs
    {
        /// <summary>
        /// The host's password manager, created at its first use.
        /// </summary>
        private static readonly Lazy<CPwdMngWrapper> passwordManager = new Lazy<CPwdMngWrapper>(() => new CPwdMngWrapper());

        /// <summary>
        /// Asks the named authorization component about an activity at a level (a name or a number).
        /// </summary>
        public static void Authorize(string[] a)
        {
            var component = (IAuthorizationComponent)Activator.CreateInstance(typeof(IAuthorizationComponent).Assembly.GetType("Syritia.SecurityManager." + a[0], true));
            Console.WriteLine(component.GetAuthorization(
                (RequestedActivity)Enum.Parse(typeof(RequestedActivity), a[1]),
                (AccessLevel)Enum.Parse(typeof(AccessLevel), a[2])));
        }

        /// <summary>
        /// Calls a method of the password manager with its bool arguments and shows the answer.
        /// </summary>
        public static void Password(string[] a)
        {
            var method = typeof(CPwdMngWrapper).GetMethods().Single(m => m.Name == a[0] && m.DeclaringType == typeof(CPwdMngWrapper) && m.Name != "Dispose");
            Console.WriteLine(method.Invoke(passwordManager.Value, a.Skip(1).Select(v => (object)bool.Parse(v)).ToArray()) ?? "Done");
        }

        /// <summary>
        /// Shows each variable-format attribute of a type of an assembly file with its value.
        /// </summary>
        public static void Formats(string[] a)
        {
            foreach (var format in Assembly.LoadFrom(a[0]).GetType(a[1], true).GetCustomAttributes(true).Where(f => f.GetType().Namespace == typeof(FeedbackAttribute).Namespace))
            {
                var value = format.GetType().GetProperties().Single(p => p.DeclaringType == format.GetType());
                Console.WriteLine(format.GetType().Name + " " + value.Name + "=" + value.GetValue(format, null));
            }
        }

        /// <summary>
        /// Releases the password manager if it was created.
        /// </summary>
        public static void Release()
        {
            if (passwordManager.IsValueCreated)
            {
                passwordManager.Value.Dispose();
            }
        }
    }
}
