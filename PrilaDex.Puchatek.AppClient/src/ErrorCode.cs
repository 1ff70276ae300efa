/*
 * String error codes passed to result factories, such as createErrorResult in the
 * constraint-violation handlers. The value of each constant is the same as its own name.
 */
using System;

namespace PrilaDex.Puchatek.AppClient
{
    internal static class ErrorCode
    {
        public const String CONNECTION_ERROR = "CONNECTION_ERROR";
        public const String AUTHENTICATION_ERROR = "AUTHENTICATION_ERROR";
        public const String NO_VALID_AGREEMENT = "NO_VALID_AGREEMENT";
        public const String RESOURCE_NOT_FOUND = "RESOURCE_NOT_FOUND";
        public const String PROXY_AUTHENTICATION_REQUIRED = "PROXY_AUTHENTICATION_REQUIRED";
        public const String DATA_CONFLICT = "DATA_CONFLICT";
        public const String CONSTRAINT_VIOLATION = "CONSTRAINT_VIOLATION";
        /// <summary>
        /// These three share their text with the STATUS_DETAIL of the matching handlers. Those
        /// handlers pass the detail itself as the code, so both paths give the same string.
        /// </summary>
        public const String ILLEGAL_TYPE_OF_APPLICATION = "ILLEGAL_TYPE_OF_APPLICATION";
        public const String INSUFFICIENT_PRIVILEGES = "INSUFFICIENT_PRIVILEGES";
        public const String METHOD_DEPRECATED = "METHOD_DEPRECATED";
        public const String PAYMENT_REQUIRED = "PAYMENT_REQUIRED";
        public const String INVALID_DOCUMENT_OPERATION = "INVALID_DOCUMENT_OPERATION";
        public const String SENDING_TO_EXTERNAL_NOT_ALLOWED = "SENDING_TO_EXTERNAL_NOT_ALLOWED";
    }
}
