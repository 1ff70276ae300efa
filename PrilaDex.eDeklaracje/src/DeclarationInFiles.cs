/*
 * Keeps a declaration as a set of files on disk and moves it through validation, signing, sending
 * and confirmation. The declaration XML sits in a repository/module folder, and a gate subfolder
 * beside it holds a status text file plus signed, sent and receipt files; which of these exist
 * marks the stage reached. The static Add and Attach methods place the files and record an initial
 * status. GetInfo builds a DeclarationFiles path set, and Fill then derives the properties from
 * which files exist, from the status file and from the declaration XML. Each stage method checks
 * which files must or must not exist, calls EDKService, writes the next file and status, and most
 * then call Update to reload state.
 */
using PrilaDex.EDK.Definition;
using PrilaDex.EDK.Service.Main;
using PrilaDex.EDK.Service.Send;
using PrilaDex.JPK.ApplicationLayer.Domain;
using PrilaDex.eDeklaracje.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Xml;


namespace PrilaDex.eDeklaracje
{
    public class DeclarationInFiles : IDeclaration
    {
        #region private fields

        /// <summary>
        /// Assigned only by the copy constructor, so an instance loaded from disk keeps Guid.Empty.
        /// </summary>
        private Guid id;
        private string repository;
        private string module;
        private string name;
        private string code;
        private string taxOfficeId;
        private int version;
        private FormSubmittingPurpose submittingPurpose;
        private DateTime? forPeriodFrom;
        private DateTime? forPeriodTo;
        private int? reportYear;
        private Months reportPeriod;
        /// <summary>
        /// Display text for the reporting period, built by GetXmlDeclarationData from year, month
        /// or quarter, or else from the period dates.
        /// </summary>
        private string forPeriod;
        private ITaxPayer taxRemitter;
        private ITaxPayer taxPayer;
        private X509Certificate2 certificate;
        private DateTime? createdTime;
        private DateTime? sentTime;
        private string referenceNumber;
        private DateTime? cutOffDate;

        /// <summary>
        /// signed, sent and confirmed are recomputed by Fill from file existence alone. Sent
        /// requires signed, and confirmed requires both, so a stray receipt file without a signed
        /// file still leaves confirmed false.
        /// </summary>
        private bool signed;
        private bool sent;
        private bool confirmed;
        /// <summary>
        /// Three states: null means not yet validated, true or false is the outcome. Fill resets it
        /// on every reload, and SignDeclaration runs Validate while it is null.
        /// </summary>
        bool? valid;
        /// <summary>
        /// Set by GetXmlDeclarationData; false when none of the root elements CheckDeclaration
        /// looks for is present. Fill then stops before reading the status and stage data.
        /// </summary>
        private bool isDeclaration;

        private TimeSpan? responseTime;
        /// <summary>
        /// statusGate, statusCode and statusDescription mirror the gate, code and description
        /// fields of the status file, as parsed by GetStatus.
        /// </summary>
        private int statusCode;
        private int statusGate;
        private string statusDescription;

        /// <summary>
        /// Path set for the declaration, its gate folder and its side files. It stays null until a
        /// GetInfo or ChangeInfo call, and every stage method refuses to run while it is null.
        /// </summary>
        private IDeclarationFiles declarationFiles;

        #endregion // private fields

        #region public properties

        public Guid Id { get { return id; } }
        public string Name { get { return name; } }
        public string Repository { get { return repository; } }
        public string Module { get { return module; } }
        public string Code { get { return code; } }
        public int Version { get { return version; } }
        public int SubmittingPurpose { get { return (int)submittingPurpose; } }
        public string TaxOfficeId { get { return taxOfficeId; } }

        public DateTime? ForPeriodFrom { get { return forPeriodFrom; } }
        public DateTime? ForPeriodTo { get { return forPeriodTo; } }
        public int? ReportYear { get { return reportYear; } }
        public Months ReportPeriod { get { return reportPeriod; } }
        public string ForPeriodString { get { return forPeriod; } }

        public ITaxPayer TaxRemitter { get { return taxRemitter; } }
        public ITaxPayer TaxPayer { get { return taxPayer; } }

        public DateTime? CreatedTime { get { return createdTime; } }

        public X509Certificate2 Certificate { get { return certificate; } }
        public string ReferenceNumber { get { return referenceNumber; } }
        public DateTime? SentTime { get { return sentTime; } }

        public TimeSpan? ResponseTime { get { return responseTime; } }

        public int StatusCode { get { return statusCode; } }
        public string StatusDescription { get { return statusDescription; } }
        public int StatusGate { get { return statusGate; } }


        public DateTime? CutOffDate { get { return cutOffDate; } }

        public bool? Valid { get { return valid; } }

        public bool Signed { get { return signed; } }
        public bool Sent { get { return sent; } }
        public bool Confirmed { get { return confirmed; } }

        #endregion // public properties

        #region public methods

        /// <summary>
        /// Overwrites (append false) the status file with the five values in the order GetStatus
        /// reads them back: repository, module, gate, code, description. The layout comes from the
        /// StatusFormat resource.
        /// </summary>
        public static void SaveStatus(string statusPath, string repository, string module, int gate, int statusCode, string statusDescription)
        {
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(statusPath, false))
            {
                sw.Write(string.Format(DeclarationInFilesRes.StatusFormat, repository, module, gate, statusCode, statusDescription));
            }
        }

        /// <summary>
        /// Copies an external file into the configured main folder under repository/module and
        /// registers it with an initial status of gate 0, code 0 and an empty description. The
        /// declaration id returned is the file name without extension. Any failure, including a
        /// file of the same name already in the target folder (File.Copy does not overwrite), is
        /// added to the returned result instead of being thrown.
        /// </summary>
        public static IResult AddDeclaration(string sourcefile, string repository, string module, out string declarationId)
        {
            Result result = new SResult(DeclarationInFilesRes.AddDeclaration);
            declarationId = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(sourcefile))
                    throw new EmptyDeclarationNameException();
                if (!System.IO.File.Exists(sourcefile))
                    throw new DeclarationNotExistsException(sourcefile);
                if (string.IsNullOrEmpty(repository) || string.IsNullOrEmpty(module))
                    throw new ImproperDeclarationSubirectoryDescriptors();

                // The main folder comes from settings; with none configured nothing is copied and
                // the result carries DeclarationFolderNotSpecifiedException.
                string path = DeclarationsSettings.GetMainFolder();
                if (string.IsNullOrEmpty(path))
                    throw new DeclarationFolderNotSpecifiedException();
                path = System.IO.Path.Combine(path, repository, module);

