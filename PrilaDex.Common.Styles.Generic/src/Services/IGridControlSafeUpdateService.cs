using DevExpress.Xpf.Grid;

namespace PrilaDex.Common.Styles.Generic.Services
{
    /// <summary>
    /// Lets a view model pause and resume grid redraws while changing the bound data from a
    /// background thread.
    /// Brackets grid changes; each BeginUpdate is expected to be paired with EndUpdate.
    /// </summary>
    public interface IGridControlSafeUpdateService
    {
        GridControl GridControl { get; set; }

        /// <summary>
        ///     Locks an underlying data to protect from asynchronous updating.
        /// </summary>
        void BeginUpdate();

        /// <summary>
        ///     Releases an underlying data that was locked by the BeginUpdate method.
        /// </summary>
        void EndUpdate();
    }
}
