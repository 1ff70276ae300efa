using PrilaDex.JPK.ApplicationLayer.Domain;

namespace PrilaDex.JPK.ApplicationLayer.Interface
{
    /// <summary>
    /// The parameters dialog as a module opens it; closing it with valid input writes the files.
    /// </summary>
    public interface IJpkParametersUIService
    {
        bool IsParamsWindowVisible { get; }

        void ShowParamsWindow(JpkParamsViewArgs args);

        void HideParamsWindow();

        bool ActivateParamsWindow();
    }
}
