using System;
using System.Collections.Generic;

using PrilaDex.EDK.Definition;
using PrilaDex.EDK.Service.Declaration;
using PrilaDex.EDK.Service.Signature;
using PrilaDex.EDK.Service.Send;


namespace PrilaDex.EDK.Service.Main
{
    /// <summary>
    /// Fasada głównego serwisu.
    /// </summary>
    public static class EDKService
    {


        /// <summary>
        /// Pobranie danych autoryzacyjnych.
        /// </summary>
        /// <param name="path">Katalog, w którym mogą znajdować się dane autoryzacyjne z poprzednich uruchomień usługi.</param>
        /// <param name="autorizationData">Dane autoryzacyjne.</param>
        /// <returns>Informacje o wykonanych operacjach.</returns>
        public static IResult GetAutorizationData(string path, out SAutorizationData autorizationData)
        {
            // Dane autoryzacyjne.
            autorizationData = null;
            // Informacje o operacjach.
            IResult result = new Result("EDKService.GetAutorizationData");

            // Failures are recorded in the result and never thrown. A null autorizationData with
            // no error in the result means the user cancelled the dialog.
            try
            {
                // Pobranie danych autoryzacyjnych.
                autorizationData = GetAutorizationData(path);
            }
            catch (Exception e)
            {
                // The inner method swallows its own dialog and save errors, so this catch only
                // sees failures from SAutorizationData.Load or from earlier steps.
                result.Add(e);
            }

            return result;
        }



        /// <summary>
        /// Uzyskanie certyfikatu.
        /// </summary>
        /// <param name="cert">Certyfikat.</param>
        /// <returns>Informacje o certyfikacie.</returns>
        public static IResult GetCertificate(out ICert cert)
        {
            // Certyfikat.
            cert = null;
            // Informacje o operacjach.
            IResult result = new Result("EDKService.GetCertificate");

            // A failed lookup is reported through the returned result, so cert stays null. Callers
            // must check result.Error before using cert.
            try
            {
                // Pobranie certyfikatu.
                cert = GetCertificate();
            }
            catch (Exception e)
            {
                result.Add(e);
            }

            return result;
        }



        /// <summary>
        /// Podpisanie dokumentu certyfikatem.
        /// </summary>
        /// <param name="dokument">Dokument do podpisu.</param>
        /// <param name="cert">Certyfikat.</param>
        /// <param name="sigDok">Podpisany dokument.</param>
        /// <returns>Informacje o operacji i jej wynikach.</returns>
        public static IResult SignDokument(IDokument dokument, ICert cert, out ISigDok sigDok)
        {
            // Podpisany dokument.
            sigDok = null;
            // Informacje o operacjach.
            IResult result = new Result();

            try
            {
                // Podpisanie dokumentu.
                result.Add(ExternalService.SignDokument(dokument, cert, out sigDok));
                // This early return leads to the same final return, so the check changes nothing.
                // Any step added after the signing call must sit below it.
                if (result.Error)
                    return result;
            }
            catch (Exception e)
            {
                // Exceptions thrown by ExternalService are added to the same result that already
                // holds its reported errors.
                result.Add(e);
            }

            return result;
        }



        /// <summary>
        /// Podpisanie dokumentu danymi autoryzacyjnymi.
        /// </summary>
        /// <param name="dokument">Dokument do podpisu.</param>
        /// <param name="autorizationData">Dane autoryzacyjne.</param>
        /// <param name="sigDok">Podpisany dokument.</param>
        /// <returns>Informacje o operacji i jej wynikach.</returns>
        public static IResult SignDokument(IDokument dokument, SAutorizationData autorizationData, out ISigDok sigDok)
        {
            // Podpisany dokument.
            sigDok = null;
            // Informacje o operacjach.
            IResult result = new Result();

            try
            {
                // Podpisanie dokumentu.
                result.Add(ExternalService.SignDokument(dokument, autorizationData, out sigDok));
                // Same pattern as the certificate overload: an error reported by the external call
                // ends processing with sigDok as that call left it.
                if (result.Error)
                    return result;
            }
            catch (Exception e)
            {
                result.Add(e);
            }

            return result;
        }



