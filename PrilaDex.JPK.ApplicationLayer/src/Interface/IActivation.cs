namespace PrilaDex.JPK.ApplicationLayer.Interface
{
    /// <summary>
    /// Licence logic of a layer that sends JPK files: the view layer (SendJpkViewModel) runs it before
    /// each send and asks for the test mode before it uses the production gate; the e-declarations
    /// module implements it (PrilaDex.EDK.Activation.EdkActivation).
    /// </summary>
    public interface IActivation
    {
        /// <summary>Starts the licence logic of the layer.</summary>
        void Initialize();

        /// <summary>True when the licence is a demo or test one; asked after Initialize.</summary>
        bool IsTestMode();

        /// <summary>Stops the licence logic when the layer closes.</summary>
        void Deinitialize();
    }
}
