/*
 * Drives WizardViewModel through TestWizard, whose three pages are Start, Account and Summary.
 * Only Account may be skipped. Start can also be given background work and a NextDoClose value.
 * Every page writes its Initialize and Save calls to one shared log, so a test can check the path
 * taken from the order of entries. The same page class, with its Email property, is used to read
 * validation errors through IDataErrorInfo. A small Settings class shows what DeepCopy shares.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using PrilaDex.Common.Styles.Generic.Commons;
using PrilaDex.Common.Styles.Generic.Validations;
using PrilaDex.Common.Styles.Generic.ViewModels;
using Xunit;

namespace PrilaDex.Tests
{
    /// <summary>
    /// 006 PrilaDex.Common.Styles.Generic: the logic that runs without WPF (Mono has none): the wizard's
    /// page flow as the WPF parts build their wizards (POCO view models through ViewModelSource), the
    /// e-mail validation as a view reads it, and XmlSerialization.DeepCopy.
    /// </summary>
    public class CommonStylesGenericTests
    {
        /// <summary>
        /// The generated subclass implements IDataErrorInfo from the data annotations, which the
        /// e-mail test casts to. Email is virtual so the generated class can override it.
        /// </summary>
        [POCOViewModel(ImplementIDataErrorInfo = true)]
        public class TestPage : WizardPageViewModel
        {
            private readonly string title;
            private readonly List<string> log;
            private readonly bool canSkip;
            private readonly Func<bool> work;
            private readonly bool? nextDoClose;

            public TestPage(string title, List<string> log, bool canSkip, Func<bool> work, bool? nextDoClose) : base(null, true)
            {
                this.title = title;
                this.log = log;
                this.canSkip = canSkip;
                this.work = work;
                this.nextDoClose = nextDoClose;
            }

            /// <summary>
            /// The wizard reads these overrides to decide skipping and closing; each is fixed when
            /// the page is made.
            /// </summary>
            public override string Title => title;
            public override bool CanSkip => canSkip;
            public override bool? NextDoClose => nextDoClose;

            [EmailAddress]
            public virtual string Email { get; set; }

            /// <summary>
            /// The log shows Initialize runs when a page is entered, Back included, and Save runs
            /// only when Next leaves or finishes a page.
            /// </summary>
            protected override void Initialize() => log.Add("init " + title);

            protected override void Save() => log.Add("save " + title);

            /// <summary>
            /// The page's work function, which may be null, is handed back through func, and the
            /// message is set either way. A null function lets Next go on without running any work.
            /// </summary>
            protected override void NextBackgroundOperation(ref Func<bool> func, ref string msg)
            {
                func = work;
                msg = "working on " + title;
            }
        }

        public class TestWizard : WizardViewModel
        {
            public TestWizard(List<string> log, Func<bool> work = null, bool? firstNextDoClose = null) : base(null)
            {
                // Each page is built through ViewModelSource, so the wizard holds the generated
                // subclasses. Only Start gets the work and the NextDoClose value.
                Pages = new ObservableCollection<WizardPageViewModel>(new WizardPageViewModel[]
                {
                    ViewModelSource.Create(() => new TestPage("Start", log, false, work, firstNextDoClose)),
                    ViewModelSource.Create(() => new TestPage("Account", log, true, null, null)),
                    ViewModelSource.Create(() => new TestPage("Summary", log, false, null, null)),
                });
                // Init runs after Pages is set, because it enters the first page; that is why the
                // log opens with "init Start".
                Init();
            }
        }

        public class Settings
        {
            public string Name { get; set; }
            public List<string> Users { get; set; }
        }

        [Fact]
        public async Task Wizard_NextBackSkip_GoThroughThePages_AndNextOnTheLastPageFinishes()
        {
            var log = new List<string>();
            var wizard = ViewModelSource.Create(() => new TestWizard(log, null, null));
            var changed = new List<string>();
            ((INotifyPropertyChanged)wizard).PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            Assert.Equal("Start", wizard.CurrentPage.Title);
            Assert.Equal("Next", wizard.Pages[0].NextButtonText);
            Assert.Equal("Finish", wizard.Pages[2].NextButtonText);
            Assert.False(wizard.CanBack());

            await wizard.Next();
            Assert.Equal("Account", wizard.CurrentPage.Title);
            Assert.Contains("CurrentPage", changed);
            Assert.True(wizard.CanBack());

            wizard.Back();
            Assert.Equal("Start", wizard.CurrentPage.Title);
            Assert.False(wizard.CanSkip());

            await wizard.Next();
            Assert.True(wizard.CanSkip());
            wizard.Skip();
            Assert.Equal("Summary", wizard.CurrentPage.Title);
            Assert.False(wizard.CanSkip());
            // DialogResult stays null until the wizard ends.
            Assert.Null(wizard.DialogResult);

            await wizard.Next();
            Assert.True(wizard.DialogResult);
            Assert.False(wizard.CanNext());
            Assert.Equal(new[] { "init Start", "save Start", "init Account", "init Start", "save Start", "init Account", "init Summary", "save Summary" }, log);
        }

        [Fact]
        public async Task Wizard_Next_GoesOnOnlyWhenTheBackgroundWorkSucceeds()
        {
            var log = new List<string>();
            bool succeed = false;
            bool busyWhileWorking = false;
            TestWizard wizard = null;
            // The lambda reads the wizard variable when it runs, after the assignment below, so it
            // can record IsBusy during the work.
            Func<bool> work = () =>
            {
                busyWhileWorking = wizard.IsBusy;
                return succeed;
            };
            wizard = ViewModelSource.Create(() => new TestWizard(log, work, null));

            // The work returns false here: the wizard stays on Start, Save is not called, and
            // IsBusy is false again after the await.
            await wizard.Next();
            Assert.True(busyWhileWorking);
            Assert.False(wizard.IsBusy);
            Assert.Equal("Start", wizard.CurrentPage.Title);
            Assert.DoesNotContain("save Start", log);

            succeed = true;
            await wizard.Next();
            Assert.Equal("Account", wizard.CurrentPage.Title);
            Assert.Contains("save Start", log);
        }

        [Fact]
        public async Task Wizard_PageWhoseNextClosesWithFalse_EndsTheWizardUnfinished()
        {
            var log = new List<string>();
            var wizard = ViewModelSource.Create(() => new TestWizard(log, null, false));

            // NextDoClose false on Start ends the wizard with DialogResult false on the same page.
            // The other pages pass null.
            await wizard.Next();

            Assert.False(wizard.DialogResult);
            Assert.Equal("Start", wizard.CurrentPage.Title);
        }

        [Fact]
        public void EmailAddress_ReportsAnAddressThatIsNoAddress_AsTheViewReadsIt()
        {
            var page = (IDataErrorInfo)ViewModelSource.Create(() => new TestPage("Start", new List<string>(), false, null, null));
            var email = (TestPage)page;

            // An empty string counts as invalid, while null counts as valid in the next loop.
            // Addresses without a dot in the domain, with a space, with a doubled @ or with a
            // trailing dot are rejected with one message. A valid value gives "".
            foreach (var bad in new[] { "", "jan", "jan@firma", "jan kowalski@firma.pl", "jan@@firma.pl", "jan@firma.pl." })
            {
                email.Email = bad;
                Assert.Equal("Niepoprawny adres e-mail.", page[nameof(TestPage.Email)]);
            }
            foreach (var good in new[] { null, "jan.kowalski@firma.com.pl" })
            {
                email.Email = good;
                Assert.Equal("", page[nameof(TestPage.Email)]);
            }
        }

        [Fact]
        public void DeepCopy_GivesAnEqualObjectThatSharesNothing()
        {
            var settings = new Settings { Name = "Firma", Users = new List<string> { "jan@firma.pl" } };

            var copy = XmlSerialization.DeepCopy(settings);
            // Adding to the copy's list leaves the original's list unchanged, so the list itself
            // was copied and not shared.
            copy.Users.Add("anna@firma.pl");

            Assert.NotSame(settings, copy);
            Assert.Equal("Firma", copy.Name);
            Assert.Equal(new[] { "jan@firma.pl" }, settings.Users);
            Assert.Equal(new[] { "jan@firma.pl", "anna@firma.pl" }, copy.Users);
        }
    }
}
