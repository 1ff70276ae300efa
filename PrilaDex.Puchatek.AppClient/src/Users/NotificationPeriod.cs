namespace PrilaDex.Puchatek.AppClient.Users
{
    /// <summary>    
    /// Okres wystąpienia powiadomienia. 
    /// </summary>
    public enum NotificationPeriod
    {
        /// <summary>
        /// Za każdym razem.
        /// </summary>
        EVERYTIME = 0,

        /// <summary>
        /// Raz dziennie.
        /// </summary>
        EVERYDAY,

        /// <summary>
        /// Co tydzień w poniedziałek.
        /// </summary>
        MONDAY,

        /// <summary>
        /// Co tydzień w wtorek.
        /// </summary>
        TUESDAY,

        /// <summary>
        /// Co tydzień w środę.
        /// </summary>
        WEDNESDAY,

        /// <summary>
        /// Co tydzień w czwartek.
        /// </summary>
        THURSDAY,

        /// <summary>
        /// Co tydzień w piątek.
        /// </summary>
        FRIDAY,

        /// <summary>
        /// Co tydzień w sobotę.
        /// </summary>
        SATURDAY,

        /// <summary>
        /// Co tydzień w niedzielę.
        /// </summary>
        SUNDAY,

        /// <summary>
        /// Nie wysyłaj.
        /// </summary>
        NO
    }
}
