/*
 * Exception type for a rejected archive password. ExtractZipFile wraps the library's
 * WrongPasswordException in it, so callers catch a type from this assembly.
 */
using System;
using System.Runtime.Serialization;

namespace PrilaDex.Internal.Tools
{
    public class WrongZipPasswordException : Exception
    {
        public WrongZipPasswordException() : base("Wprowadzono niepoprawne hasło.") { }

        public WrongZipPasswordException(Exception innerException) : base("Wprowadzono niepoprawne hasło.", innerException) { }

        public WrongZipPasswordException(string message, Exception innerException) : base(message, innerException) { }

        protected WrongZipPasswordException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Only this constructor sets Password; every other constructor leaves it null.
        /// </summary>
        public WrongZipPasswordException(string password, string message) : base(message)
        {
            Password = password;
        }

        public WrongZipPasswordException(string message) : base(message) { }


        public string Password { get; private set;}
    }
}
