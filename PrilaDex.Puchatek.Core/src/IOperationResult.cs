/*
 * Outcome contract: a success flag with an error code and message, plus a generic form that adds a
 * typed Result.
 */
namespace PrilaDex.Puchatek.Core
{
    public interface IOperationResult
    {
        bool Success { get; }
        string ErrorCode { get; }
        string ErrorMessage { get; }
    }

    public interface IOperationResult<TResult> : IOperationResult
    {
        TResult Result { get; }
    }
}
