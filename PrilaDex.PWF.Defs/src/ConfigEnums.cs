using System.ComponentModel;

namespace PrilaDex.PWF.Defs
{
    /// <summary>
    /// A list of possible options to set up a back-off when sync task fails
    /// </summary>
    public enum DefaultInterval
    {
        /// <summary>
        /// Default back-off value of 30 minutes
        /// </summary>
        [Description("30 min.")]
        Half_Hour = 30,

        /// <summary>
        /// Default back-off value of 45 minutes
        /// </summary>
        [Description("45 min.")]
        Forty_Five = 45,

        /// <summary>
        /// Default back-off value of one hour
        /// </summary>
        [Description("1 godz.")]
        One_Hour = 60,

        /// <summary>
        /// Default back-off value of two hours
        /// </summary>
        [Description("2 godz.")]
        Two_Hours = 120,

        /// <summary>
        /// Default back-off value of four hours
        /// </summary>
        [Description("4 godz.")]
        Four_Hours = 240
    }

    /// <summary>
    /// A list of possible options when user sets up postpone options on notification dialogs
    /// </summary>
    public enum PostponeTime
    {
        /// <summary>
        /// Do not remind to sync
        /// </summary>
        [Description("Nie przypominaj")]
        DontRemind = 0,

        /// <summary>
        /// Postpone back-off value of 30 minutes
        /// </summary>
        [Description("30 min.")]
        Half_Hour = 30,

        /// <summary>
        /// Postpone back-off value of 45 minutes
        /// </summary>
        [Description("45 min.")]
        Forty_Five = 45,

        /// <summary>
        /// Postpone back-off value of one hour
        /// </summary>
        [Description("1 godz.")]
        One_Hour = 60,

        /// <summary>
        /// Postpone back-off value of two hours
        /// </summary>
        [Description("2 godz.")]
        Two_Hours = 120,

        /// <summary>
        /// Postpone back-off value of four hours
        /// </summary>
        [Description("4 godz.")]
        Four_Hours = 240
    }
}
