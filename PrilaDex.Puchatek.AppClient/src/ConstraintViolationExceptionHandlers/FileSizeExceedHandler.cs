/*
 * Handler.TryHandle selects this handler when the status detail is FILE_SIZE_EXCEED. It reports
 * CONSTRAINT_VIOLATION with a fixed Polish description about the size limit.
 */
using System;

namespace PrilaDex.Puchatek.AppClient.ConstraintViolationExceptionHandlers
{
    internal class FileSizeExceedHandler : Handler
    {
        public const string STATUS_DETAIL = "FILE_SIZE_EXCEED";
        public const string ERROR_DESCRIPTION = "Przekroczony maksymalny rozmiar dokumentu";

        public override bool CanHandle(string statusDetail)
        {
            // The comparison is ordinal and case-sensitive, so "file_size_exceed" falls through to
            // the next handler.
            return STATUS_DETAIL.Equals(statusDetail);
        }

        public override TOperationResult Handle<TOperationResult>(Core.ContraintViolationException ex, Core.Function<string, string, TOperationResult> createErrorResult)
        {
            return createErrorResult(ErrorCode.CONSTRAINT_VIOLATION, ERROR_DESCRIPTION);
        }
    }
}
