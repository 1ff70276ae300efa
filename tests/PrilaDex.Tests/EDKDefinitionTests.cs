/*
 * Pins down how the Result tree combines its children. Check takes in no more children once one
 * has failed. Add lets the newest child set the type and message. An exception becomes a child or
 * a recorded failure, and Verify throws only for errors. The file also checks one message taken
 * from a resource key, and that authorisation data saved to a folder as a single file loads back
 * with its fields.
 */
using System;
using System.IO;
using PrilaDex.EDK.Definition;
using Xunit;

namespace PrilaDex.Tests
{
    public class EDKDefinitionTests
    {
        /// <summary>
        /// An error SResult with code 1 and a null last argument; it is the failing child used
        /// throughout.
        /// </summary>
        static SResult Failed(string message) => new SResult(ResultType.Error, 1, message, null);

        [Fact]
        public void Check_KeepsTheFailureOfAFailedChild()
        {
            var result = new Result("sign");
            result.Check(Failed("no certificate"));
            // This child arrives after a failure and is not taken in, which is why SubResults
            // holds only one entry.
            result.Check(new SResult("later"));

            Assert.True(result.Error);
            Assert.Equal("no certificate", result.Message);
            Assert.Single(result.SubResults);
        }

        [Fact]
        public void Add_TakesTheLatestChildsTypeAndMessage()
        {
            var result = new Result("send");
            result.Add(Failed("gate down"));
            Assert.True(result.Error);

            // A warning added after an error replaces both the type and the message, unlike Check,
            // and both children are kept.
            result.Add(new SResult(ResultType.Warning, 2, "retried", null));
            Assert.True(result.Warning);
            Assert.Equal("retried", result.Message);
            Assert.Equal(2, result.SubResults.Length);
        }

        [Fact]
        public void Add_OfABadResultExceptionTakesItsResult_AndOfAnyOtherExceptionFails()
        {
            var inner = Failed("inner");
            // A BadResultException contributes its own Result as the child and is not recorded
            // among Exceptions.
            var viaBad = new Result().Add(new BadResultException(inner));
            Assert.Same(inner, viaBad.SubResults[0]);
            Assert.Empty(viaBad.Exceptions);

            var io = new IOException("disk");
            var viaOther = new Result().Add(io);
            Assert.True(viaOther.Error);
            Assert.Same(io, viaOther.GetException(typeof(IOException)));
        }

        [Fact]
        public void Verify_ThrowsForAFailedResultOnly()
        {
            var failed = Failed("bad");
            var ex = Assert.Throws<BadResultException>(() => Result.Verify(failed));
            Assert.Same(failed, ex.Result);
            Assert.Equal("bad", ex.Message);

            var warning = new SResult(ResultType.Warning, 0, "careful", null);
            Assert.Same(warning, Result.Verify(warning));
            // The two-argument form answers false instead of throwing: for the warning when passed
            // true, and for the failed result when passed false.
            Assert.False(Result.Verify(warning, true));
            Assert.False(Result.Verify(failed, false));
        }

        [Fact]
        public void ResultsAndExceptionsNamedByAResourceKeyCarryItsText()
        {
            var ex = new NoShowDeclarationEventHandlingException(new Result());
            Assert.Equal("You probabbly were trying to show a declaration from an incorrect thread", ex.Message);
        }

        [Fact]
        public void AuthorisationData_IsSavedAndLoadedUnderTheResourceFileName()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var data = new SAutorizationData(IdentifierType.NIP, "5260250274", "Jan", "Kowalski", new DateTime(1980, 5, 1), 1234.5);
                Assert.True(data.Save(folder));
                // Save writes exactly one file into the folder. Loading from a folder that lacks
                // it gives null.
                Assert.Single(Directory.GetFiles(folder));

                var loaded = SAutorizationData.Load(folder);
                Assert.Equal("Kowalski", loaded.LName);
                Assert.Equal(IdentifierType.NIP, loaded.IdentifierType);
                Assert.Equal(1234.5, loaded.AmountOfIncome);
                Assert.Null(SAutorizationData.Load(Path.Combine(folder, "none")));
            }
            finally { Directory.Delete(folder, true); }
        }
    }
}
