namespace PrilaDex.JPK_SF.Interfaces.Services
{
    /// <summary>
    /// Interfejs do pobierania i ustawiania danych (np o firmie) poza rozszerzeniem w jego contexcie (np. plik RCompanyData.xml)
    /// </summary>
    public interface IExternalData<TData>
    {
        /// <summary>
        /// Pushes data to an external store outside the editor's own document.
        /// </summary>
        void SetData(TData data);
    }
}
