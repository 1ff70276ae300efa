namespace PrilaDex.Charts.Definitions
{
    /// <summary>
    /// The values of BaseDataResult.Status that the chart windows compare with: one meaning for the host's answers,
    /// the facade, the list and the pivot window. 1 (error) and 2 (warning) are the ones MessageBoxCharResult shows.
    /// </summary>
    public static class BaseOperationStatus
    {
        /// <summary>The operation succeeded (the status of a new result).</summary>
        public const int Successfull = 0;

        /// <summary>The operation failed and the host has told the user already: the window shows no message.</summary>
        public const int ErrorWithNoReload = 3;
    }
}
