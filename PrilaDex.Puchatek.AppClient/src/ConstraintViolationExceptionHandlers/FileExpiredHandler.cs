/*
 * Handler.TryHandle selects this handler when a constraint violation's status detail is EXPIRED.
 * It maps that detail to the generic CONSTRAINT_VIOLATION code with a fixed Polish message about
 * the expired file.
 */
using System;

namespace PrilaDex.Puchatek.AppClient.ConstraintViolationExceptionHandlers
{
    internal class FileExpiredHandler : Handler
    {
        public const string STATUS_DETAIL = "EXPIRED";
        public const string ERROR_DESCRIPTION = "Plik wygasł i jego zawartość została usunięta z serwera.";

        public override bool CanHandle(string statusDetail)
        {
            // Calling Equals on the constant means a null detail returns false instead of
            // throwing.
            return STATUS_DETAIL.Equals(statusDetail);
        }

        public override TOperationResult Handle<TOperationResult>(Core.ContraintViolationException ex, Core.Function<string, string, TOperationResult> createErrorResult)
        {
            return createErrorResult(ErrorCode.CONSTRAINT_VIOLATION, ERROR_DESCRIPTION);
        }
    }
}
