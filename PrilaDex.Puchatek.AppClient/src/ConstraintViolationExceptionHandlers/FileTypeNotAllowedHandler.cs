/*
 * Handler.TryHandle selects this handler when the status detail is exactly FILE_TYPE_NOT_ALLOWED.
 * It turns the violation into CONSTRAINT_VIOLATION with a fixed Polish description about the
 * disallowed document type, and it ignores the exception's own message.
 */
using System;

namespace PrilaDex.Puchatek.AppClient.ConstraintViolationExceptionHandlers
{
    internal class FileTypeNotAllowedHandler : Handler
    {
        public const string STATUS_DETAIL = "FILE_TYPE_NOT_ALLOWED";
        public const string ERROR_DESCRIPTION = "Niedozwolony typ dokumentu";

        public override bool CanHandle(string statusDetail)
        {
            return STATUS_DETAIL.Equals(statusDetail);
        }

        public override TOperationResult Handle<TOperationResult>(Core.ContraintViolationException ex, Core.Function<string, string, TOperationResult> createErrorResult)
        {
            return createErrorResult(ErrorCode.CONSTRAINT_VIOLATION, ERROR_DESCRIPTION);
        }
    }
}