        /// <summary>
        /// Podpisuje deklarację certyfikatem.
        /// </summary>
        /// <param name="dokument">Informacje o dokumencie do podpisania.</param>
        /// <param name="cert">Certyfikat.</param>
        /// <param name="declaration">Podpisana deklaracja.</param>
        /// <returns>Informacje o operacjach.</returns>
        public static IResult SignDeclaration(IDokument dokument, ICert cert, out IElectronicDeclaration declaration)
        {
            // Deklaracja.
            declaration = null;
            // Informacje o wykonanych operacjach.
            IResult result = new Result("EDKService.SignDeclaration");

            // The private overload validates dokument and cert and throws on any error, so every
            // failure lands here and declaration stays null.
            try
            {
                // Podpisanie deklaracji.
                declaration = SignDeclaration(dokument, cert);
            }
            catch (Exception e)
            {
                result.Add(e);
            }

            return result;
        }



        /// <summary>
        /// Podpisywanie deklaracji.
        /// </summary>
        /// <param name="dokuments">Dokumenty do podpisania.</param>
        /// <param name="cert">Certyfikat.</param>
        /// <param name="declarations">Deklaracje.</param>
        /// <returns>Informacje o wykonanych operacjach.</returns>
        public static IResult SignDeclarations(List<IDokument> dokuments, ICert cert, out List<IElectronicDeclaration> declarations)
        {
            // Deklaracje.
            declarations = new List<IElectronicDeclaration>();
            // Informacje o wykonanych operacjach.
            IResult result = new Result("Podpisanie deklaracji");

            // Signing stops at the first failing document. Declarations signed before it stay in
            // the out list, so the caller gets a partial list together with an error result.
            try
            {
                // Sprawdzenie parametrów.
                if (dokuments == null)
                    throw new ArgumentNullException();

                // Podpisanie deklaracji.
                foreach (var dokument in dokuments)
                {
                    // A null element in dokuments throws ArgumentNullException and stops the loop
                    // at that position.
                    var declaration = SignDeclaration(dokument, cert);
                    declarations.Add(declaration);
                }
            }
            catch (Exception e)
            {
                result.Add(e);
            }

            return result;
        }



        /// <summary>
        /// Podpisywanie deklaracji z informacji o dokumencie.
        /// </summary>
        /// <param name="dokuments">Dokumenty do podpisania.</param>
        /// <param name="declarations">Deklaracje.</param>
        /// <returns>Informacje o wykonanych operacjach.</returns>
        public static IResult SignAndSendDeclarations(List<IDokument> dokuments, out List<IElectronicDeclaration> declarations)
        {
            // Deklaracje.
            declarations = null;
            // Informacje o wykonanych operacjach.
            IResult result = new Result("EDKService.SignAndSendDeclarations");

            // Despite its name, this method only fetches a certificate and signs. Nothing here
            // sends the declarations.
            try
            {
                // Sprawdzenie parametrów.
                if (dokuments == null)
                    throw new ArgumentNullException();

                // Pobranie certyfikatu.
                ICert cert = GetCertificate();

                // Podpisanie deklaracji.
                declarations = SignDeclarations(dokuments, cert);
            }
            catch (Exception e)
            {
                // If fetching the certificate fails, declarations stays null. If signing fails
                // partway, it also stays null, because the private SignDeclarations returns only
                // when every document succeeds.
                result.Add(e);
            }

            return result;
        }



        /// <summary>
        /// Odebranie potwierdzenia doręczenia deklaracji.
        /// </summary>
        /// <param name="refId">Numer referencyjny.</param>
        /// <param name="confirmation">Potwierdzenie doręczenia.</param>
        /// <returns>Informancje o odebranych danych.</returns>
        public static IResult GetDeclarationConfirmation(IRefId refId, out IConfirmation confirmation)
        {
            // Potwierdzenie doręczenia.
            confirmation = null;
            // Informacje o operacjach.
            IResult result = new Result("EDKService.GEDKeclarationConfirmation");

            // Odebranie potwierdzenia doręczenia.
            result.Add(ExternalService.ReceiveConfirmation(refId, out confirmation));
            // This call has no try/catch. An exception from ReceiveConfirmation, including one
            // caused by a null refId, reaches the caller instead of being added to the result.
            if (result.Error)
                return result;

            return result;
        }



