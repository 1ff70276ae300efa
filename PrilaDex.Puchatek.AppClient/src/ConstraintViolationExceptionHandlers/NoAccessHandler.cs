/*
 * Handles the NO_ACCESS status detail with a fixed Polish message about an invalid document
 * operation.
 */
using System;

namespace PrilaDex.Puchatek.AppClient.ConstraintViolationExceptionHandlers
{
    internal class NoAccessHandler : Handler
    {
        public const string STATUS_DETAIL = "NO_ACCESS";
        public const string ERROR_DESCRIPTION = "Nieprawidłowa operacja na dokumencie";

        public override bool CanHandle(string statusDetail)
        {
            return STATUS_DETAIL.Equals(statusDetail);
        }


        public override TOperationResult Handle<TOperationResult>(Core.ContraintViolationException ex, Core.Function<string, string, TOperationResult> createErrorResult)
        {
            // The code here differs from the detail: NO_ACCESS is reported as
            // INVALID_DOCUMENT_OPERATION.
            return createErrorResult(ErrorCode.INVALID_DOCUMENT_OPERATION, ERROR_DESCRIPTION);
        }
    }
}
