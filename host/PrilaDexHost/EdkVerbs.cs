using System;
using System.IO;
using PrilaDex.EDK.Definition;
using PrilaDex.eDeklaracje;
using PrilaDex.eDeklaracje.UI;
using PrilaDex.JPK.ApplicationLayer.Domain;

namespace PrilaDexHost
{
    /// <summary>
    /// The e-declarations store (032) as the accounting program calls it: eDeklaracjeUI's entry points for a
    /// register (REPO) and module, and the list screen's operations through DeclarationOperationInvoker. The
    /// part's own message boxes (the first start's question, the operations' answers) are the user's to answer.
    /// </summary>
    static class EdkVerbs
    {
        /// <summary>Runs a call as the program does, closing the module after it, and prints the result.</summary>
        static int Run(string verb, string[] args, int count, Func<IResult> call, Func<string> output = null)
        {
            if (args.Length != count)
            {
                Console.Error.WriteLine("usage: " + verb + " (see the verb list)");
                return 2;
            }
            IResult result;
            try { result = call(); }
            finally { eDeklaracjeUI.Deinitialize(); }
            Console.WriteLine(result.Success && output != null ? output() : verb + ": " + result);
            return result.Success ? 0 : 1;
        }

        [Verb("edk-init", "REPO MODULE")]
        static int Init(string[] a) => Run("edk-init", a, 2, () => eDeklaracjeUI.Initialize(a[0], a[1]));

        [Verb("edk-add", "FILE REPO MODULE")]
        static int Add(string[] a)
        {
            string id = null;
            return Run("edk-add", a, 3, () => eDeklaracjeUI.AddDeclaration(Path.GetFullPath(a[0]), a[1], a[2], out id), () => id);
        }

        [Verb("edk-add-in-place", "FILE REPO MODULE")]
        static int AddInPlace(string[] a)
        {
            string id = null;
            return Run("edk-add-in-place", a, 3, () => eDeklaracjeUI.AddDeclaration(Path.GetFullPath(a[0]), new ClientContext(a[2], a[1]), out id), () => id);
        }

        [Verb("edk-attach", "FILE GATEFOLDER REPO MODULE")]
        static int Attach(string[] a)
        {
            string id = null;
            return Run("edk-attach", a, 4, () => eDeklaracjeUI.AttachDeclaration(Path.GetFullPath(a[0]), a[1] == "" ? "" : Path.GetFullPath(a[1]), a[2], a[3], out id), () => id);
        }

        [Verb("edk-status", "NAME REPO MODULE")]
        static int Status(string[] a)
        {
            DeclarationStatus status = DeclarationStatus.Unknown;
            return Run("edk-status", a, 3, () => eDeklaracjeUI.GetDeclarationStatus(a[0], a[1], a[2], out status), () => status.ToString());
        }

        [Verb("edk-refnumber", "NAME REPO MODULE")]
        static int ReferenceNumber(string[] a)
        {
            string number = null;
            return Run("edk-refnumber", a, 3, () => eDeklaracjeUI.GetDeclarationReferenceNumber(a[0], a[1], a[2], out number), () => number ?? "(none)");
        }

        [Verb("edk-exists", "NAME REPO MODULE")]
        static int Exists(string[] a)
        {
            bool exists = false;
            return Run("edk-exists", a, 3, () => eDeklaracjeUI.DeclarationExists(a[0], a[1], a[2], out exists), () => exists ? "yes" : "no");
        }

        [Verb("edk-delete", "NAME REPO MODULE")]
        static int Delete(string[] a) => Run("edk-delete", a, 3, () => eDeklaracjeUI.DeleteDeclaration(a[0], a[1], a[2]), () => "deleted");

        /// <summary>
        /// One declaration's operation as the list screen runs it: the declaration read from the store, then
        /// DoDeclarationOperation with the host's window (none here) as owner.
        /// </summary>
        [Verb("edk-operation", "validate|sign|send|confirm|delete NAME REPO MODULE")]
        static int Operation(string[] a)
        {
            if (a.Length != 4 || Array.IndexOf(new[] { "validate", "sign", "send", "confirm", "delete" }, a[0]) < 0)
            {
                Console.Error.WriteLine("usage: edk-operation validate|sign|send|confirm|delete NAME REPO MODULE");
                return 2;
            }
            var type = (DeclarationOperationType)Enum.Parse(typeof(DeclarationOperationType), a[0], true);
            DeclarationInFiles declaration = new DeclarationInFiles();
            IDeclaration[] deleted = null;
            return Run("edk-operation", a, 4, () =>
            {
                IResult read = eDeklaracjeUI.Initialize(a[2], a[3]);
                if (read.Success) read = declaration.GetInfo(a[1], a[2], a[3]);
                return read.Success ? new DeclarationOperationInvoker().DoDeclarationOperation(null, type, new IDeclaration[] { declaration }, out deleted) : read;
            }, () => deleted != null ? "deleted" : "edk-operation " + a[0] + ": " + declaration.StatusDescription);
        }
    }
}
