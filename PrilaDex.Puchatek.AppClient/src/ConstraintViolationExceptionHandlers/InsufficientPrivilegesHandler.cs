/*
 * Handles the INSUFFICIENT_PRIVILEGES status detail with a fixed Polish message about missing
 * permissions.
 */
using System;

namespace PrilaDex.Puchatek.AppClient.ConstraintViolationExceptionHandlers
{
    internal class InsufficientPrivilegesHandler : Handler
    {
        public const string STATUS_DETAIL = "INSUFFICIENT_PRIVILEGES";
        public const string ERROR_DESCRIPTION = "Brak wystarczających uprawnień";

        public override bool CanHandle(string statusDetail)
        {
            return STATUS_DETAIL.Equals(statusDetail);
        }

        public override TOperationResult Handle<TOperationResult>(Core.ContraintViolationException ex, Core.Function<string, string, TOperationResult> createErrorResult)
        {
            // The detail string doubles as the error code, and it equals
            // ErrorCode.INSUFFICIENT_PRIVILEGES.
            return createErrorResult(STATUS_DETAIL, ERROR_DESCRIPTION);
        }
    }
}
