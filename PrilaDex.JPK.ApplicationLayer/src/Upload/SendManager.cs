using System;
using System.Collections.Concurrent;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Xml.Linq;
using PrilaDex.EDK.Definition;
using PrilaDex.JPK.ApplicationLayer.Domain;
using PrilaDex.JPK.ApplicationLayer.Interface;

namespace PrilaDex.JPK.ApplicationLayer.Upload
{
    /// <summary>
    /// Sends JPK files to the gate that the settings choose. A file goes in the gate's flow: metadata
    /// describing it (the form, the taxpayer's NIP, the file's name, size and SHA-256) start an
    /// upload, signed with the user's certificate (Send), carrying the taxpayer's authorisation data
    /// (SendWithAuthorizationData, JPK_V7 of a natural person) or signed with the trusted profile
    /// (SendWithEpuap, the metadata that GenerateMetadataEpuap wrote); the gate answers with the
    /// reference number and where the file goes; the file is sent and the upload finished. The gate
    /// processes the file after that: GetStatus asks how far it is and brings the receipt (UPO).
    /// Each operation runs on a thread of its own and reports through the events: BeginOperation
    /// first, SendSendingReport before each file with its state as it is (the handler may stop the
    /// operation there), ProgresInfo with the progress and with each file's new state for the
    /// repository (SendError when its operation failed), Finalize at the end.
    /// </summary>
    public class SendManager
    {
        /// <summary>
        /// The address of the Ministry of Finance's gate, ending with "/": setting "JpkGatewayUrl".
        /// </summary>
        public static string GatewayUrl { get; set; } = ConfigurationManager.AppSettings["JpkGatewayUrl"];

        /// <summary>
        /// The address of the test gate, ending with "/", used for any gate but the Ministry's:
        /// setting "JpkTestGatewayUrl".
        /// </summary>
        public static string TestGatewayUrl { get; set; } = ConfigurationManager.AppSettings["JpkTestGatewayUrl"];

        /// <summary>
        /// The codes of a refused file that the view layer reads as errors of the file's schema.
        /// </summary>
        static readonly short[] xsdErrorCodes = { 405, 406, 418, 419, 420, 422, 423, 424 };

        readonly IJpkSettingsService settingsService;
        readonly IAuthorizationDataProvider authorizationDataProvider;
        readonly ConcurrentDictionary<string, JpkReportRecord> queue = new ConcurrentDictionary<string, JpkReportRecord>(StringComparer.OrdinalIgnoreCase);

        public SendManager(IJpkSettingsService settingsService, IAuthorizationDataProvider authorizationDataProvider)
        {
            this.settingsService = settingsService;
            this.authorizationDataProvider = authorizationDataProvider;
        }

        public event EventHandler<SendProgressEventArgs> BeginOperation;

        public event EventHandler<SendProgressEventArgs> ProgresInfo;

        public event EventHandler<SendProgressEventArgs> SendSendingReport;

        public event EventHandler<SendFinalizeEventArgs> Finalize;

        /// <summary>
        /// Sends the files with their metadata signed with the certificate through 024's signer.
        /// </summary>
        public void Send(JpkReportRecord[] records, X509Certificate2 certificate)
        {
            Run("Wysyłanie plików JPK", records, AuthorizationType.AuthJpk, JpkEpuapAction.Send,
                (record, settings, sending) => SendFile(record, settings, sending, () => Sign(record, new SCert(certificate), typeof(ICert))));
        }

        /// <summary>
        /// Sends the files with the metadata that the user signed with the trusted profile
        /// (SignedMetadataFilename).
        /// </summary>
        public void SendWithEpuap(JpkReportRecord[] records)
        {
            Run("Wysyłanie plików JPK", records, AuthorizationType.AuthProfile, JpkEpuapAction.Send,
                (record, settings, sending) => SendFile(record, settings, sending, () => File.ReadAllBytes(record.SignedMetadataFilename)));
        }

        /// <summary>
        /// Sends JPK_V7 files of natural persons with the taxpayer's authorisation data in the
        /// metadata: the NIP and names from the file, completed by the user through the provider
        /// (false leaves the file out, null stops the operation).
        /// </summary>
        public void SendWithAuthorizationData(JpkReportRecord[] records)
        {
            Run("Wysyłanie plików JPK", records, AuthorizationType.AuthString, JpkEpuapAction.Send, (record, settings, sending) =>
            {
                // The reader joins the taxpayer's first name and surname with a space.
                string[] names = (record.TaxPayerName ?? "").Split(new[] { ' ' }, 2);
                var data = new AuthorizationData
                {
                    IdentifierType = IdentifierType.NIP,
                    Identifier = record.TaxPayerNip,
                    FirstName = names[0],
                    LastName = names.Length > 1 ? names[1] : "",
                    HasDataFromDeclaration = record.OsobaFizyczna
                };
                bool? completed = authorizationDataProvider.CompleteAuthorizationData(record.FileName, data);
                return completed == true ? SendFile(record, settings, sending, () => Sign(record, data, typeof(SAutorizationData))) : completed;
            });
        }