        /// <summary>
        /// Odebranie UPO.
        /// </summary>
        /// <param name="refId">Numer referencyjny.</param>
        /// <param name="upo">UPO.</param>
        /// <returns>Informacje o wykonanych operacjach.</returns>
        public static IResult GetDeclarationUPO(IRefId refId, out IUPO upo)
        {
            // UPO.
            upo = null;
            // Informacje o wykonanych operacjach.
            IResult result = new Result("EDKService.GetDeclarationUPO");

            try
            {
                // Sprawdzenie parametrów.
                if (refId == null)
                    throw new ArgumentNullException();

                // Odebranie UPO.
                result.Add(ExternalService.ReceiveUPO(refId, out upo));
                // The result already holds the errors, and the BadResultException thrown here is
                // added to it again in the catch, so the errors may appear twice.
                if (result.Error)
                    throw new BadResultException(result);
            }
            catch (Exception e)
            {
                result.Add(e);
            }

            return result;
        }



        /// <summary>
        /// Pobiera UPO.
        /// </summary>
        /// <param name="declaration">Deklaracja.</param>
        /// <returns>Informacje o wykonanych operacjach.</returns>
        public static IResult GetDeclarationUPO(IElectronicDeclaration declaration)
        {
            // Informacje o wykonanych operacjach.
            IResult result = new Result("EDKService.GetDeclarationUOP");

            // This overload stores the UPO on declaration.Confirmation and does not return it. It
            // needs declaration.Response to already hold the reference number returned by sending.
            try
            {
                // Odebranie UPO.
                GetDeclarationUPO(declaration, false);
            }
            catch (Exception e)
            {
                result.Add(e);
            }

            return result;
        }



        /// <summary>
        /// Pobieranie potwierdzeń doręczenia.
        /// </summary>
        /// <param name="declarations">Deklaracje.</param>
        /// <returns>Informacje o wykonanych operacjach.</returns>
        public static IResult GetDeclarationsUPO(List<IElectronicDeclaration> declarations)
        {
            // Informacje o wykonanych operacjach.
            IResult result = new Result("EDKService.GetDeclarationsUPO");

            // Processing stops at the first declaration whose UPO cannot be fetched. Declarations
            // handled before it keep their Confirmation set.
            try
            {
                // Odebranie potwierdzeń doręczenia.
                GetDeclarationsUPO(declarations, false);
            }
            catch (Exception e)
            {
                result.Add(e);
            }

            return result;
        }



        /// <summary>
        /// Wysyła deklarację.
        /// </summary>
        /// <param name="declaration">Deklaracja.</param>
        /// <returns>Informacje o wykonanych operacjach.</returns>
        public static IResult SendDeclaration(IElectronicDeclaration declaration)
        {
            // Informacje o wykonanych operacjach.
            IResult result = new Result("EDKService.SendDeclaration");

            // The reference number is not stored anywhere here. Whatever
            // ExternalService.SendDeclaration does with the declaration determines what
            // GetDeclarationUPO later reads.
            try
            {
                // Wysłanie deklaracji.
                SendDeclaration(declaration, false);
            }
            catch (Exception e)
            {
                result.Add(e);
            }

            return result;
        }



        /// <summary>
        /// Wysyłanie deklaracji.
        /// </summary>
        /// <param name="declarations">Deklaracje.</param>
        /// <returns>Informacje o wykonanych operacjach.</returns>
        public static IResult SendDeclarations(List<IElectronicDeclaration> declarations)
        {
            // Informacje o wykonanych operacjach.
            IResult result = new Result("EDKService.SendDeclarations");

            // Declarations are sent one at a time, and the first failure stops the rest. The
            // declarations already sent are not rolled back.
            try
            {
                // Wysłanie deklaracji.
                SendDeclarations(declarations, false);
            }
            catch (Exception e)
            {
                result.Add(e);
            }

            return result;
        }



        /// <summary>
        /// Wysyła podpisany dokument.
        /// </summary>
        /// <param name="signedDok">Podpisany dokument.</param>
        /// <param name="refId">Numer referencyjny.</param>
        /// <returns>Informacje o wykonanych operacjach.</returns>
        public static IResult SendDeclaration(SSigDok signedDok, out IRefId refId)
        {
            // Numer referencyjny.
            refId = null;
            // Informacje o wykonanych operacjach.
            IResult result = new Result("EDKService.SendDeclaration");

            // Unlike SendDeclaration(IElectronicDeclaration), this overload goes through Sender
            // rather than ExternalService and hands the reference number back to the caller.
            try
            {
                // Wysłanie wiadomości.
                refId = SendDeclaration(signedDok);
            }
            catch (Exception e)
            {
                result.Add(e);
            }

            return result;
        }



