/*
 * Wraps Cryptoki token calls in Windows Forms dialogs for choosing a token, entering a PIN,
 * picking certificates and registering a token certificate in the current user's personal store.
 * Verify turns every non-OK Cryptoki return code into an exception. The dialog methods call it
 * around each library step, so one catch block per method can show the failure in a message box
 * and return null. GetCertificateFromToken and RegiesterCertificateFromToken share one path:
 * SelectToken, open a session, FindObjects, wrap each CertificateX509 found with its Id and Token,
 * then let the user pick. Their finally blocks log out and close whatever session was opened, on
 * every exit path including early returns.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using PrilaDex.EDK.Crypto.UI;

namespace PrilaDex.EDK.Crypto
{
    /// <summary>
    /// Cryptoki User Interface Library
    /// </summary>
    public static class FCryptokiUI
    {
        /// <summary>
        /// Check if error and throws exception
        /// </summary>
        /// <param name="result">Error code</param>
        public static void Verify(Int32 result)
        {
            if (result != (int)PKCS11.CK_RV.CKR_OK)
            {
                // Codes -2 and -1 are checked before the enum lookup and raise a plain Exception,
                // not a CryptokiException, so a caller catching only CryptokiException will not
                // see a user cancel or an internal error.
                if (result == -2)
                {
                    throw new Exception(CryptokiRes.CancelByUserMessage);
                }
                else if (result == -1)
                {
                    throw new Exception(CryptokiRes.ErrorInternalMessage);
                }
                else if (Enum.IsDefined(typeof(PKCS11.CK_RV), (UInt32)result))
                {
                    string Message = null;
                    // Each PIN and token-presence case picks a fixed resource text;
                    // CKR_PIN_INCORRECT and CKR_PIN_INVALID share one text, as do
                    // CKR_DEVICE_REMOVED and CKR_TOKEN_NOT_PRESENT.
                    switch (result)
                    {
                        case (int)PKCS11.CK_RV.CKR_PIN_EXPIRED:
                            Message = CryptokiRes.ErrorPinExpired;
                            break;
                        case (int)PKCS11.CK_RV.CKR_PIN_INCORRECT:
                        case (int)PKCS11.CK_RV.CKR_PIN_INVALID:
                            Message = CryptokiRes.ErrorPinIncorrect;
                            break;
                        case (int)PKCS11.CK_RV.CKR_PIN_LOCKED:
                            Message = CryptokiRes.ErrorPinLocked;
                            break;
                        case (int)PKCS11.CK_RV.CKR_DEVICE_REMOVED:
                        case (int)PKCS11.CK_RV.CKR_TOKEN_NOT_PRESENT:
                            Message = CryptokiRes.ErrorTokenNotPresent;
                            break;
                        case (int)PKCS11.CK_RV.CKR_KEY_HANDLE_INVALID:
                            Message = CryptokiRes.KeyHandleInvalid;
                            break;
                        default:
                            {
                                // Other defined codes get both the number and the enum member name
                                // formatted into the message, so the text names the exact CK_RV
                                // value.
                                PKCS11.CK_RV enumResult = (PKCS11.CK_RV)((UInt32)result);
                                Message = string.Format(CryptokiRes.ErrorCryptokiMessage, result, enumResult.ToString());
                                break;
                            }
                    }
                    // The raw code travels with the exception as its error code, so callers can
                    // branch on it instead of parsing the message.
                    throw new CryptokiException(Message, result);
                }
                else
                {
                    // A code the enum has no member for only gets its number formatted into the
                    // generic text.
                    throw new CryptokiException(string.Format(CryptokiRes.ErrorMessage, result), result);
                }
            }
        }

        /// <summary>
        /// EnterPin Dialog
        /// </summary>
        /// <param name="token">token</param>
        /// <param name="title">title</param>
        /// <param name="owner">owner</param>
        /// <returns>pin</returns>
        public static String EnterPin(Token token, string title, IWin32Window owner)
        {
            try
            {
                // A missing token, token info, slot or slot info returns null without any dialog,
                // because the dialog needs the slot description, label, serial number and PIN
                // length limits.
                if (token == null || token.Info == null || token.Slot == null || token.Slot.Info == null)
                {
                    return null;
                }
                // The default cursor is used while the dialog waits for input, and the using block
                // keeps that cursor change to the dialog's lifetime.
                using (new SetCursorScope(owner, System.Windows.Forms.Cursors.Default))
                {
                    EnterPinDlg dlg = new EnterPinDlg(title, token.Slot.Info.SlotDescription, token.Info.Label, token.Info.SerialNumber, token.Info.MinPinLen, token.Info.MaxPinLen);
                    if (dlg.ShowDialog(owner) == System.Windows.Forms.DialogResult.OK)
                    {
                        // The PIN is returned only on OK; cancelling or closing the dialog falls
                        // through to the final null.
                        return dlg.PIN;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown rather than rethrown, so callers get null for cancel, missing
                // information and failure alike.
                MessageBox.Show(owner, ex.Message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return null;
        }

        /// <summary>
        /// EnterPin Dialog
        /// </summary>
        /// <param name="token">token</param>
        /// <param name="title">title</param>
        /// <returns>pin</returns>
        public static String EnterPin(Token token, string title)
        {
            // Passes a null owner, so the dialog and any error box have no owner window.
            return EnterPin(token, title, null);
        }

        /// <summary>
        /// SelectCertificateFromCollection
        /// </summary>
        /// <param name="certificates">certificates</param>
        /// <param name="title">title</param>
        /// <param name="message">message</param>
        /// <param name="multiSeselect">multiSeselect</param>
        /// <param name="owner">owner</param>
        /// <returns>selectedCertificates</returns>
        public static X509Certificate2Collection SelectCertificateFromCollection(X509Certificate2Collection certificates, string title, string message, bool multiSeselect, IWin32Window owner)
        {
            try
            {
                // Null is returned when the user cancels or when building or showing the dialog
                // throws, in which case the exception text is shown first.
                SelectCertificateDlg dlg = new SelectCertificateDlg(certificates, title, message, multiSeselect);
                if (dlg.ShowDialog(owner) == System.Windows.Forms.DialogResult.OK)
                {
                    return dlg.SelectedCertificates;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(owner, ex.Message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return null;
        }

        /// <summary>
        /// SelectCertificateFromCollection
        /// </summary>
        /// <param name="certificates">certificates</param>
        /// <param name="title">title</param>
        /// <param name="message">message</param>
        /// <param name="multiSeselect">multiSeselect</param>
        /// <returns>selectedCertificates</returns>
        public static X509Certificate2Collection SelectCertificateFromCollection(X509Certificate2Collection certificates, string title, string message, bool multiSeselect)
        {
            try
            {
                // Same as the owned overload, but ShowDialog and MessageBox are called without an
                // owner window.
                SelectCertificateDlg dlg = new SelectCertificateDlg(certificates, title, message, multiSeselect);
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    return dlg.SelectedCertificates;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return null;
        }

        /// <summary>
        /// Gets the certificate from token.
        /// </summary>
        /// <param name="owner">owner</param>
        /// <returns>selectedCertificates</returns>
        public static X509Certificate2Collection GetCertificateFromToken(IWin32Window owner)
        {
            // Declared outside try so the finally block can log out and close the session even
            // when a later step throws.
            Session session = null;
            try
            {

                Token token = null;
                using (new SetCursorScope(owner))
                {
                    // Null from SelectToken means cancel or an error already reported there;
                    // returning here leaves session null, so finally does nothing.
                    if ((token = SelectToken(owner)) == null)
                        return null;

                    // Verify throws on any non-OK code, so FindObjects only runs on an opened
                    // session; FindObjects fills session.Objects, which the loop below reads.
                    Verify(token.OpenSession(false, out session));
                    Verify(session.FindObjects());
                }

                X509Certificate2Collection certificates = new X509Certificate2Collection();

                if (session.Objects != null)
                {
                    foreach (CryptokiObject obj in session.Objects)
                    {
                        if (obj is CertificateX509 && obj is CertificateX509)
                        {
                            // Each certificate is wrapped together with its object Id and owning
                            // Token, so the selected certificate still carries the token it came
                            // from.
                            certificates.Add(new X509Certificate2OnSmartCard((obj as CertificateX509).Value, (obj as CertificateX509).Id, token));
                        }
                    }
                }
                // The no-certificate message is shown only when FindObjects returned no objects at
                // all.
                if ((session.Objects == null) || (session.Objects.Length == 0))
                {
                    MessageBox.Show(owner, CryptokiRes.ThereIsNoCertificateOnToken, CryptokiRes.GetCertificateFromToken, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return null;
                }
                // Single selection is requested, with fixed resource texts for the title and
                // message.
                SelectCertificateDlg dlg = new SelectCertificateDlg(certificates, CryptokiRes.SelectCertificateTitle, CryptokiRes.SelectCertificateMessage, false);
                if (dlg.ShowDialog(owner) == System.Windows.Forms.DialogResult.OK)
                {
                    return dlg.SelectedCertificates;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(owner, ex.Message, CryptokiRes.GetCertificateFromToken, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Logout comes before Close, and each is guarded by its state flag, so a session
                // that never logged in or is already closed is left as it is.
                if (session != null)
                {
                    if (session.IsLoggedIn)
                        session.Logout();

                    if (session.IsOpen)
                        session.Close();
                }
            }

            return null;
        }

        /// <summary>
        /// Register the certificate from token in usre's personal store.
        /// </summary>
        /// <param name="owner">owner</param>
        public static void RegiesterCertificateFromToken(IWin32Window owner)
        {
            Session session = null;
            try
            {
                Token token = null;
                using (new SetCursorScope(owner))
                {
                    // Same token selection and object search as GetCertificateFromToken; only what
                    // happens after the user picks a certificate differs.
                    if ((token = SelectToken(owner)) == null)
                        return;

                    Verify(token.OpenSession(false, out session));
                    Verify(session.FindObjects());
                }

                X509Certificate2Collection certificates = new X509Certificate2Collection();

                if (session.Objects != null)
                {
                    foreach (CryptokiObject obj in session.Objects)
                    {
                        if (obj is CertificateX509 && obj is CertificateX509)
                        {
                            certificates.Add(new X509Certificate2OnSmartCard((obj as CertificateX509).Value, (obj as CertificateX509).Id, token));
                        }
                    }
                }
                if ((session.Objects == null) || (session.Objects.Length == 0))
                {
                    MessageBox.Show(owner, CryptokiRes.ThereIsNoCertificateOnToken, CryptokiRes.GetCertificateFromToken, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                SelectCertificateDlg dlg = new SelectCertificateDlg(certificates, CryptokiRes.SelectCertificateTitle, CryptokiRes.SelectCertificateMessage, false);
                // The Count check guards the SelectedCertificates[0] index below.
                if (dlg.ShowDialog(owner) == System.Windows.Forms.DialogResult.OK && dlg.SelectedCertificates != null && dlg.SelectedCertificates.Count > 0)
                {
                    string containerName = null;
                    X509Certificate2OnSmartCard certOnSmartCard;
                    using (new SetCursorScope(owner))
                    {
                        // The cast relies on the dialog returning the X509Certificate2OnSmartCard
                        // instances built above, since the CSP name is then read through the token
                        // each one carries.
                        certOnSmartCard = dlg.SelectedCertificates[0] as X509Certificate2OnSmartCard;
                        certOnSmartCard.PublicKey.Key.ToXmlString(false);
                        // The container name is derived from the slot's CSP name and the
                        // certificate; a null or empty result skips registration and shows
                        // ErrorContainerName.
                        containerName = BaseSmartCardCryptoProvider.GetContainerName(certOnSmartCard.Token.Slot.CryptokiObject.CspName, certOnSmartCard);
                    }
                    if (!string.IsNullOrEmpty(containerName))
                    {
                        IntPtr infoPtr = IntPtr.Zero;

                        using (new SetCursorScope(owner))
                        {
                            // CRYPT_KEY_PROV_INFO tells CryptoAPI which provider and key container
                            // belong to the certificate; provider type 1 is PROV_RSA_FULL.
                            CRYPT32.CRYPT_KEY_PROV_INFO info = new CRYPT32.CRYPT_KEY_PROV_INFO();
                            info.pwszProvName = certOnSmartCard.Token.Slot.CryptokiObject.CspName;
                            info.pwszContainerName = containerName;
                            info.dwProvType = 1; // not PROV_RSA_AES
                            info.dwFlags = 1; //CERT_SET_KEY_PROV_HANDLE_PROP_ID
                            info.cProvParam = 0;
                            info.rgProvParam = IntPtr.Zero;
                            info.dwKeySpec = 2; //AT_SIGNATURE

                            // The structure is copied into unmanaged memory because
                            // CertSetCertificateContextProperty takes a raw pointer; false means
                            // no earlier block at infoPtr is destroyed first.
                            infoPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(CRYPT32.CRYPT_KEY_PROV_INFO)));
                            Marshal.StructureToPtr(info, infoPtr, false);
                        }

                        // Property id 2 is CERT_KEY_PROV_INFO_PROP_ID, which attaches the provider
                        // info to the certificate context behind Handle; the certificate is added
                        // to the CurrentUser My store only if this call succeeds.
                        if (CRYPT32.CertSetCertificateContextProperty(certOnSmartCard.Handle, 2, 0, infoPtr))
                        {
                            X509Store memoryStore = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                            memoryStore.Open(OpenFlags.ReadWrite);
                            memoryStore.Add(certOnSmartCard);
                            memoryStore.Close();
                            MessageBox.Show(owner, CryptokiRes.RegiesterCertificateSuccess, CryptokiRes.RegiesterCertificateFromToken, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show(owner, CryptokiRes.ErrorSetCertificateContextProperty, CryptokiRes.RegiesterCertificateFromToken, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        MessageBox.Show(owner, CryptokiRes.ErrorContainerName, CryptokiRes.RegiesterCertificateFromToken, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the steps above, including those raised by Verify, ends here
                // in a message box, because the method has no return value to signal failure.
                MessageBox.Show(owner, ex.Message, CryptokiRes.GetCertificateFromToken, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (session != null)
                {
                    if (session.IsLoggedIn)
                        session.Logout();

                    if (session.IsOpen)
                        session.Close();
                }
            }
        }

        /// <summary>
        /// Enumerates all slots and their tokens, then shows a selection dialog; it returns the
        /// chosen token, or null on cancel or on any error after showing a message box.
        /// </summary>
        public static Token SelectToken(IWin32Window owner)
        {
            Dictionary<string, Token[]> tokens;
            try
            {
                using (new SetCursorScope(owner))
                {
                    Slot[] slots;
                    Verify(FCryptoki.GetAllSlots(out slots));
                    Verify(FCryptoki.GetTokens(slots, out tokens, true));
                }

                using (new SetCursorScope(owner, System.Windows.Forms.Cursors.Default))
                {
                    SelectTokenDlg dlg = new SelectTokenDlg(tokens, CryptokiRes.SelectTokenTitle, CryptokiRes.SelectTokenMessage);
                    // The refresh handler lets the open dialog reload its token dictionary without
                    // being closed and shown again.
                    dlg.RefreshTokens += new RefreshTokensHandler(selectToken_RefreshTokens);
                    // Any dialog result other than OK, including cancel, gives null.
                    if (dlg.ShowDialog(owner) != System.Windows.Forms.DialogResult.OK)
                    {
                        return null;
                    }
                    return dlg.SelectedToken;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(owner, ex.Message, CryptokiRes.GetCertificateFromToken, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return null;
        }

        /// <summary>
        /// Handles the dialog's refresh request by restarting the library and enumerating slots and
        /// tokens again.
        /// </summary>
        private static void selectToken_RefreshTokens(object sender, out Dictionary<string, Token[]> tokens, IWin32Window owner)
        {
            // The out parameter is set to null first, so on any failure the dialog receives null;
            // it is assigned the new dictionary only after GetTokens succeeds.
            tokens = null;
            try
            {                
                using (new SetCursorScope(owner))
                {
                    // The library is shut down and started again before slots are enumerated, so
                    // the list comes from a fresh initialization; if Deinitialize fails,
                    // Initialize is never reached.
                    Verify(FCryptoki.Deinitialize());
                    Verify(FCryptoki.Initialize());

                    Slot[] slots;
                    Verify(FCryptoki.GetAllSlots(out slots));
                    Dictionary<string, Token[]> tokensDictionary;
                    Verify(FCryptoki.GetTokens(slots, out tokensDictionary, true));
                    tokens = tokensDictionary;
                }

            }
            catch (Exception ex)
            {
                // The error box has no owner window, and after it the dialog receives the null
                // token list set above.
                MessageBox.Show(ex.Message, CryptokiRes.GetCertificateFromToken, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
