/*
 * Checks that the service's refusals reach the caller as fixed error codes, using the seeded
 * accounts to set up each case. Some calls return the code directly, some carry it in the
 * completion of an upload or download, and some return it from the archive helper.
 */
using System;
using System.IO;
using Xunit;

namespace PrilaDex.Tests
{
    /// <summary>010's mapping of the service's answers to result codes, as 002's calls report them.</summary>
    public class PuchatekCoreTests
    {
        [Fact]
        public void Statuses_401WithoutContract_402_404_409_GiveTheirCodes()
        {
            using (var cloud = new CloudStandIn())
            {
                // Gamma's account has no contract, so even the connection check is refused.
                Assert.Equal("NO_VALID_AGREEMENT", cloud.Client("c@gamma.example", "pc").CheckConnection(true).ErrorCode);

                var delta = cloud.Client("d@delta.example", "pd");
                var alfa = CloudStandIn.Contractor(delta, "1000000001").ID.Value;
                // Delta has a contract but no documents or archive space, so both sending and
                // archiving are refused.
                Assert.Equal("PAYMENT_REQUIRED", CloudStandIn.Send(delta, alfa, "f.pdf", new byte[1]).Result.ErrorCode);
                Assert.Equal("PAYMENT_REQUIRED", CloudStandIn.Archive(delta, "a.txt", new byte[1]));

                var beta = cloud.Beta();
                Assert.Equal("RESOURCE_NOT_FOUND", beta.GetDocument(Guid.NewGuid()).ErrorCode);
                // The first archive of a name succeeds, and a second one with the same name
                // conflicts.
                Assert.Null(CloudStandIn.Archive(beta, "a.txt", new byte[1]));
                Assert.Equal("DATA_CONFLICT", CloudStandIn.Archive(beta, "a.txt", new byte[1]));
            }
        }

        [Fact]
        public void Forbidden_EachStatusDetail_GivesItsCode()
        {
            using (var cloud = new CloudStandIn())
            {
                var alfa = cloud.Alfa();
                var beta = cloud.Beta();
                var betaId = CloudStandIn.Contractor(alfa, "1000000002").ID.Value;
                var clerk = cloud.Client("clerk@alfa.example", "pk");
                // The clerk login holds only canDownloadDocument, so its upload is refused.
                Assert.Equal("INSUFFICIENT_PRIVILEGES", CloudStandIn.Send(clerk, betaId, "f.pdf", new byte[1]).Result.ErrorCode);
                Assert.Equal("ILLEGAL_TYPE_OF_APPLICATION", alfa.RemoveData().ErrorCode);
                // Beta's account lacks External, so sending to an email address is refused. The
                // Guid.Empty recipient is ignored on this path.
                Assert.Equal("SENDING_TO_EXTERNAL_NOT_ALLOWED", CloudStandIn.Send(beta, Guid.Empty, "f.pdf", new byte[1], email: "ktos@poza.example").Result.ErrorCode);

                var sent = CloudStandIn.SendToBeta(alfa, "f.pdf", new byte[1]);
                // The sender cannot accept its own document.
                Assert.Equal("INVALID_DOCUMENT_OPERATION", alfa.AcceptDocument(sent.UUID).ErrorCode);

                var wrongType = CloudStandIn.Send(alfa, betaId, "setup.exe", new byte[1]).Result;
                // The type refusal comes with a readable message, which the test checks alongside
                // the code.
                Assert.Equal(new[] { "CONSTRAINT_VIOLATION", "Niedozwolony typ dokumentu" }, new[] { wrongType.ErrorCode, wrongType.ErrorMessage });
                // 20000 bytes exceeds the 0.01 MB archive limit in Alfa's account.
                Assert.Equal("CONSTRAINT_VIOLATION", CloudStandIn.Archive(alfa, "duzy.pdf", new byte[20000]));

                Assert.True(alfa.CancelDocument(sent.UUID).Success);
                // Once the sender cancels, the recipient's download fails as expired, and the
                // content is reported as removed from the server.
                var expired = CloudStandIn.Download(beta, sent.UUID, new MemoryStream());
                Assert.Equal(new[] { "CONSTRAINT_VIOLATION", "Plik wygasł i jego zawartość została usunięta z serwera." }, new[] { expired.ErrorCode, expired.ErrorMessage });
            }
        }
    }
}
