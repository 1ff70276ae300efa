/*
 * Shows a form where the user completes authorization data, validates it, writes it back into the
 * caller's object and keeps it in MemoryCache.Default for later calls. CompleteAuthorizationData
 * looks up earlier input under a key built from the identifier type, identifier, first name and
 * last name, and fills the form from it when found. When validation fails, a Yes/No/Cancel box is
 * shown through DispatchService, and the answer picks the return value.
 */
using System;
using System.Runtime.Caching;
using System.Windows;
using DevExpress.Xpf.Core;
using PrilaDex.JPK.ApplicationLayer.Helpers;
using PrilaDex.JPK.ApplicationLayer.Interface;
using PrilaDex.JPK.ApplicationLayer.Upload;
using PrilaDex.JPK.ViewLayer.Forms;

namespace PrilaDex.JPK.ViewLayer.Services
{
    public class AuthorizationDataProvider : IAuthorizationDataProvider
    {
        /// <summary>
        /// Returns true only when the form closes with OK and Validate does not throw. Cancel on
        /// the error box gives null. Yes, No or a non-OK form close all give false.
        /// </summary>
        public bool? CompleteAuthorizationData(string purpose, IAuthorizationData authorizationData)
        {
            if (authorizationData is null)
                throw new ArgumentNullException(nameof(authorizationData));

            var authData = GetAuthorizationDataFromCache(authorizationData);

            if (authData == null)
                authData = new AuthorizationData(authorizationData);

            var authDataForm = new AuthorizationDataForm(authData);

            if (authorizationData.HasDataFromDeclaration)
                authDataForm.DisableJpkPart();

            if (!string.IsNullOrEmpty(purpose))
                authDataForm.Text = $@"Dane autoryzujące dla ""{purpose}""";

            if (authDataForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    authDataForm.AuthorizationData.Validate();
                    // The caller's object is updated only after Validate passes, so a rejected
                    // form leaves it as it was.
                    authorizationData.Update(authDataForm.AuthorizationData);
                    // dodaj dane autoryzuj?ce do cache 
                    AddAuthorizationDataIntoCache(authDataForm.AuthorizationData);
                    return true;
                }
                catch (Exception ex)
                {
                    MessageBoxResult diagResult = MessageBoxResult.None;
                    DispatchService.Invoke(new Action(() => diagResult = DXMessageBox.Show(string.Format(Resources.IncorrectAuthorizationDataMessage, ex.Message),
                        Resources.IncorrectAuthorizationDataTitle,
                        MessageBoxButton.YesNoCancel,
                        MessageBoxImage.Exclamation,
                        defaultResult: MessageBoxResult.Cancel)));

                    if (diagResult == MessageBoxResult.Yes)
                        return false;
                    if (diagResult == MessageBoxResult.Cancel)
                        return null;
                }
            }
            return false;
        }

        /// <summary>
        /// Key example: fields T, 123, A and B join to "T|123|A|B". Inputs that differ in any of
        /// the four fields get separate cache entries, and null fields join as empty text.
        /// </summary>
        private static string GetAuthorizationDataCacheKey(IAuthorizationData data) => string.Join("|",
            data.IdentifierType.ToString(),
            data.Identifier,
            data.FirstName,
            data.LastName);

        private static IAuthorizationData GetAuthorizationDataFromCache(IAuthorizationData data)
        {
            var key = GetAuthorizationDataCacheKey(data);
            return MemoryCache.Default.Contains(key) ? (MemoryCache.Default.Get(key) as IAuthorizationData) : null;
        }

        private static void AddAuthorizationDataIntoCache(IAuthorizationData data)
        {
            var authData = new AuthorizationData(data);
            var key = GetAuthorizationDataCacheKey(authData);
            if (MemoryCache.Default.Contains(key))
                MemoryCache.Default[key] = authData;
            else
                MemoryCache.Default.Add(key, authData, new CacheItemPolicy());
        }
        
    }
}
