/*
 * Adapts the static eDeklaracjeActivation to the IActivation interface by forwarding each call to
 * it. The IResult values returned by its Initialize and Deinitialize are not passed on.
 */
using PrilaDex.JPK.ApplicationLayer.Interface;

namespace PrilaDex.EDK.Activation
{
    /// <summary>
    /// Służy do inicjalizowania logiki zabezpieczenia klucza sprzętowego eDeklaracji
    /// </summary>
    public class EdkActivation : IActivation
    {
        /// <summary>
        /// Metoda wywoływana podczas inicjowania zabezpieczeń w implementacjach danej warstwy.
        /// </summary>
        public void Initialize()
        {
            eDeklaracjeActivation.Initialize();
        }

        /// <summary>
        /// Returns true if application is running in demo or test secur mode.
        /// Called after secur initialization is completed.
        /// </summary>
        public bool IsTestMode()
        {
            // Call this only after Initialize. When the component is in use and Initialize has not
            // completed, Secure is null and reading its flags throws.
            return eDeklaracjeActivation.IsTestMode;
        }

        /// <summary>
        /// Metoda wywoływana podczas zamykania warstwy. Używana w celu deinicjalizacji elementó logiki zabezpieczeń.
        /// </summary>
        public void Deinitialize()
        {
            // Clears the stored component, so a later Initialize builds a new one.
            eDeklaracjeActivation.Deinitialize();
        }
    }
}