        /// <summary>
        /// Wysyła podpisany dokument.
        /// </summary>
        /// <param name="signedDok">Podpisany dokument.</param>
        /// <returns>Numer referencyjny.</returns>
        private static IRefId SendDeclaration(SSigDok signedDok)
        {
            // Sprawdzenie poprawności parametrów.
            if (signedDok == null)
                throw new ArgumentNullException();

            // Numer referencyjny.
            IRefId refId;

            // Wysłanie deklaracji.
            IResult result = Sender.SendDeclaration(signedDok, out refId);
            // Failed results are turned into exceptions so the public wrapper can collect them
            // through a single catch.
            if (result.Error)
                throw new BadResultException(result);

            // Zwrócenie numeru referencyjnego.
            return refId;
        }



        /// <summary>
        /// Wysyła deklarację.
        /// </summary>
        /// <param name="declaration">Deklaracja.</param>
        /// <param name="reserved">Zarezerwowane dla potrzeb wydzielania zestawów metod do osobnego serwisu (nigdy nie używane).</param>
        private static void SendDeclaration(IElectronicDeclaration declaration, bool reserved)
        {
            // Sprawdzenie poprawności parametrów.
            if (declaration == null)
                throw new ArgumentNullException();

            // Wysłanie deklaracji.
            IResult result = ExternalService.SendDeclaration(declaration);
            // The reserved flag exists only so this overload's signature differs from the public
            // one. Its value is never read.
            if (result.Error)
                throw new BadResultException(result);
        }



        /// <summary>
        /// Wysyłanie deklaracji.
        /// </summary>
        /// <param name="declarations">Deklaracje.</param>
        /// <param name="reserved">Zarezerwowane dla potrzeb wydzielania zestawów metod do osobnego serwisu (nigdy nie używane).</param>
        private static void SendDeclarations(List<IElectronicDeclaration> declarations, bool reserved)
        {
            // Sprawdzenie parametrów.
            if (declarations == null)
                throw new ArgumentNullException();

            // Wysłanie deklaracji.
            foreach (var declaration in declarations)
                SendDeclaration(declaration, reserved);
        }



        /// <summary>
        /// Uzyskuje certyfikat.
        /// </summary>
        /// <returns>Certyfikat.</returns>
        private static ICert GetCertificate()
        {
            // Certyfikat.
            ICert cert;

            // Odczyt certyfikatu.
            IResult result = SignatureService.GetElectronicSignature(out cert);
            // cert is returned only when the result reports no error. A successful call is assumed
            // to set it.
            if (result.Error)
                throw new BadResultException(result);

            // Zwrócenie certyfikatu.
            return cert;
        }



        /// <summary>
        /// Pobranie danych autoryzacyjnych.
        /// </summary>
        /// <param name="path">Katalog, w którym mogą znajdować się dane autoryzacyjne z poprzednich uruchomień usługi.</param>
        /// <returns>Dane autoryzacyjne.</returns>
        private static SAutorizationData GetAutorizationData(string path)
        {
            // Informacja o wykonanych operacjach.
            IResult result = new SResult();

            // Odczyt danych autoryzacyjnych z poprzednich uruchomień.
            SAutorizationData autorizationData = SAutorizationData.Load(path);
            // Jeśli nie znaleziono danych autoryzacyjnych.
            if (autorizationData == null)
                // Utworzenie nowych danych autoryzacyjnych.
                autorizationData = new SAutorizationData();

            // Loading sits outside the try, so errors from Load propagate to the public wrapper.
            // Only the dialog and save errors are caught here.
            try
            {
                // Utworzenie formularza.
                GetAutorizationDataForm form = new GetAutorizationDataForm(autorizationData);

                // Podanie danych przez użytkownika.
                if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return null;

                // Zapisanie danych do pliku.
                autorizationData.Save(path);
            }
            catch (Exception e)
            {
                // The result is a local and is never returned, so a failed save is silently lost.
                // The caller still gets the data the user entered.
                result.Add(e);
            }

            // On a save failure, the in-memory data is returned even though the file was not
            // written. null is returned only on cancel.
            return autorizationData;
        }



