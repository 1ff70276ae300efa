using System;
using System.Collections.Generic;

namespace PrilaDex.EDK.Definition
{
    /// <summary>
    /// Implementation of IResult interface
    /// </summary>
    public class Result : IResult
    {
        /// <summary>
        /// Message - description of the result
        /// </summary>
        protected String message;

        //oznaczenie typu wyniku akcji
        protected ResultType type = ResultType.Success;

        /// <summary>
        /// Both lists are created up front, so Exceptions and SubResults are never null, only
        /// empty.
        /// </summary>
        protected List<IResult> subResults = new List<IResult>();
        protected List<Exception> exceptions = new List<Exception>();

        /// <summary>
        /// Default constructor creates IResultType.Success
        /// </summary>
        public Result()
        {
            // A new result starts as Success with a generic message until a child or exception
            // changes it.
            message = String.Format("Operacja zakończona pomyślnie", new object[] { });
        }

        /// <summary> 
        /// Name-parameterized constructor - create IResultTupe.Success
        /// </summary>
        /// <param name="operation">Name of the operation for wich to create result - success</param>
        public Result(String operation)
        {
            message = String.Format("Operacja '{0}' zakończona pomyślnie", operation);
        }

        public Boolean Success { get { return (type == ResultType.Success); } }

        public Boolean Error { get { return (type == ResultType.Error); } }

        public Boolean Warning { get { return (type == ResultType.Warning); } }

        /// <summary> Type of the result</summary>
        public ResultType Type
        {
            get { return type; }
        }

        /// <summary>
        /// Message describing the result
        /// </summary>
        public String Message { get { return message; } }

        /// <summary> Array of exceptions the operation resulted in (empty if there were none)</summary>
        public Exception[] Exceptions
        {
            get { return exceptions.ToArray(); }
        }

        /// <summary> Returns array of child results (may be empty)</summary>
        public IResult[] SubResults
        {
            get { return subResults.ToArray(); }
        }

        /// <summary> 
        /// Adds a child result to this result
        /// </summary>
        /// <param name="childResult">A child result to add to this result</param>
        /// <returns>result for chaining calls - itself (this).</returns>
        public IResult Add(IResult subResult)
        {
            // Adding a result to itself is ignored, which keeps SubResults from containing this
            // instance.
            if ((subResult != null) && (this != subResult))
            {
                subResults.Add(subResult);
                // The latest child overwrites type and message even when it is Success, so adding
                // a successful child after an error makes this result Success again.
                type = subResult.Type;
                message = subResult.Message;
            }

            return this;
        }

        /// <summary> 
        /// Adds a child result to this result if the result is not successful (type!=IResultType.Success)
        /// </summary>
        /// <param name="childResult">A child result to add to this result</param>
        /// <returns>result for chaining calls - itself (this).</returns>
        public IResult Check(IResult result)
        {
            // Only non-successful results are recorded here, so a later Success never clears an
            // earlier Error or Warning.
            if ((result != null) && (result.Type != ResultType.Success))
            {
                subResults.Add(result);
                type = result.Type;
                message = result.Message;
            }

            return this;
        }

        /// <summary> 
        /// Adds exception to this result - use this method to add all exceptions that happend during the operation 
        /// this result is to illustrate (even if the exceptions were a part of additional opertions. If the 
        /// exception is BadResultException uses the Result in the exception component to calculate level of this result)
        /// </summary>
        /// <param name="childResult">A child result to add to this result</param>
        /// <returns>result for chaining calls - itself (this).</returns>
        public IResult Add(Exception exception)
        {
            if (exception != null)
            {
                if (exception is BadResultException)
                {
                    BadResultException badEx = exception as BadResultException;
                    this.Add(badEx.Result);
                }
                else
                {
                    exceptions.Add(exception);
                    type = ResultType.Error;
                    message = exception.Message;
                }
            }

            return this;
        }

        // find an exception of given type
        public Exception GetException(Type exTyp)
        {
            // Own exceptions are searched before child results, depth first, and the match is on
            // the exact type, so derived exception types are not found.
            foreach (Exception ex in Exceptions)
                if (ex.GetType() == exTyp)
                    return ex;

            foreach (IResult sr in SubResults)
            {
                Exception ex = sr.GetException(exTyp);
                if (ex != null)
                    return ex;
            }

            return null;
        }

        public override string ToString()
        {
            return String.Format("{0}: {1}", type.ToString(), message);
        }

        public static bool Verify(IResult result, bool throwOnError)
        {
            // Only Error throws, while Warning returns false without throwing because the return
            // value is Success alone.
            if (result.Error)
            {
                if (throwOnError)
                    throw new BadResultException(result);
            }

            return result.Success;
        }

        public static IResult Verify(IResult result)
        {
            // This overload always throws on Error, so a returned result is either Success or
            // Warning.
            Verify(result, true);
            return result;
        }
    }
}
