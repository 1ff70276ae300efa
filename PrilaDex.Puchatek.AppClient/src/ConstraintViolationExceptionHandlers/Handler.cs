/*
 * Routes a ContraintViolationException to the subclass whose CanHandle accepts its StatusDetails,
 * and builds the result through the caller's createErrorResult(code, description). The static
 * constructor fills the shared handler list once, by creating an instance of every type in this
 * assembly that is assignable to Handler.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace PrilaDex.Puchatek.AppClient.ConstraintViolationExceptionHandlers
{
    internal abstract class Handler
    {        
        private static List<Handler> handlers;

        public abstract bool CanHandle(string statusDetail);
        public abstract TOperationResult Handle<TOperationResult>(Core.ContraintViolationException ex,
            Core.Function<string, string, TOperationResult> createErrorResult)
            where TOperationResult : Core.IOperationResult;

   

        // load all derived types

        static Handler()
        {
            handlers = new List<Handler>();

            Type baseType = typeof(Handler);

            // Activator.CreateInstance needs a public parameterless constructor on each subclass.
            List<Type> derivedTypes = new List<Type>(Assembly.GetExecutingAssembly().GetTypes())
                .FindAll(t => baseType.IsAssignableFrom(t) && t != baseType);

            derivedTypes.ForEach(t => handlers.Add(Activator.CreateInstance(t) as Handler));
        }

        public static TOperationResult TryHandle<TOperationResult>(Core.ContraintViolationException ex, Core.Function<string, string, TOperationResult> createErrorResult)
            where TOperationResult : Core.IOperationResult
        {
            // The first match wins. For example, NO_ACCESS yields INVALID_DOCUMENT_OPERATION,
            // while a detail that no handler accepts ends as CONNECTION_ERROR with the exception
            // message run through ConvertToUtf8.
            foreach (Handler handler in handlers)
            {
                if (handler.CanHandle(ex.StatusDetails))
                {
                    return handler.Handle<TOperationResult>(ex, createErrorResult);
                }
            }

            return createErrorResult(ErrorCode.CONNECTION_ERROR, Core.StringExtensions.ConvertToUtf8(ex.Message));
        }
    }
}
