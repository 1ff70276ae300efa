using System;

namespace PrilaDex.EDK.Definition
{
    /// <summary> <para>Result of the operation. Supports simple operosperation with IResult.Success type or 
    /// compund (recursive) operation with all the underlying child results and exceptions.</para></summary>
    public interface IResult
    {
        /// <summary> Returns true if the operation was successful: Read-only</summary>
        Boolean Success { get; }

        /// <summary> Returns true if there was a problem: Read-only</summary>
        Boolean Error { get; }

        /// <summary> Returns true if there were some warnings: Read-only</summary>
        Boolean Warning { get; }

        /// <summary> Returns the type of the result</summary>
        ResultType Type { get; }

        /// <summary> Message representing the result</summary>
        String Message { get; }

        /// <summary> Array of exceptions the operation resulted in (empty if there were none)</summary>
        Exception[] Exceptions { get; }

        /// <summary> Array of child results (may be empty)</summary>
        IResult[] SubResults { get; }

        /// <summary>
        /// Adds a child result to this result
        /// </summary>
        /// <param name="childResult">A child result to add to this result</param>
        /// <returns>result for chaining calls - itself (this).</returns>
        IResult Add(IResult childResult);

        /// <summary> 
        /// Adds exception to this result - use this method to add all exceptions that happend during the operation 
        /// this result is to illustrate (even if the exceptions were a part of additional opertions).
        /// </summary>
        /// <param name="exception">An exception to add to this result</param>
        /// <returns>result for chaining calls - itself (this).</returns>
        IResult Add(Exception exception);

        /// <summary> Checks all child results (recursively) and exceptions for exception of given type and 
        /// returns the first found exception of given type (no further iteration), null if no exception found.</summary>
        Exception GetException(Type exception);
    }
}
