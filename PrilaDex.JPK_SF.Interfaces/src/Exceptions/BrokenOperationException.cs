/*
 * Exception type built from a message only.
 */
using System;

namespace PrilaDex.JPK_SF.Interfaces.Exceptions
{
    public class BrokenOperationException : Exception
    {
        public BrokenOperationException(string message) : base(message)
        {
        }
    }
}
