/*
 * Custom exception type with the three usual constructors, passing the message and inner exception
 * straight to System.Exception.
 */
using System;

namespace PrilaDex.PWF.Defs
{
    public class SmfException : System.Exception
    {
        public SmfException() { }

        public SmfException(string message) : base(message) { }

        public SmfException(string message, System.Exception inner) : base(message, inner) { }
    }
}