                if (!System.IO.Directory.Exists(path))
                    System.IO.Directory.CreateDirectory(path);

                string filename = System.IO.Path.GetFileName(sourcefile);
                System.IO.File.Copy(sourcefile, System.IO.Path.Combine(path, filename));

                string statuspath = System.IO.Path.Combine(path, DeclarationFilesRes.GateFolderName);
                if (!System.IO.Directory.Exists(statuspath))
                    System.IO.Directory.CreateDirectory(statuspath);

                // The id is set before the status is written, so if a later step fails the caller
                // still gets an id, together with an error in the result.
                declarationId = System.IO.Path.GetFileNameWithoutExtension(filename);
                SaveStatus(System.IO.Path.Combine(statuspath, filename + DeclarationFilesRes.StatusExt), repository, module, 0, 0, string.Empty);
                // Registers the folder with both the path cache and the settings so later lookups
                // by repository and module can find it.
                DeclarationsPathCache.LoadPath(module, repository, path);

                DeclarationsSettings.AddNewDeclarationPath(path);
            }
            catch (Exception e)
            {
                result.Add(e);
            }

            return result;
        }

        /// <summary>
        /// Registers a file in place, without copying it. The repository and module written to the
        /// status file and the cache come from the client context, and the gate folder is created
        /// beside the source file.
        /// </summary>
        public static IResult AddDeclaration(string sourcefile, ClientContext clientContext, out string declarationId)
        {
            Result result = new SResult(DeclarationInFilesRes.AddDeclaration);
            declarationId = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(sourcefile))
                    throw new EmptyDeclarationNameException();
                if (!System.IO.File.Exists(sourcefile))
                    throw new DeclarationNotExistsException(sourcefile);

                string path = System.IO.Path.GetDirectoryName(sourcefile);
                string statuspath = System.IO.Path.Combine(path, DeclarationFilesRes.GateFolderName);
                if (!System.IO.Directory.Exists(statuspath))
                    System.IO.Directory.CreateDirectory(statuspath);

                declarationId = System.IO.Path.GetFileNameWithoutExtension(sourcefile);
                // The status file name is the full source file name, extension included, plus
                // StatusExt, matching the naming used by AddDeclaration and AttachDeclaration.
                SaveStatus(System.IO.Path.Combine(statuspath, System.IO.Path.GetFileName(sourcefile) + DeclarationFilesRes.StatusExt), clientContext.Repository, clientContext.Module, 0, 0, string.Empty);
                DeclarationsPathCache.LoadPath(clientContext.Module, clientContext.Repository, path);

                DeclarationsSettings.AddNewDeclarationPath(path);
            }
            catch (Exception e)
            {
                result.Add(e);
            }

            return result;
        }

        /// <summary>
        /// Copies a declaration and whichever of its status, signed, sent and receipt files exist
        /// into the main folder, so a declaration prepared elsewhere keeps its stage. No initial
        /// status is written when the source has none, and the folder is not added to
        /// DeclarationsPathCache or DeclarationsSettings here.
        /// </summary>
        public static IResult AttachDeclaration(string sourcefile, string sourcegate, string repository, string module, out string declarationId)
        {
            Result result = new SResult(DeclarationInFilesRes.AddDeclaration);
            declarationId = "";
            try
            {
                if (string.IsNullOrEmpty(sourcefile))
                    throw new EmptyDeclarationNameException();
                if (!System.IO.File.Exists(sourcefile))
                    throw new DeclarationNotExistsException(sourcefile);
                if (string.IsNullOrEmpty(repository) || string.IsNullOrEmpty(module))
                    throw new ImproperDeclarationSubirectoryDescriptors();

                // Without an explicit gateway folder, the side files are looked for in the
                // gate subfolder beside the source file; that folder need not exist, since
                // each copy below checks its file first.
                if (string.IsNullOrEmpty(sourcegate))
                {
                    sourcegate = System.IO.Path.GetDirectoryName(sourcefile);
                    sourcegate = System.IO.Path.Combine(sourcegate, DeclarationFilesRes.GateFolderName);
                }
                else if (!System.IO.Directory.Exists(sourcegate))
                    throw new DeclarationFolderNotExistsException(sourcegate);

                string path = DeclarationsSettings.GetMainFolder();
                if (string.IsNullOrEmpty(path))
                    throw new DeclarationFolderNotSpecifiedException();
                path = System.IO.Path.Combine(path, repository, module);

                if (!System.IO.Directory.Exists(path))
                    System.IO.Directory.CreateDirectory(path, PrilaDex.eDeklaracje.ConfigBase.GetDirectorySecurity());

                string filename = System.IO.Path.GetFileName(sourcefile);
                System.IO.File.Copy(sourcefile, System.IO.Path.Combine(path, filename));
                // Set right after the main copy, so a failure while copying side files still
                // returns the id alongside the error.
                declarationId = System.IO.Path.GetFileNameWithoutExtension(filename);

                // From here on, path names the target gate folder, not the module folder.
                path = System.IO.Path.Combine(path, DeclarationFilesRes.GateFolderName);

                if (!System.IO.Directory.Exists(path))
                    System.IO.Directory.CreateDirectory(path, PrilaDex.eDeklaracje.ConfigBase.GetDirectorySecurity());

                // The status, signed and sent files are named after the full file name including
                // extension plus a suffix, the receipt after the name without extension.
                sourcefile = System.IO.Path.Combine(sourcegate, filename + DeclarationFilesRes.StatusExt);
                string toname = System.IO.Path.GetFileName(sourcefile);
                if (System.IO.File.Exists(sourcefile))
                    System.IO.File.Copy(sourcefile, System.IO.Path.Combine(path, toname));

                sourcefile = System.IO.Path.Combine(sourcegate, filename + DeclarationFilesRes.SignedExt);
                toname = System.IO.Path.GetFileName(sourcefile);
                if (System.IO.File.Exists(sourcefile))
                    System.IO.File.Copy(sourcefile, System.IO.Path.Combine(path, toname));

                sourcefile = System.IO.Path.Combine(sourcegate, filename + DeclarationFilesRes.SentExt);
                toname = System.IO.Path.GetFileName(sourcefile);
                if (System.IO.File.Exists(sourcefile))
                    System.IO.File.Copy(sourcefile, System.IO.Path.Combine(path, toname));

                sourcefile = System.IO.Path.Combine(sourcegate, declarationId + DeclarationFilesRes.UpoExt);
                toname = System.IO.Path.GetFileName(sourcefile);
                if (System.IO.File.Exists(sourcefile))
                    System.IO.File.Copy(sourcefile, System.IO.Path.Combine(path, toname));
            }
            catch (Exception e)
            {
                result.Add(e);
            }

            return result;
        }

        /// <summary>
        /// Loads a declaration by name within a repository and module. Unlike the path overload, it
        /// does not report a file that is not a recognised declaration as an error.
        /// </summary>
        public IResult GetInfo(string declarationName, string repository, string module)
        {
            Result result = new SResult(DeclarationInFilesRes.GetInfo);

            try
            {
                _GetInfo(declarationName, repository, module);

                Fill();
            }
            catch (Exception e)
            {
                result.Add(e);
            }

            return result;
        }

        /// <summary>
        /// Resolves the files under the old repository and module, then rewrites only the status
        /// file with the new repository and module and the status just read. No file is moved or
        /// copied.
        /// </summary>
        public IResult ChangeInfo(string declarationName, string oldRepository, string oldModule, string repository, string module)
        {
            Result result = new SResult(DeclarationInFilesRes.GetInfo);

            try
            {
                // _ChangeInfo stores the new names; Fill does not touch repository or module, so
                // they survive until _SaveStatus writes them.
                _ChangeInfo(declarationName, oldRepository, oldModule, repository, module);

                Fill();

                _SaveStatus();
            }
            catch (Exception e)
            {
                result.Add(e);
            }

            return result;
        }

        /// <summary>
        /// Loads from a full path. When the XML root is not one CheckDeclaration accepts, the state
        /// is still loaded up to that point and the result carries DeclarationNotValidException.
        /// </summary>
        public IResult GetInfo(string declarationPath)
        {
            Result result = new SResult(DeclarationInFilesRes.GetInfo);

            try
            {
                _GetInfo(declarationPath);

                Fill();

                if (!isDeclaration)
                    result.Add(new DeclarationNotValidException(name));
            }
            catch (Exception e)
            {
                result.Add(e);
            }

            return result;
        }

        public IResult GetInfo(Guid declarationId)
        {
            Result result = new SResult(DeclarationInFilesRes.GetInfo);

            result.Add(new NotImplementedException());

            return result;
        }

        /// <summary>
        /// Reloads all state from disk by the current declaration path, so GetInfo or ChangeInfo
        /// must have run first. The stage methods call it after writing files so the flags and
        /// status match the disk.
        /// </summary>
        public IResult Update()
        {
            return GetInfo(declarationFiles.DeclarationPath);
        }

        /// <summary>
        /// Runs the validator and records the outcome in the status file as gate 0 with the Valid
        /// or Invalid code, then reloads. A signed declaration is skipped and returns an empty
        /// result, because a signed file already makes Fill treat it as valid.
        /// </summary>
        public IResult Validate()
        {
            Result result = new SResult(DeclarationInFilesRes.Validate);
            try
            {
                if (declarationFiles == null || !System.IO.File.Exists(declarationFiles.DeclarationPath))
                {
                    throw new DeclarationNotExistsException(name);
                }
                if (signed)
                    return result;

                // A null list and an empty list both count as valid.
                List<Exception> errors = DeclarationValidator.Validate(declarationFiles.DeclarationPath);
                string description;
                InternalDeclarationStatus status;
                if (errors == null || errors.Count == 0)
                {
                    valid = true;
                    status = InternalDeclarationStatus.Valid;
                    description = DeclarationInFilesRes.ValidDeclaration;
                }
                else
                {
                    valid = false;
                    status = InternalDeclarationStatus.Invalid;
                    description = DeclarationInFilesRes.DeclarationHasErrors;
                    // Each validator message goes on its own line after the header text, so the
                    // status description lists every error.
                    foreach (Exception err in errors)
                        description += System.Environment.NewLine + err.Message;
                }

                SaveStatus(declarationFiles.StatusPath, Repository, Module, 0, (int)status, description);

                // valid is set above but then reassigned by the reload, which reads it back from
                // the status code; Fill maps code 1 to true and code 2 to false.
                Result.Verify(Update());
            }
            catch (Exception e)
            {
                result.Add(e);
            }

            return result;
        }

        /// <summary>
        /// Returns the whole declaration file as text. Used by both SignDeclaration overloads as
        /// the document to sign.
        /// </summary>
        public IResult GetDeclaration(out string declaration)
        {
            declaration = null;
            Result result = new SResult(DeclarationInFilesRes.GetDeclaration);
            try
            {
                if (declarationFiles == null || string.IsNullOrEmpty(declarationFiles.DeclarationPath))
                {
                    throw new EmptyDeclarationException();
                }
                if (!System.IO.File.Exists(declarationFiles.DeclarationPath))
                {
                    throw new DeclarationNotFoundException(declarationFiles.DeclarationPath);
                }

                using (System.IO.StreamReader sr = new System.IO.StreamReader(declarationFiles.DeclarationPath))
                {
                    declaration = sr.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                declaration = null;
                result.Add(e);
            }
            return result;
        }

        /// <summary>
        /// Returns the receipt file text. A missing receipt is reported as not confirmed rather
        /// than as a missing file.
        /// </summary>
        public IResult GetUPO(out string upo)
        {
            upo = null;
            Result result = new SResult(DeclarationInFilesRes.GetUPO);
            try
            {
                if (declarationFiles == null || string.IsNullOrEmpty(declarationFiles.DeclarationPath))
                {
                    throw new EmptyDeclarationException();
                }
                if (string.IsNullOrEmpty(declarationFiles.UpoPath) || !System.IO.File.Exists(declarationFiles.UpoPath))
                {
                    throw new DeclarationNotConfirmedException(name);
                }

                using (System.IO.StreamReader sr = new System.IO.StreamReader(declarationFiles.UpoPath))
                {
                    upo = sr.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                upo = null;
                result.Add(e);
            }
            return result;
        }

        /// <summary>
        /// Reads the signer certificate back from the signed file. It is decoded only when exactly
        /// one ds:X509Certificate element exists; with none or several the result is empty and
        /// certficate stays null.
        /// </summary>
        public IResult GetCertificate(out X509Certificate2 certficate)
        {
            certficate = null;
            Result result = new SResult(DeclarationInFilesRes.GetCertificate);

            try
            {
                if (declarationFiles == null || string.IsNullOrEmpty(declarationFiles.DeclarationPath))
                {
                    throw new EmptyDeclarationException();
                }

                if (string.IsNullOrEmpty(declarationFiles.SignedPath) || !System.IO.File.Exists(declarationFiles.SignedPath))
                {
                    throw new DeclarationNotSignedException(name);
                }

                XmlDocument doc = new XmlDocument();
                doc.PreserveWhitespace = false;
                doc.Load(declarationFiles.SignedPath);

                // The one-argument GetElementsByTagName matches the qualified name, so only
                // elements written with the ds prefix are found.
                XmlNodeList certificates = doc.GetElementsByTagName("ds:X509Certificate");
                if (certificates != null && certificates.Count == 1)
                {
                    byte[] rawData = Convert.FromBase64String(certificates.Item(0).InnerText);
                    certficate = new X509Certificate2(rawData);
                }
            }
            catch (Exception e)
            {
                certficate = null;
                result.Add(e);
            }

            return result;
        }

        /// <summary>
        /// Extracts signing data from the single podp:DaneAutoryzujace element of the signed file.
        /// When that element is missing or repeated, an empty SAutorizationData is returned without
        /// error; on any exception the output is null.
        /// </summary>
        public IResult GetAutorizationData(out SAutorizationData autorizationData)
        {
            Result result = new SResult(DeclarationInFilesRes.GetAutorizationData);
            autorizationData = new SAutorizationData();

            try
            {
                if (declarationFiles == null || string.IsNullOrEmpty(declarationFiles.DeclarationPath))
                {
                    throw new EmptyDeclarationException();
                }

                if (string.IsNullOrEmpty(declarationFiles.SignedPath) || !System.IO.File.Exists(declarationFiles.SignedPath))
                {
                    throw new DeclarationNotSignedException(name);
                }

                XmlDocument doc = new XmlDocument();
                doc.PreserveWhitespace = false;
                doc.Load(declarationFiles.SignedPath);

                XmlNodeList signassert = doc.GetElementsByTagName("podp:DaneAutoryzujace");
                if (signassert != null && signassert.Count == 1)
                {
                    XmlNode data = signassert.Item(0);
                    if (data.HasChildNodes)
                    {
                        foreach (XmlNode node in data.ChildNodes)
                        {
                            switch (node.LocalName)
                            {
                                case "NIP":
                                    // Fills the identifier only while IdentifierType is still
                                    // Unknown, so whichever of NIP or PESEL comes first in
                                    // document order is kept.
                                    if (autorizationData.IdentifierType == IdentifierType.Unknown)
                                    {
                                        autorizationData.Identifier = node.InnerText;
                                        autorizationData.IdentifierType = IdentifierType.NIP;
                                    }
                                    break;
                                case "PESEL":
                                    if (autorizationData.IdentifierType == IdentifierType.Unknown)
                                    {
                                        autorizationData.Identifier = node.InnerText;
                                        autorizationData.IdentifierType = IdentifierType.PESEL;
                                    }
                                    break;
                                case "Nazwisko":
                                    autorizationData.LName = node.InnerText;
                                    break;
                                case "ImiePierwsze":
                                    autorizationData.FName = node.InnerText;
                                    break;
                                case "DataUrodzenia":
                                    // Convert.ToDateTime parses with the current culture; a value
                                    // it cannot read aborts the whole extraction through the catch
                                    // below.
                                    autorizationData.DateOfBirth = Convert.ToDateTime(node.InnerText);
                                    break;
                                case "Kwota":
                                    // Commas are swapped for dots before parsing with the invariant
                                    // culture, so the amount reads the same on every machine.
                                    autorizationData.AmountOfIncome = Convert.ToDouble(node.InnerText.Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                autorizationData = null;
                result.Add(e);
            }

            return result;
        }

        /// <summary>
        /// Signs with a certificate. The order is: no existing signed file, then validate lazily
        /// when valid is still null, then refuse an invalid declaration, and only then sign.
        /// Writing the signed file and status code 3 at gate 0 before reloading is what makes Fill
        /// report the declaration as signed.
        /// </summary>
        public IResult SignDeclaration(X509Certificate2 certificate)
        {
            Result result = new SResult(DeclarationInFilesRes.SignDeclaration);

            try
            {
                if (certificate == null)
                    throw new EmptyCertificateException();

                if (declarationFiles == null || string.IsNullOrEmpty(declarationFiles.DeclarationPath))
                {
                    throw new EmptyDeclarationException();
                }

                if (System.IO.File.Exists(declarationFiles.SignedPath))
                {
                    throw new DeclarationAlreadySignedException(name);
                }

                // Validate reloads state, so valid is re-read from the new status before the check
                // below.
                if (!valid.HasValue)
                    Result.Verify(Validate());

                if (valid == false)
                    throw new DeclarationNotValidException(name);

                string declaration;
                Result.Verify(GetDeclaration(out declaration));

                SDokument document = new SDokument(declaration);
                SCert cert = new SCert(certificate);

                ISigDok signedDocument;
                Result.Verify(EDKService.SignDokument(document, cert, out signedDocument));

                // FileMode.Create replaces any file of that name. The existence check above has
                // already ruled one out.
                using (System.IO.FileStream fs = new System.IO.FileStream(declarationFiles.SignedPath, System.IO.FileMode.Create))
                {
                    fs.Write(signedDocument.SignedDocumentData, 0, signedDocument.SignedDocumentData.Length);
                }

                SaveStatus(declarationFiles.StatusPath, Repository, Module, 0, 3, DeclarationInFilesRes.DeclarationSigned);

                Result.Verify(Update());
            }
            catch (Exception e)
            {
                result.Add(e);
            }

            return result;
        }

        /// <summary>
        /// Same flow as the certificate overload, but signs with authorisation data. A null
        /// argument is reported with the same EmptyCertificateException.
        /// </summary>
        public IResult SignDeclaration(SAutorizationData autorizationData)
        {
            Result result = new SResult(DeclarationInFilesRes.SignDeclaration);

            try
            {
                if (autorizationData == null)
                    throw new EmptyCertificateException();

                if (declarationFiles == null || string.IsNullOrEmpty(declarationFiles.DeclarationPath))
                {
                    throw new EmptyDeclarationException();
                }

                if (System.IO.File.Exists(declarationFiles.SignedPath))
                {
                    throw new DeclarationAlreadySignedException(name);
                }

                if (!valid.HasValue)
                    Result.Verify(Validate());

                if (valid == false)
                    throw new DeclarationNotValidException(name);

                string declaration;
                Result.Verify(GetDeclaration(out declaration));

                SDokument document = new SDokument(declaration);

                ISigDok signedDocument;
                Result.Verify(EDKService.SignDokument(document, autorizationData, out signedDocument));

                using (System.IO.FileStream fs = new System.IO.FileStream(declarationFiles.SignedPath, System.IO.FileMode.Create))
                {
                    fs.Write(signedDocument.SignedDocumentData, 0, signedDocument.SignedDocumentData.Length);
                }

                SaveStatus(declarationFiles.StatusPath, Repository, Module, 0, 3, DeclarationInFilesRes.DeclarationSigned);

                Result.Verify(Update());
            }
            catch (Exception e)
            {
                result.Add(e);
            }

            return result;
        }

        /// <summary>
        /// Sends the signed bytes and stores the returned reference number as the whole content of
        /// the sent file, which GetRefId later reads back. The status then gets the current
        /// Sender.Gate and code 4. It refuses a declaration that is already sent or not yet signed.
        /// </summary>
        public IResult SendDeclaration()
        {
            Result result = new SResult(DeclarationInFilesRes.SendDeclaration);

            try
            {
                if (declarationFiles == null || string.IsNullOrEmpty(declarationFiles.DeclarationPath))
                {
                    throw new EmptyDeclarationException();
                }

                if (System.IO.File.Exists(declarationFiles.SentPath))
                {
                    throw new DeclarationAlreadySentException(name);
                }

                if (!System.IO.File.Exists(declarationFiles.SignedPath))
                {
                    throw new DeclarationNotSignedException(name);
                }

                byte[] signed = null;
                using (System.IO.FileStream fs = new System.IO.FileStream(declarationFiles.SignedPath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    int size = (int)fs.Length;
                    signed = new byte[size];
                    fs.Read(signed, 0, size);
                }

                IRefId refId = null;

                Result.Verify(EDKService.SendDeclaration(new SSigDok(signed), out refId));
                // An empty reference number is treated as a failure, so no sent file is written
                // and the declaration stays unsent.
                if (refId == null || string.IsNullOrEmpty(refId.StringRefId))
                    throw new InvalidOperationException(string.Format(ExceptionsRes.EmptyReferenceNumberAfterSend, name));

                // zapisujemy numer referencyjny
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(declarationFiles.SentPath, false))
                {
                    sw.Write(refId.StringRefId);
                }
                SaveStatus(declarationFiles.StatusPath, Repository, Module, (int)Sender.Gate, 4, DeclarationInFilesRes.DeclarationSent);

                Result.Verify(Update());
            }
            catch (Exception e)
            {
                result.Add(e);
            }

            return result;
        }

        /// <summary>
        /// Asks for the receipt using the reference number, taken from the field or else read from
        /// the sent file. The receipt file is written only when the status is 200 and a receipt
        /// came back, but the returned status and description are saved in every case. Later calls
        /// can therefore repeat the query until a receipt arrives.
        /// </summary>
        public IResult ConfirmDeclaration()
        {
            Result result = new SResult(DeclarationInFilesRes.ConfirmDeclaration);

            try
            {
                if (declarationFiles == null || string.IsNullOrEmpty(declarationFiles.DeclarationPath))
                    throw new EmptyDeclarationException();

                if (!System.IO.File.Exists(declarationFiles.SentPath))
                    throw new DeclarationNotSentException(name);

                if (System.IO.File.Exists(declarationFiles.UpoPath))
                    throw new DeclarationAlreadyConfirmedException(name);


                // After a reload Fill has already set referenceNumber for a sent declaration; the
                // file read covers an instance whose field is empty.
                if (string.IsNullOrEmpty(referenceNumber))
                    referenceNumber = GetRefId();

                Result.Verify(EDKService.GetDeclarationConfirmation(new SRefId(referenceNumber), out IConfirmation confirm));
                if (confirm.Status == 200 && confirm.UPO != null)
                {
                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(declarationFiles.UpoPath, false))
                    {
                        sw.Write(confirm.UPO.StringUPO);
                    }
                }

                SaveStatus(declarationFiles.StatusPath, Repository, Module, (int)Sender.Gate, confirm.Status, confirm.Description);

                Result.Verify(Update());
            }
            catch (Exception e)
            {
                result.Add(e);
            }

            return result;
        }

        /// <summary>
        /// Deletes the declaration, signed, sent and status files. A declaration that has a receipt
        /// cannot be removed. A sent one cannot be removed while its status code is strictly
        /// between 300 and 400: 301 and 399 block removal, while 300 and 400 do not. Without a sent
        /// file the status is not consulted.
        /// </summary>
        public IResult RemoveDeclaration()
        {
            Result result = new SResult(DeclarationInFilesRes.RemoveDeclaration);

            try
            {
                if (declarationFiles == null || string.IsNullOrEmpty(declarationFiles.DeclarationPath))
                    throw new EmptyDeclarationException();

                if (System.IO.File.Exists(declarationFiles.UpoPath))
                    throw new CannotRemoveConfirmedDeclarationException(name);

                if (System.IO.File.Exists(declarationFiles.SentPath))
                {
                    GetStatus(declarationFiles.StatusPath, out _, out int code, out _);
                    if (code > 300 && code < 400)
                        throw new CannotRemoveDeclarationInProcessingException(name);
                }

                // The declaration file is deleted before the side files; if a later delete fails,
                // the result reports it and the earlier deletions remain.
                System.IO.File.Delete(declarationFiles.DeclarationPath);

                if (System.IO.File.Exists(declarationFiles.SignedPath))
                    System.IO.File.Delete(declarationFiles.SignedPath);

                if (System.IO.File.Exists(declarationFiles.SentPath))
                    System.IO.File.Delete(declarationFiles.SentPath);

                if (System.IO.File.Exists(declarationFiles.StatusPath))
                    System.IO.File.Delete(declarationFiles.StatusPath);
            }
            catch (Exception e)
            {
                result.Add(e);
            }

            return result;
        }

        /// <summary>
        /// Reads the reference number from the receipt. It returns null without a receipt file, or
        /// when there is not exactly one element with that unprefixed name (a qualified-name
        /// match).
        /// </summary>
        public string GetReferenceNumberFromUPO()
        {
            if (declarationFiles == null || string.IsNullOrEmpty(declarationFiles.UpoPath) || !System.IO.File.Exists(declarationFiles.UpoPath))
                return null;

            XmlDocument doc = new XmlDocument();
            doc.PreserveWhitespace = false;
            doc.Load(declarationFiles.UpoPath);

            XmlNodeList reference = doc.GetElementsByTagName("NumerReferencyjny");

            if (reference != null && reference.Count == 1)
                return reference[0].InnerText;

            return null;
        }

        /// <summary>
        /// Returns the declaration file path held by declarationFiles; it needs a prior load.
        /// </summary>
        public string GetDeclarationFolderPath() { return declarationFiles.DeclarationPath; }

        public string GetDeclarationGateFolder() { return declarationFiles.DeclarationGateFolder; }

        public override string ToString()
        {
            // Example: name "A", signed and sent gives "A [Signed] [Sent]"; an empty or null name
            // shows as "<empty>".
            return string.Format("{0}{1}", string.IsNullOrEmpty(name) ? "<empty>" : name, (signed ? " [Signed]" : string.Empty) + (Sent ? " [Sent]" : string.Empty) + (Confirmed ? " [Confirmed]" : string.Empty));
        }

        #endregion // public methods

        #region constructor

        /// <summary>
        /// A fresh instance counts as a declaration (isDeclaration true) and has unknown validity
        /// until loaded.
        /// </summary>
        public DeclarationInFiles() : base()
        {
            name = null;
            repository = module = null;
            code = null;
            taxOfficeId = null;
            version = 0;
            submittingPurpose = FormSubmittingPurpose.Unknown;
            reportYear = null;
            reportPeriod = Months.None;
            taxRemitter = taxPayer = null;
            certificate = null;
            createdTime = sentTime = null;
            referenceNumber = null;
            cutOffDate = null;
            signed = sent = confirmed = false;
            valid = null;
            responseTime = null;
            statusCode = 0;
            statusDescription = null;
            statusGate = 0;
            declarationFiles = null;
            isDeclaration = true;
        }

        /// <summary>
        /// Copies the declared state from another IDeclaration but not its file paths or period
        /// dates, so file-based methods on the copy fail until GetInfo is called.
        /// </summary>
        public DeclarationInFiles(IDeclaration declaration) : this()
        {
            id = declaration.Id;
            name = declaration.Name;
            repository = declaration.Repository;
            module = declaration.Module;
            code = declaration.Code;
            taxOfficeId = declaration.TaxOfficeId;
            version = declaration.Version;
            submittingPurpose = (FormSubmittingPurpose)declaration.SubmittingPurpose;
            reportYear = declaration.ReportYear;
            reportPeriod = declaration.ReportPeriod;
            taxRemitter = declaration.TaxRemitter;
            taxPayer = declaration.TaxPayer;
            createdTime = declaration.CreatedTime;
            certificate = declaration.Certificate;
            sentTime = declaration.SentTime;
            referenceNumber = declaration.ReferenceNumber;
            cutOffDate = declaration.CutOffDate;
            signed = declaration.Signed;
            sent = declaration.Sent;
            confirmed = declaration.Confirmed;
            valid = declaration.Valid;
            responseTime = declaration.ResponseTime;
            statusCode = declaration.StatusCode;
            statusDescription = declaration.StatusDescription;
            statusGate = declaration.StatusGate;
        }

        #endregion // constructor

        #region private methods
        /// <summary>
        /// Each load replaces declarationFiles with a new path set, so nothing from a previous
        /// declaration's paths carries over. Repository and module come from what DeclarationFiles
        /// resolved from the path.
        /// </summary>
        private void _GetInfo(string declarationPath)
        {
            declarationFiles = new DeclarationFiles();
            Result.Verify(declarationFiles.GetFilesInfo(declarationPath));
            repository = declarationFiles.Repository;
            module = declarationFiles.Module;
        }

        /// <summary>
        /// this. is needed because the parameters share the field names; the fields still take the
        /// values DeclarationFiles resolved, not the raw arguments.
        /// </summary>
        private void _GetInfo(string declarationName, string repository, string module)
        {
            declarationFiles = new DeclarationFiles();
            Result.Verify(declarationFiles.GetFilesInfo(declarationName, repository, module));
            this.repository = declarationFiles.Repository;
            this.module = declarationFiles.Module;
        }

        private void _ChangeInfo(string declarationName, string oldRepository, string oldModule, string repository, string module)
        {
            declarationFiles = new DeclarationFiles();
            Result.Verify(declarationFiles.GetFilesInfo(declarationName, oldRepository, oldModule));

            this.repository = repository;
            this.module = module;
        }

        private void _SaveStatus()
        {
            SaveStatus(declarationFiles.StatusPath, repository, module, StatusGate, StatusCode, StatusDescription);
        }

        /// <summary>
        /// Tries the accepted root names in order and returns the namespace of the first match. The
        /// "*" namespace makes the match on local name alone. It returns false with an empty
        /// namespace when none is found.
        /// </summary>
        public static bool CheckDeclaration(XmlDocument doc, out string namespaceURI)
        {
            var roots = new[] { "Deklaracja", "ZgloszenieRej", "ZgloszenieNIP" };

            namespaceURI = string.Empty;

            foreach (string root in roots)
            {
                XmlNodeList rnodes = doc.GetElementsByTagName(root, "*");
                if (rnodes != null && rnodes.Count > 0)
                {
                    namespaceURI = rnodes.Item(0).NamespaceURI;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Fills code, version, purpose, tax office, period and the two parties from the
        /// declaration XML. The Naglowek element is read first, then the Podmiot1 and Podmiot2
        /// entities.
        /// </summary>
        private void GetXmlDeclarationData()
        {
            XmlDocument doc = new XmlDocument();
            doc.PreserveWhitespace = false;
            doc.Load(declarationFiles.DeclarationPath);

            isDeclaration = CheckDeclaration(doc, out string namespaceURI);
            if (!isDeclaration) return;

            XmlNodeList nodes = doc.GetElementsByTagName("Naglowek", "*");
            if (nodes != null && nodes.Count > 0 && nodes[0].HasChildNodes)
            {
                int year = 0, quarter = 0, month = 0;

                // Only the first Naglowek is read. Each child is parsed in its own try, so one bad
                // number leaves that field unchanged and the rest are still read.
                foreach (XmlNode node in nodes[0].ChildNodes)
                {
                    try
                    {
                        // Splitting on ':' and taking the last part drops any prefix, so "x:Rok"
                        // and "Rok" both match.
                        switch (node.Name.Split(':').Last())
                        {
                            case "KodFormularza":
                                code = node.InnerText; break;
                            case "WariantFormularza":
                                version = Convert.ToInt32(node.InnerText); break;
                            case "CelZlozenia":
                                submittingPurpose = (FormSubmittingPurpose)Convert.ToInt32(node.InnerText); break;
                            case "KodUrzedu":
                                taxOfficeId = node.InnerText; break;
                            case "Rok":
                                year = Convert.ToInt32(node.InnerText); break;
                            case "Kwartal":
                                quarter = Convert.ToInt32(node.InnerText); break;
                            case "Miesiac":
                                month = Convert.ToInt32(node.InnerText); break;
                            case "OkresOd":
                                forPeriodFrom = Convert.ToDateTime(node.InnerText); break;
                            case "OkresDo":
                                forPeriodTo = Convert.ToDateTime(node.InnerText); break;
                            case "Data":
                                // Data also sets forPeriodTo, so whichever of OkresDo or Data
                                // comes later in the header wins.
                                forPeriodTo = Convert.ToDateTime(node.InnerText); break;

                            default:
                                break;
                        }
                    }
                    catch { }
                }

                try
                {
                    // A year takes precedence over the OkresOd/OkresDo dates: a month or quarter
                    // recomputes them from the calendar, and a year alone keeps them but yields
                    // only the year text.
                    if (year > 0)
                    {
                        forPeriod = year.ToString();
                        reportYear = Convert.ToInt32(year);
                        reportPeriod = Months.WholeYear;
                        if ((month >= 1) && (month <= 12))
                        {
                            forPeriod += string.Format("/{0}", (month < 10 ? "0" + month.ToString() : month.ToString()));
                            // Months is treated as bit flags with one bit per month: month 3 gives
                            // 2^(3-1) = 4, and the text gains "/03".
                            reportPeriod = (Months)Convert.ToInt32(Math.Pow(2, 0 + month - 1));
                            forPeriodFrom = new DateTime(year, month, 1);
                            forPeriodTo = new DateTime(year, month, DateTime.DaysInMonth(year, month));
                        }
                        // When both month and quarter are given, the quarter wins for reportPeriod
                        // and dates, while the text carries both parts, e.g. year, "/03" and "/I".
                        if ((quarter >= 1) && (quarter <= 4))
                        {
                            string romanQuarter = null;
                            switch (quarter)
                            {
                                case 1: reportPeriod = Months.Quarter1; romanQuarter = "I"; break;
                                case 2: reportPeriod = Months.Quarter2; romanQuarter = "II"; break;
                                case 3: reportPeriod = Months.Quarter3; romanQuarter = "III"; break;
                                case 4: reportPeriod = Months.Quarter4; romanQuarter = "IV"; break;
                            }
                            forPeriod += string.Format("/{0}", romanQuarter);
                            // Quarter 2 starts on day 1 of month (2-1)*3+1 = 4 and ends on the
                            // last day of month 2*3 = 6.
                            forPeriodFrom = new DateTime(year, ((quarter - 1) * 3) + 1, 1);
                            forPeriodTo = new DateTime(year, quarter * 3, DateTime.DaysInMonth(year, quarter * 3));

                        }
                    }
                    else if (forPeriodFrom.HasValue && forPeriodTo.HasValue)
                    {
                        // ToShortDateString uses the current culture, so this text differs between
                        // machines.
                        forPeriod = $"{forPeriodFrom.Value.ToShortDateString()} - {forPeriodTo.Value.ToShortDateString()}";
                    }
                    else if (forPeriodTo.HasValue)
                    {
                        forPeriod = forPeriodTo.Value.ToShortDateString();
                    }
                }
                catch { }
            }

            // Podmiot2 is handled after Podmiot1, so when both carry the same role the second one
            // is kept. An entity with an unknown role, or none, is dropped.
            XmlNodeList reporters = doc.GetElementsByTagName("Podmiot1", "*");
            if (reporters != null)
            {
                ITaxPayer taxpayer = GetXmlDeclarationEntity(reporters);

                if (taxpayer != null)
                {
                    switch (taxpayer.Role)
                    {
                        case TaxPayerRole.TaxPayer:
                            taxPayer = taxpayer;
                            break;
                        case TaxPayerRole.TaxRemitter:
                            taxRemitter = taxpayer;
                            break;
                    }
                }
            }

            XmlNodeList reported = doc.GetElementsByTagName("Podmiot2", "*");
            if (reported != null)
            {
                ITaxPayer taxpayer = GetXmlDeclarationEntity(reported);

                if (taxpayer != null)
                {
                    switch (taxpayer.Role)
                    {
                        case TaxPayerRole.TaxPayer:
                            taxPayer = taxpayer;
                            break;
                        case TaxPayerRole.TaxRemitter:
                            taxRemitter = taxpayer;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a party from the first element of the list. The role comes from its "rola"
        /// attribute and the details from the first OsobaFizyczna or OsobaNiefizyczna child. It
        /// returns null when the list is empty or neither child is present.
        /// </summary>
        private ITaxPayer GetXmlDeclarationEntity(XmlNodeList entity)
        {
            TaxPayerRole role = TaxPayerRole.Unknown;
            if (entity != null && entity.Count > 0 && entity[0].HasChildNodes)
            {
                if ((entity[0].Attributes != null) & (entity[0].Attributes.Count > 0))
                {
                    foreach (XmlAttribute att in entity[0].Attributes)
                    {
                        // The attribute name is compared exactly, so only an unprefixed "rola"
                        // sets the role; otherwise it stays Unknown and the caller drops the
                        // entity.
                        if (att.Name.Equals("rola"))
                        {
                            switch (att.Value)
                            {
                                case "Podatnik":
                                    role = TaxPayerRole.TaxPayer;
                                    break;
                                case "Płatnik":
                                case "Płatnik/Składający":
                                case "Składający":
                                    role = TaxPayerRole.TaxRemitter;
                                    break;
                            }
                        }
                    }
                }
                foreach (XmlNode node in entity[0].ChildNodes)
                {
                    switch (node.LocalName)
                    {
                        case "OsobaFizyczna":
                            NaturalPerson np = new NaturalPerson();
                            np.Role = role;
                            if (node.HasChildNodes)
                            {
                                foreach (XmlNode naturalMember in node.ChildNodes)
                                {
                                    try
                                    {
                                        switch (naturalMember.LocalName)
                                        {
                                            case "NIP":
                                                np.NIP = naturalMember.InnerText; break;
                                            case "ImiePierwsze":
                                                np.FirstName = naturalMember.InnerText; break;
                                            case "Nazwisko":
                                                np.FamilyName = naturalMember.InnerText; break;
                                            case "DataUrodzenia":
                                                np.DateOfBirth = Convert.ToDateTime(naturalMember.InnerText); break;
                                            case "PESEL":
                                                np.PESEL = naturalMember.InnerText; break;
                                            default:
                                                break;
                                        }
                                    }
                                    catch { }
                                }
                            }

                            // Returning here ignores any later sibling, including a second person
                            // element.
                            return np;

                        case "OsobaNiefizyczna":
                            LegalEntity le = new LegalEntity();
                            le.Role = role;
                            if (node.HasChildNodes)
                            {
                                foreach (XmlNode member in node.ChildNodes)
                                {
                                    try
                                    {
                                        switch (member.LocalName)
                                        {
                                            case "NIP":
                                                le.NIP = member.InnerText; break;
                                            case "PelnaNazwa":
                                                le.FullName = member.InnerText; break;
                                            case "REGON":
                                                le.REGON = member.InnerText; break;
                                            default:
                                                break;
                                        }
                                    }
                                    catch { }
                                }
                            }

                            return le;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the whole sent file content as the reference number, exactly as SendDeclaration
        /// wrote it.
        /// </summary>
        private string GetRefId()
        {
            if (declarationFiles == null || string.IsNullOrEmpty(declarationFiles.SentPath) || !System.IO.File.Exists(declarationFiles.SentPath))
                throw new DeclarationNotSentException(name);

            using (System.IO.StreamReader sr = new System.IO.StreamReader(declarationFiles.SentPath))
            {
                return sr.ReadToEnd();
            }
        }
        /// <summary>
        /// Parses a status file into gate, code and description; a missing or empty file leaves
        /// gate 0, code 0 and a null description.
        /// </summary>
        private void GetStatus(string statusPath, out int statusGate, out int statusCode, out string statusDescription)
        {
            statusGate = 0;
            statusCode = 0;
            statusDescription = null;

            if (string.IsNullOrEmpty(statusPath))
                return;

            if (System.IO.File.Exists(statusPath))
            {
                string statusString;
                using (System.IO.StreamReader sr = new System.IO.StreamReader(statusPath))
                {
                    statusString = sr.ReadToEnd();
                }

                if (!string.IsNullOrEmpty(statusString))
                {
                    // The limit of 5 keeps any ';' inside the description: "r;m;1;4;a;b" gives
                    // gate 1, code 4, description "a;b".
                    string[] statuses = statusString.Split(new char[] { ';' }, 5);
                    if (statuses != null && statuses.Length == 5)
                    {
                        try
                        {
                            statusGate = Convert.ToInt32(statuses[2]);
                            statusCode = Convert.ToInt32(statuses[3]);
                            // Gate 1 gets the test-gate label appended to the description.
                            statusDescription = statuses[4] + (statusGate == 1 ? string.Format(" ({0})", Resources.TestGateString) : string.Empty);
                        }
                        catch
                        {
                            // Fields that are not numbers fall back to a raw description with code
                            // 0; the gate is inferred from whether the test-gate label appears in
                            // the text.
                            if (statusString.Contains(Resources.TestGateString))
                                statusGate = 1;
                            else
                                statusGate = 0;

                            statusCode = 0;
                            statusDescription = statusString;
                        }
                    }
                    else
                    {
                        // With fewer than five fields the code stays 0 and the whole text becomes
                        // the description.
                        if (statusString.Contains(Resources.TestGateString))
                            statusGate = 1;

                        statusDescription = statusString;
                    }
                }
            }
        }
        /// <summary>
        /// Returns the single DataWplyniecia element of the receipt in any namespace, parsed with
        /// the current culture, or null when there is not exactly one. A missing receipt throws
        /// instead.
        /// </summary>
        private DateTime? GetDeclarationCutOffDate()
        {
            if (declarationFiles == null || string.IsNullOrEmpty(declarationFiles.UpoPath) || !System.IO.File.Exists(declarationFiles.UpoPath))
                throw new DeclarationNotConfirmedException(name);

            XmlDocument doc = new XmlDocument();
            doc.PreserveWhitespace = false;
            doc.Load(declarationFiles.UpoPath);

            XmlNodeList datareceipt = doc.GetElementsByTagName("DataWplyniecia", "*");
            if (datareceipt != null && datareceipt.Count == 1)
                return DateTime.Parse(datareceipt[0].InnerText);

            return null;
        }

        /// <summary>
        /// Derives the properties in order: the file flags, the file time, the XML data and then
        /// the status. The stage data is read only for the stages the flags show: the certificate
        /// when signed, the sent time and reference number when sent, and the cut-off date when
        /// confirmed. It throws when the declaration file is missing, and each public caller turns
        /// that into its result.
        /// </summary>
        private void Fill()
        {
            if (declarationFiles == null || !System.IO.File.Exists(declarationFiles.DeclarationPath))
            {
                throw new DeclarationNotExistsException(name);
            }

            name = declarationFiles.DeclarationName;

            // Existence alone decides each flag; no file content is checked here.
            signed = System.IO.File.Exists(declarationFiles.SignedPath);
            sent = signed & System.IO.File.Exists(declarationFiles.SentPath);
            confirmed = signed & sent & System.IO.File.Exists(declarationFiles.UpoPath);
            // A signed file implies the declaration passed validation, so valid starts as true;
            // otherwise it starts unknown until the status code says otherwise.
            if (signed)
                valid = true;
            else
                valid = null;

            // The created time is the declaration file's last write time, so any rewrite of the
            // file changes it.
            createdTime = new System.IO.FileInfo(declarationFiles.DeclarationPath).LastWriteTime;

            GetXmlDeclarationData();
            if (!isDeclaration)
                return;

            GetStatus(declarationFiles.StatusPath, out statusGate, out statusCode, out statusDescription);
            // Only codes 0 to 99 affect validity here: code 1 sets valid true and code 2 sets it
            // false. Codes such as 4 or 200 leave the value set above.
            if (statusCode >= 0 && statusCode < 100)
            {
                switch (statusCode)
                {
                    case 1: valid = true; break;
                    case 2: valid = false; break;
                }
            }
            if (signed)
            {
                // A signed declaration must have a readable signed file, or the whole load fails.
                Result.Verify(GetCertificate(out certificate));
            }
            if (sent)
            {
                // The sent file is written once by SendDeclaration, so its last write time serves
                // as the send time.
                sentTime = new System.IO.FileInfo(declarationFiles.SentPath).LastWriteTime;
                referenceNumber = GetRefId();
            }
            if (confirmed)
            {
                cutOffDate = GetDeclarationCutOffDate();
            }
        }

        /// <summary>
        /// Splits a distinguished name on commas into key/value pairs. Keys are trimmed and values
        /// are not, and the first occurrence of a key wins: "CN=A, O=B, CN=C" gives CN "A" and O
        /// "B". Parts without '=' are skipped, and a null or empty name gives an empty dictionary.
        /// </summary>
        internal static Dictionary<string, string> SplitX500DistinguishedName(string name)
        {
            Dictionary<string, string> keyValuePairs = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(name))
            {
                string[] pairs = name.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string pair in pairs)
                {
                    int indx = pair.IndexOf("=");
                    if (indx >= 0 && !keyValuePairs.ContainsKey(pair.Substring(0, indx).Trim()))
                    {
                        keyValuePairs.Add(pair.Substring(0, indx).Trim(), indx >= pair.Length ? string.Empty : pair.Substring(indx + 1, pair.Length - indx - 1));
                    }
                }
            }

            return keyValuePairs;
        }
        #endregion // private methods
    }
}
