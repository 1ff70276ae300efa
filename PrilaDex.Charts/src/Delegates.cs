using System;
using System.Runtime.InteropServices;

namespace PrilaDex.Charts
{

    /// <summary>
    /// Bazowa klasa dla klas z argumentami uruchamianych danych
    /// </summary>
    public abstract class SaveEventArgs : EventArgs
    {
        /// <summary>
        /// This tells the save handler how to store the chart.
        /// </summary>
        public SaveOption SaveOption { get; set; }
    }

    /// <summary>
    /// Funkcja wywoływana gdy użytkownik zażąda wykonania wykresu
    /// </summary>
    /// <typeparam name="T">Określa typ obiektu do uruchomienia</typeparam>
    public delegate void RunChartEventHandler<T>(object sender, T args) where T : EventArgs;

    /// <summary>
    /// Funkcja wywoływana gdy użytkownik zażąda wykonania wszystkich wykresów
    /// </summary>
    /// <typeparam name="T">Określa typ obiektu do uruchomienia</typeparam>
    public delegate void RunForAllChartEventHandler<T>(object sender, T args) where T : EventArgs;

    /// <summary>
    /// Funkcja wywoływana gdy użytkownik zażąda usunięcia wykresu
    /// </summary>
    /// <typeparam name="T">Określa typ obiektu do usunięcia</typeparam>
    /// <returns>Zwraca błąd lub komunikat</returns>
    public delegate SaveChartDataResult RemoveChartEventHandler<T>(object sender, T args) where T : EventArgs;

    /// <summary>
    /// Funkcja wywoływana gdy zmienia się wykres i użytkownik chce zapisać zmiany
    /// </summary>
    /// <typeparam name="T">Określa typ obiektu do zapisania</typeparam>
    /// <returns>Zwraca błąd lub komunikat</returns>
    public delegate SaveChartDataResult SaveChangeChartEventHandler<T>(object sender, T args) where T : EventArgs;

    /// <summary>
    /// Funkcja wywoływana podczas zapisywania definicji wykresu
    /// </summary>
    /// <typeparam name="T">Określa typ obiektu do z apisania</typeparam>
    /// <returns>Zwraca błąd lub komunikat</returns>
    [ComVisible(false)]
    public delegate SaveChartDataResult SaveChartDefinitionEventHandler<T>(object sender, T args) where T : EventArgs;

    /// <summary>
    /// Funkcja wywoływana podczas anulowania zmian w wykresie
    /// </summary>
    /// <typeparam name="T">Określa typ obiektu do z apisania</typeparam>
    /// <returns>Zwraca błąd lub komunikat</returns>
    public delegate UndoChangesChartDataResult UndoChangesChartDefinitionEventHandler<T>(object sender, T args) where T : EventArgs;

    /// <summary>
    /// This takes no arguments, so the handler has to read the new name from elsewhere.
    /// </summary>
    public delegate void UpdateWindowNameEventHandler();
}