        /// <summary>
        /// Writes the metadata of the files for the user to sign with the trusted profile:
        /// "name.metadata.xml" in the metadata folder of the settings, without one beside the file.
        /// </summary>
        public void GenerateMetadataEpuap(JpkReportRecord[] records)
        {
            Run("Generowanie metadanych", records, AuthorizationType.AuthProfile, JpkEpuapAction.MetadataGeneration, (record, settings, sending) =>
            {
                string folder = string.IsNullOrWhiteSpace(settings.MetadataDocumentsPath) ? record.FilePath : settings.MetadataDocumentsPath;
                Directory.CreateDirectory(folder);
                string metadata = Path.Combine(folder, record.FileName + ".metadata.xml");
                File.WriteAllText(metadata, Metadata(record));
                record.MetadataFilename = metadata;
                return true;
            });
        }

        /// <summary>
        /// True while the file waits or goes through an operation.
        /// </summary>
        public bool IsJpkReportRecordInQueue(JpkReportRecord record)
        {
            return queue.ContainsKey(record.GetFilePath());
        }

        /// <summary>
        /// The status of a sent file at the gate that the settings choose.
        /// </summary>
        public Status GetStatus(string referenceNumber)
        {
            return SendService.Call("GET", Gate(settingsService.ReadSettings()) + "status/" + referenceNumber, null);
        }

        static string Gate(SendJpkSettings settings)
        {
            return settings.GateType == GateType.GateOfficialJpk ? GatewayUrl : TestGatewayUrl;
        }

        /// <summary>
        /// Starts an operation on the files that no other operation holds: on a thread of its own,
        /// each file in turn through work (true done, false left out, null stop), which reports the
        /// file's state through its third argument when it starts sending.
        /// </summary>
        void Run(string info, JpkReportRecord[] records, AuthorizationType authorization, JpkEpuapAction action, Func<JpkReportRecord, SendJpkSettings, Action, bool?> work)
        {
            records = records.Where(r => queue.TryAdd(r.GetFilePath(), r)).ToArray();
            Task.Run(() =>
            {
                Stopwatch clock = Stopwatch.StartNew();
                var end = new SendFinalizeEventArgs { Status = SendStatus.Complete };
                try
                {
                    SendJpkSettings settings = settingsService.ReadSettings();
                    BeginOperation?.Invoke(this, new SendProgressEventArgs { Info = info + "...", Value = records.Length });
                    for (int i = 0; i < records.Length && end.Status == SendStatus.Complete; i++)
                    {
                        JpkReportRecord record = records[i];
                        var before = new SendProgressEventArgs { Info = info, Status = new JpkReportState(record), Count = i, Value = records.Length };
                        SendSendingReport?.Invoke(this, before);
                        if (before.Cancel)
                        {
                            end.Status = SendStatus.Cancel;
                            break;
                        }
                        record.Authorization = authorization;
                        record.JpkEpuapAction = action;
                        string fileInfo = string.Format("{0}: {1} ({2}/{3})", info, record.GetFileNameWithExtension(), i + 1, records.Length);
                        ProgresInfo?.Invoke(this, new SendProgressEventArgs { Info = fileInfo, PercentageProgress = 100 * i / records.Length, Count = i, Value = records.Length });
                        var after = new SendProgressEventArgs { Info = fileInfo, Count = i + 1, Value = records.Length };
                        try
                        {
                            bool? done = work(record, settings, () => ProgresInfo?.Invoke(this, new SendProgressEventArgs { Info = fileInfo, Status = new JpkReportState(record), Count = i, Value = records.Length }));
                            if (done == null)
                                end.Status = SendStatus.Cancel;
                            if (done != true)
                                continue;
                            after.Status = new JpkReportState(record);
                        }
                        catch (Exception e) when (action == JpkEpuapAction.MetadataGeneration)
                        {
                            // Shown to the user; the file's state stays as it was.
                            after.Status = new JpkReportState(record) { InternalState = JpkStatus.OperationCompleted, Description = e.Message };
                        }
                        catch (Exception e)
                        {
                            Failed(record, e);
                            after.Status = new JpkReportState(record);
                            after.SendError = true;
                        }
                        ProgresInfo?.Invoke(this, after);
                        if (after.Cancel)
                            end.Status = SendStatus.Cancel;
                    }
                }
                catch (Exception e)
                {
                    end.Status = SendStatus.Error;
                    end.Exception = e;
                }
                finally
                {
                    foreach (JpkReportRecord record in records)
                        queue.TryRemove(record.GetFilePath(), out _);
                }
                end.OperationTime = clock.Elapsed;
                Finalize?.Invoke(this, end);
            });
        }

