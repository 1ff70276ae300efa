using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PrilaDex.EDK.UI;
using PrilaDex.EDK.UI.ViewModels;
using PrilaDex.eDeklaracje;
using PrilaDex.eDeklaracje.UI;
using PrilaDex.JPK.ApplicationLayer.Domain;
using Xunit;
using static PrilaDex.Tests.EDKCryptoTests;

namespace PrilaDex.Tests
{
    /// <summary>
    /// 031 PrilaDex.EDK.UI: the list's view model, without WPF, over 032's store (its settings and declarations
    /// as eDeklaracjeTests make them). The program sets a DeclarationViewModel over its client context as the
    /// control's DataContext, and the control refreshes it when loaded. Mono has no WPF: the WPF names that the
    /// view model holds come from stubs/WpfPlaceholders, and the operations, whose commands take the grid, are
    /// reached at the private member that they hand the grid's selected rows to.
    /// </summary>
    [Collection("e-declarations store")]
    public class EDKUITests
    {
        const string Repo = eDeklaracjeTests.Repo, Module = eDeklaracjeTests.Module;
        readonly eDeklaracjeTests store;

        static EDKUITests() => WpfPlaceholders.Wpf.Install();

        public EDKUITests(EdkStore store) => this.store = new eDeklaracjeTests(store);

        /// <summary>The list as the control opens it, refreshed until the part has found the store's folders.</summary>
        static DeclarationViewModel List(int count)
        {
            var model = new DeclarationViewModel(new ClientContext(Module, Repo));
            var watch = Stopwatch.StartNew();
            do
            {
                model.RefreshCommand.Execute(null);
                while (model.IsBusy) Thread.Sleep(20);
            }
            while (model.Declarations.Count < count && watch.Elapsed.TotalSeconds < 10 && Sleep());
            return model;
        }

        static bool Sleep() { Thread.Sleep(100); return true; }

        static string[] Rows(DeclarationViewModel model) =>
            model.Declarations.OrderBy(d => d.Name).Select(d => d.Name + ": " + d.State + "|" + d.Signed + "|" + d.Sent).ToArray();

        string Invalid(string name)
        {
            Assert.True(eDeklaracjeUI.AddDeclaration(store.Declaration(name, nip: "52600000AB"), Repo, Module, out string id).Success);
            return id;
        }

        static void Operation(DeclarationViewModel model, DeclarationOperationType type, params string[] names)
        {
            var rows = model.Declarations.Where(d => names.Contains(d.Name)).ToArray();
            var unexpected = new List<string>();
            // The user says yes to the question, and goes on past a declaration that fails.
            WithDialogs(() => typeof(DeclarationViewModel).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
                    .Single(m => m.Name == "DoDeclarationOperation" && m.GetParameters()[0].ParameterType == typeof(DeclarationWraper[])).Invoke(model, new object[] { rows, type }),
                box => All(box).OfType<Button>().First(b => b.Text == "Yes" || b.Text == "OK").PerformClick(), unexpected, f => true);
        }

        [Fact]
        public void Refresh_ListsTheStoresDeclarations_WithTheirStates()
        {
            foreach (string name in new[] { "PIT-11", "CIT-8" })
                store.Add(name);
            Invalid("VAT-7");
            foreach (string id in new[] { "PIT-11", "VAT-7" })
            {
                var declaration = new DeclarationInFiles();
                Assert.True(declaration.GetInfo(id, Repo, Module).Success);
                Assert.True(declaration.Validate().Success);
            }
            string file = store.Confirmed("VAT-UE", out string gate);
            Assert.True(eDeklaracjeUI.AttachDeclaration(file, gate, Repo, Module, out _).Success);

            var model = List(4);

            Assert.Equal(new[] { "CIT-8: ||", "PIT-11: Poprawna||", "VAT-7: Niepoprawna||", "VAT-UE: Potwierdzona|OK|OK - BRAMKA TESTOWA" }, Rows(model));
            Assert.Equal(4, model.DeclarationsCount);
        }

        [Fact]
        public void Verify_ValidatesTheSelectedRows_WithTheBatchsProgress()
        {
            store.Add("PIT-11");
            store.Add("CIT-8");
            Invalid("VAT-7");
            var model = List(3);

            Operation(model, DeclarationOperationType.Validate, "PIT-11", "VAT-7");

            Assert.Equal(new[] { "CIT-8: ||", "PIT-11: Poprawna||", "VAT-7: Niepoprawna||" }, Rows(model));
            Assert.Equal(100, model.Progress);
            Assert.StartsWith("Czas wykonania: ", model.Status);
        }

        [Fact]
        public void Delete_TakesTheDeletedRowsOutOfTheList_NotOneThatWasRefused()
        {
            string file = store.Confirmed("VAT-7K", out string gate);
            Assert.True(eDeklaracjeUI.AttachDeclaration(file, gate, Repo, Module, out _).Success);
            store.Add("VAT-7");
            store.Add("PIT-37");
            var model = List(3);

            Operation(model, DeclarationOperationType.Delete, "VAT-7K", "VAT-7");

            Assert.Equal(new[] { "PIT-37", "VAT-7K" }, model.Declarations.Select(d => d.Name).OrderBy(n => n));
            Assert.True(eDeklaracjeUI.DeclarationExists("VAT-7", Repo, Module, out bool exists).Success);
            Assert.False(exists);
        }
    }
}
