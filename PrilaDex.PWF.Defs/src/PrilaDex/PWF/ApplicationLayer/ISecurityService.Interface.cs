namespace PrilaDex.PWF.ApplicationLayer
{
    using PrilaDex.PWF.Defs;

    public interface ISecurityService
    {
        /// <summary>
        /// Check if smf module is fully configured for the user and the operator
        /// </summary>
        /// <param name="checkPassword">Whether to check if user altered password at first login to smf</param>
        /// <returns>Whether or not the module can be used</returns>
        bool IsSdConfigured();
        /// <summary>
        /// The overload without a parameter leaves whether the password is checked to its
        /// implementation.
        /// </summary>
        bool IsSdConfigured(bool checkPassword);

        /// <summary>
        /// Check if the smf module is initialized
        /// </summary>
        /// <returns></returns>
        bool IsSdInitialised();

        /// <summary>
        /// Check if user has defined permissions to use feature
        /// </summary>
        /// <param name="useCache"  >Wheter to use cached data or download data from internet</param>
        /// <returns>Whether or not operation can continue</returns>
        bool CheckPermisions(bool useCache = false);

        /// <summary>
        /// Check if user with specified email has defined permissions to use feature
        /// </summary>
        /// <param name="useCache"  >Wheter to use cached data or download data from internet</param>
        /// <param name="userEmail"  >User email to check permissions of</param>
        /// <returns>Whether or not operation can continue</returns>
        bool CheckPermisions(bool useCache, string userEmail = null);
    }
}