        /// <summary>
        /// Sends a file: its state Sending, the upload started with the metadata, the file sent, the
        /// upload finished; then its state Sent with the reference number and the gate's answer.
        /// </summary>
        bool? SendFile(JpkReportRecord record, SendJpkSettings settings, Action sending, Func<byte[]> metadata)
        {
            record.InternalState = JpkStatus.Sending;
            record.StartSendingDate = DateTime.Now;
            sending();
            string gate = Gate(settings);
            GateAnswer upload = Accepted(SendService.Call("POST", gate + "upload", metadata()));
            record.ReferenceNumber = upload.ReferenceNumber;
            Accepted(SendService.Call("PUT", upload.UploadUrl, File.ReadAllBytes(record.GetFilePath())));
            GateAnswer finished = Accepted(SendService.Call("POST", gate + "upload/" + upload.ReferenceNumber + "/finish", new byte[0]));
            record.InternalState = JpkStatus.Sent;
            record.SentDate = DateTime.Now;
            record.Code = short.Parse(finished.Code);
            record.Description = finished.Description;
            record.Details = finished.Details;
            return true;
        }

        /// <summary>
        /// The state of a file whose sending failed: refused by the gate (XSD errors or the
        /// operation ended, with the gate's code), the gate not reached, or an error on the way.
        /// </summary>
        static void Failed(JpkReportRecord record, Exception e)
        {
            Status refusal = (e as Refusal)?.Status;
            short code = refusal == null ? (short)0 : short.Parse(refusal.Code);
            record.InternalState = refusal != null ? (xsdErrorCodes.Contains(code) ? JpkStatus.XsdErrors : JpkStatus.OperationCompleted)
                : e is WebException ? JpkStatus.ServerConnectionInterrupt : JpkStatus.ErrorWhileSending;
            record.Code = code;
            record.Description = refusal?.Description ?? e.Message;
            record.Details = refusal?.Details;
        }

        static GateAnswer Accepted(GateAnswer answer)
        {
            return short.Parse(answer.Code) < 400 ? answer : throw new Refusal(answer);
        }

        /// <summary>
        /// The metadata that describe a file to the gate.
        /// </summary>
        static string Metadata(JpkReportRecord record)
        {
            byte[] file = File.ReadAllBytes(record.GetFilePath());
            using (SHA256 sha = SHA256.Create())
            {
                return new XElement("Metadane",
                    new XElement("KodFormularza", new XAttribute("kodSystemowy", record.SystemCode ?? ""), record.FormCode),
                    new XElement("NIP", record.TaxPayerNip),
                    new XElement("Plik",
                        new XElement("Nazwa", record.GetFileNameWithExtension()),
                        new XElement("Rozmiar", file.Length),
                        new XElement("SkrotSHA256", Convert.ToBase64String(sha.ComputeHash(file))))).ToString();
            }
        }

        /// <summary>
        /// The metadata of a file signed through 024's signer (Signer.SignDeclaration, behind the
        /// licence check) with a certificate (ICert) or authorisation data (SAutorizationData). 024
        /// stands on the licence part 001, which stands on this part, so the signer is found by its
        /// name when the program runs.
        /// </summary>
        static byte[] Sign(JpkReportRecord record, object credential, Type credentialType)
        {
            Type signer = Type.GetType("PrilaDex.EDK.Service.Signature.Signer, PrilaDex.EDK.Service.Signature", true);
            var arguments = new object[] { new SDokument(Metadata(record)) { Path = record.GetFilePath() }, credential, null };
            Result.Verify((IResult)signer.GetMethod("SignDeclaration", new[] { typeof(IDokument), credentialType, typeof(ISigDok).MakeByRefType() }).Invoke(null, arguments));
            return ((ISigDok)arguments[2]).SignedDocumentData;
        }

        /// <summary>
        /// A call that the gate refused, with its answer.
        /// </summary>
        class Refusal : Exception
        {
            public readonly Status Status;

            public Refusal(Status status) : base(status.Description)
            {
                Status = status;
            }
        }
    }
}
