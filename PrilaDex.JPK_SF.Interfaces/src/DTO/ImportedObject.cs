using System.Collections.Generic;

namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    /// <summary>
    /// Interfejs informujący, czy dany obiekt został lub ma zostać zaimportowany
    /// oraz jakie informacje na ten temat powinny być dostępne.
    /// </summary>
    public interface ImportedObject
    {
        /// <summary>
        /// czy obiekt ma zostać zaimportowany, ustawiane przez np. okno dialogowe.
        /// </summary>
        bool Imported { get; set; }

        /// <summary>
        /// Lista informacji o obiekcie. Używane np. przez okno importu.
        /// </summary>
        IList<string> Details { get; }
    }
}
