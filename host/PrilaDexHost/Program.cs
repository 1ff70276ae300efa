/*
 * Dispatches the first command-line argument to a static method marked with VerbAttribute and
 * returns that method's int as the process exit code. Main finds the verbs by reflection across
 * every type of the assembly, so a new verb needs only the attribute and the int Name(string[]
 * args) shape.
 */
using System;
using System.Linq;
using System.Reflection;

namespace PrilaDexHost
{
    /// <summary>Marks a static method <c>int Name(string[] args)</c> as a verb of the host.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    sealed class VerbAttribute : Attribute
    {
        public VerbAttribute(string name, string usage = "") { Name = name; Usage = usage; }
        public string Name { get; }
        public string Usage { get; }
    }

    static class Program
    {
        /// <summary>
        /// WPF windows need a single-threaded apartment on the thread that creates them, and the
        /// verbs show their screens on this main thread.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            // Private static methods are included, which is how the private verb methods of
            // JpkVerbs are found; sorting by name fixes the order of the usage list.
            var verbs = typeof(Program).Assembly.GetTypes()
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Select(m => new { Method = m, Verb = m.GetCustomAttribute<VerbAttribute>() })
                .Where(v => v.Verb != null)
                .OrderBy(v => v.Verb.Name)
                .ToList();
            // Names match exactly and case-sensitively; with no arguments nothing is chosen, and
            // the usage list is printed with exit code 0 instead of 2.
            var chosen = args.Length == 0 ? null : verbs.FirstOrDefault(v => v.Verb.Name == args[0]);
            if (chosen == null)
            {
                if (args.Length > 0) Console.Error.WriteLine("Unknown verb: " + args[0]);
                Console.WriteLine("Usage: run.sh VERB [ARGS]");
                Console.WriteLine("Verbs:");
                foreach (var v in verbs) Console.WriteLine("  " + (v.Verb.Name + " " + v.Verb.Usage).TrimEnd());
                return args.Length == 0 ? 0 : 2;
            }
            try
            {
                // The verb gets the arguments after its name; Invoke wraps anything the verb
                // throws, so the catch below unwraps it, prints the inner exception and returns 1.
                return (int)chosen.Method.Invoke(null, new object[] { args.Skip(1).ToArray() });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
                return 1;
            }
        }
    }
}
