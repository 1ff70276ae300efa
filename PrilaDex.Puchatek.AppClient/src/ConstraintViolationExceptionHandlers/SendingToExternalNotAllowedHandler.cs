/*
 * Handles the SENDING_TO_EXTERNAL_NOT_ALLOWED status detail with a fixed Polish message about
 * sending to recipients outside the portal.
 */
using System;

namespace PrilaDex.Puchatek.AppClient.ConstraintViolationExceptionHandlers
{
    internal class SendingToExternalNotAllowedHandler : Handler
    {
        public const string STATUS_DETAIL = "SENDING_TO_EXTERNAL_NOT_ALLOWED";
        public const string ERROR_DESCRIPTION = "Brak zezwolenia na wysyłanie dokumentów odbiorcom spoza portalu";

        public override bool CanHandle(string statusDetail)
        {
            return STATUS_DETAIL.Equals(statusDetail);
        }

        public override TOperationResult Handle<TOperationResult>(Core.ContraintViolationException ex, Core.Function<string, string, TOperationResult> createErrorResult)
        {
            // The detail is passed as the code; its text matches
            // ErrorCode.SENDING_TO_EXTERNAL_NOT_ALLOWED.
            return createErrorResult(STATUS_DETAIL, ERROR_DESCRIPTION);
        }
    }
}