        /// <summary>
        /// Podpisuje deklarację certyfikatem.
        /// </summary>
        /// <param name="dokument">Dokument do podpisania w formacie właściwym dla różnych firm oprogramowania.</param>
        /// <param name="cert">Certyfikat.</param>
        /// <returns>Deklaracja.</returns>
        private static IElectronicDeclaration SignDeclaration(IDokument dokument, ICert cert)
        {
            // Sprawdzenie poprawności parametrów.
            if (dokument == null)
                throw new ArgumentNullException();
            // Both checks throw the same parameterless exception, so the message does not say
            // which argument was null.
            if (cert == null)
                throw new ArgumentNullException();

            // Deklaracja.
            IElectronicDeclaration declaration;

            // Podpisywanie deklaracji.
            IResult result = ExternalService.SignDeclaration(dokument, cert, out declaration);
            // This is the single signing path for both the public single-document and the list
            // methods. The declaration comes from ExternalService's out parameter.
            if (result.Error)
                throw new BadResultException(result);

            // Zwrócenie deklaracji.
            return declaration;
         }



        /// <summary>
        /// Podpisuje deklaracje.
        /// </summary>
        /// <param name="dokuments">Dokumenty do podpisania w formacie właściwym dla różnych firm oprogramowania.</param>
        /// <param name="cert">Certyfikat.</param>
        /// <returns>Deklaracje.</returns>
        private static List<IElectronicDeclaration> SignDeclarations(List<IDokument> dokuments, ICert cert)
        {
            // Sprawdzenie poprawności parametrów.
            if (dokuments == null)
                throw new ArgumentNullException();
            // The certificate is checked once for the whole list. Any failed document discards the
            // whole list, because nothing is returned on an exception.
            if (cert == null)
                throw new ArgumentNullException();

            // Deklaracje.
            List<IElectronicDeclaration> declarations = new List<IElectronicDeclaration>();

            // Podpisanie deklaracji.
            foreach (var dokument in dokuments)
            {
                var declaration = SignDeclaration(dokument, cert);
                declarations.Add(declaration);
            }

            // Zwrócenie deklaracji.
            return declarations;
        }



        /// <summary>
        /// Odbiera UPO.
        /// </summary>
        /// <param name="refId">Numer referencyjny.</param>
        /// <returns>UPO.</returns>
        private static IUPO GetDeclarationUPO(IRefId refId)
        {
            // Sprawdzenie poprawności parametrów.
            if (refId == null)
                throw new ArgumentNullException();

            // UPO.
            IUPO upo;

            // Odebranie UPO.
            IResult result = ExternalService.ReceiveUPO(refId, out upo);
            // Used by the declaration-based UPO methods. The public refId overload calls
            // ExternalService directly instead.
            if (result.Error)
                throw new BadResultException(result);

            // Przekazanie UPO.
            return upo;
        }



        /// <summary>
        /// Odbiera UPO.
        /// </summary>
        /// <param name="declaration">Deklaracja.</param>
        /// <param name="reserved">Zarezerwowane dla potrzeb wydzielania zestawów metod do osobnego serwisu (nigdy nie używane).</param>
        private static void GetDeclarationUPO(IElectronicDeclaration declaration, bool reserved)
        {
            // Sprawdzenie poprawności parametrów.
            if (declaration == null)
                throw new ArgumentNullException();

            // Odebranie UPO.
            declaration.Confirmation = GetDeclarationUPO(declaration.Response);
        }



        /// <summary>
        /// Odbieranie UPO.
        /// </summary>
        /// <param name="declarations">Deklaracje.</param>
        /// <param name="reserved">Zarezerwowane dla potrzeb wydzielania zestawów metod do osobnego serwisu (nigdy nie używane).</param>
        private static void GetDeclarationsUPO(List<IElectronicDeclaration> declarations, bool reserved)
        {
            // Sprawdzenie poprawności parametrów.
            if (declarations == null)
                throw new ArgumentNullException();

            // Odebranie UPO.
            foreach (var declaration in declarations)
                GetDeclarationUPO(declaration, false);
        }


    }
}
