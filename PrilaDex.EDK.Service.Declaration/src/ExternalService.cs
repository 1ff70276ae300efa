/*
 * Static entry points that wrap Signer and Sender calls and report outcomes as IResult values.
 * Apart from the SignDokument pass-throughs and ReceiveConfirmation, each method catches
 * exceptions and adds them to its result. Each method returns early once a step reports Error,
 * which leaves later out values null. Callers either sign and send in one call, or create an
 * IElectronicDeclaration with SignDeclaration, send it with SendDeclaration (which stores the
 * reference id on it), and fetch the UPO by that id.
 */
using System;
using PrilaDex.EDK.Definition;
using PrilaDex.EDK.Service.Send;
using PrilaDex.EDK.Service.Signature;


namespace PrilaDex.EDK.Service.Declaration
{
    public static class ExternalService
    {
        public static IResult SignAndSendDeclaration(IDokument declaration, ICert signature, out ISigDok sigDok,
            out IRefId refId)
        {
            // Out values are cleared first, so they are null on every early return, including when
            // validation throws.
            sigDok = null;
            refId = null;
            // result is reassigned by each step, so a caught exception is added to whichever
            // result was current when it was thrown: this empty SResult if validation throws, or
            // Signer's result if sending throws.
            IResult result = new SResult();
            try
            {
                // The argument checks throw so that the catch below turns them into an error
                // result instead of letting them reach the caller.
                if (declaration == null)
                {
                    throw new ArgumentNullException();
                }

                if (signature == null)
                {
                    throw new ArgumentNullException();
                }

                result = Signer.SignDeclaration(declaration, signature, out sigDok);
                if (result.Error)
                {
                    return result;
                }

                // Sending runs only after signing succeeded, so refId stays null whenever signing
                // reported Error.
                result = Sender.SendDeclaration(sigDok, out refId);
                if (result.Error)
                {
                    return result;
                }
            }
            catch (Exception e)
            {
                return result.Add(e);
            }

            return result;
        }

        public static IResult ReceiveUPO(IRefId refId, out IUPO upo)
        {
            upo = null;
            IResult result = new SResult();
            try
            {
                result = Sender.ReceiveUPO(refId, out upo);
                if (result.Error)
                {
                    return result;
                }
            }
            catch (Exception e)
            {
                // Unlike SignAndSendDeclaration, the exception is added here and control falls
                // through to the common return.
                result.Add(e);
            }

            return result;
        }

        public static IResult SignDeclaration(IDokument dokument, ICert cert,
            out IElectronicDeclaration declaration)
        {
            declaration = null;
            IResult result = new Result("ExternalService.SignDeclaration");
            try
            {
                if (dokument == null)
                {
                    throw new ArgumentNullException();
                }

                ISigDok sigDok = null;
                // Here a named Result is kept, and Signer's result is merged into it with Add,
                // instead of being replaced as in the SResult-based methods.
                result.Add(Signer.SignDeclaration(dokument, cert, out sigDok));
                if (result.Error)
                {
                    return result;
                }

                // The wrapper is created only after signing succeeds, so declaration stays null on
                // any error path.
                declaration = new ElectronicDeclaration(dokument, sigDok);
            }
            catch (Exception e)
            {
                result.Add(e);
            }

            return result;
        }


        /// <summary>
        /// Same flow as the ICert overload, except that Signer receives authorization data instead
        /// of a certificate.
        /// </summary>
        public static IResult SignDeclaration(IDokument dokument, SAutorizationData autorizationData,
            out IElectronicDeclaration declaration)
        {
            declaration = null;
            IResult result = new Result("ExternalService.SignDeclaration");
            try
            {
                if (dokument == null)
                {
                    throw new ArgumentNullException();
                }

                ISigDok sigDok = null;
                result.Add(Signer.SignDeclaration(dokument, autorizationData, out sigDok));
                if (result.Error)
                {
                    return result;
                }

                declaration = new ElectronicDeclaration(dokument, sigDok);
            }
            catch (Exception e)
            {
                result.Add(e);
            }

            return result;
        }

        public static IResult SendDeclaration(IElectronicDeclaration declaration)
        {
            IResult result = new SResult();
            try
            {
                if (declaration == null)
                {
                    throw new ArgumentNullException();
                }

                if (!declaration.IsSigned())
                {
                    // A declaration without a signed document is rejected before anything is sent.
                    throw new ArgumentException();
                }

                ISigDok sigDok = declaration.SignedDocument;

                IRefId refId = null;
                result = Sender.SendDeclaration(sigDok, out refId);
                if (result.Error)
                {
                    return result;
                }

                // Response is set only after Sender reports success, so IsSent stays false after a
                // failed send.
                declaration.Response = refId;
            }
            catch (Exception e)
            {
                result.Add(e);
            }

            return result;
        }

        /// <summary>
        /// Thin pass-throughs to Signer with no try block, so exceptions from Signer reach the
        /// caller directly.
        /// </summary>
        public static IResult SignDokument(IDokument dokument, ICert cert, out ISigDok sigDok)
        {
            return Signer.SignDeclaration(dokument, cert, out sigDok);
        }

        public static IResult SignDokument(IDokument dokument, SAutorizationData autorizationData, out ISigDok sigDok)
        {
            return Signer.SignDeclaration(dokument, autorizationData, out sigDok);
        }

        public static IResult ReceiveConfirmation(IRefId refId, out IConfirmation confirmarion)
        {
            confirmarion = null;
            IUPO upo;
            // This method has no try block, so exceptions propagate. An Error result is returned
            // unchanged, with confirmarion left null.
            var result = Sender.ReceiveUPO(refId, out upo);
            if (result.Error)
            {
                return result;
            }

            // The result is cast to SResult so that its OperationsState and Message can become the
            // confirmation's status and description.
            SResult sResult = result as SResult;
            int status = sResult.OperationsState;
            string description = sResult.Message;
        

            confirmarion = new Confirmation(status, description, upo);
            return result;
        }
    }
}
