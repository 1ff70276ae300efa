/*
 * Wraps a failed IResult in an exception that reports the result's own message, which Result.Add
 * later unwraps back into a result.
 */
using System;

namespace PrilaDex.EDK.Definition
{
    public class BadResultException : Exception
    {
        protected IResult result;

        public BadResultException(IResult result)
        {
            // The null check is needed because Message reads from the result.
            if (result == null)
            {
                throw new ArgumentNullException();
            }
            this.result = result;
        }

        public IResult Result => result;

        public override string Message => result.Message;
    }
}
