/*
 * Handles the ILLEGAL_TYPE_OF_APPLICATION status detail with a fixed Polish message about the
 * account's state.
 */
using System;

namespace PrilaDex.Puchatek.AppClient.ConstraintViolationExceptionHandlers
{
    internal class IllegalTypeOfApplicationHandler : Handler
    {
        public const string STATUS_DETAIL = "ILLEGAL_TYPE_OF_APPLICATION";
        public const string ERROR_DESCRIPTION = "Konto znajduje się w stanie w którym nie można złożyć wniosku tego typu";

        public override bool CanHandle(string statusDetail)
        {
            return STATUS_DETAIL.Equals(statusDetail);
        }

        public override TOperationResult Handle<TOperationResult>(Core.ContraintViolationException ex, Core.Function<string, string, TOperationResult> createErrorResult)
        {
            // Unlike the file handlers, this one passes the detail itself as the error code; its
            // text matches ErrorCode.ILLEGAL_TYPE_OF_APPLICATION.
            return createErrorResult(STATUS_DETAIL, ERROR_DESCRIPTION);
        }
    }
}
