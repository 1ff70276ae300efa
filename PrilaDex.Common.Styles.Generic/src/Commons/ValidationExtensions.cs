/*
 * DataAnnotations helpers. They run several validation attributes but report only the first
 * failure, turn exceptions from custom validation into a validation failure, and resolve a
 * property lambda to its PropertyInfo.
 */
using PrilaDex.Common.Styles.Generic.Properties;

using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace PrilaDex.Common.Styles.Generic.Commons {
    public static class ValidationExtensions {
        private static readonly TraceSource TraceSource = new(typeof(ValidationExtensions).FullName);

        /// <summary>
        /// Attributes run lazily in array order, and FirstOrDefault stops at the first failure, so
        /// later attributes are not evaluated. Example: Required followed by StringLength on an
        /// empty value reports only the Required message. An empty array yields Success.
        /// </summary>
        public static ValidationResult OnlyFirstError(object value, ValidationContext validationContext, params ValidationAttribute[] validations)
            => validations
            .Select(v => new { v, r = v.GetValidationResult(value, validationContext) })
            .Where(b => b.r != ValidationResult.Success)
            .Select(b => b.r)
            .FirstOrDefault()
            ?? ValidationResult.Success;

        /// <summary>
        /// An exception from func is traced and reported as a failed ValidationResult carrying the
        /// Global_UnhandledException resource text, so a throwing validator marks the value invalid
        /// instead of propagating.
        /// </summary>
        public static ValidationResult ProtectCustomValidation(Func<ValidationResult> func)
        {
            try
            {
                return func();
            }
            catch (Exception ex)
            {
                TraceSource.TraceException(ex);
                return new ValidationResult(Resources.Global_UnhandledException);
            }
        }

        /// <summary>
        /// The body must be a direct property access such as x =&gt; x.Name. A value-type property
        /// behind a Func returning object is wrapped in a conversion node, which is not a
        /// MemberExpression, so it is rejected with the "method" message.
        /// </summary>
        public static PropertyInfo GetPropertyInfo<TSource, TProperty>(TSource source, Expression<Func<TSource, TProperty>> propertyLambda)
        {
            var type = typeof(TSource);

            if (propertyLambda.Body is not MemberExpression member)
            {
                throw new ArgumentException(string.Format(
                    "Expression '{0}' refers to a method, not a property.",
                    propertyLambda.ToString()));
            }

            if (member.Member is not PropertyInfo propInfo)
            {
                throw new ArgumentException(string.Format(
                    "Expression '{0}' refers to a field, not a property.",
                    propertyLambda.ToString()));
            }

            // The property must be reflected from TSource itself or from one of its base classes.
            // Otherwise the call throws.
            if (type != propInfo.ReflectedType &&
                !type.IsSubclassOf(propInfo.ReflectedType))
            {
                throw new ArgumentException(string.Format(
                    "Expresion '{0}' refers to a property that is not from type {1}.",
                    propertyLambda.ToString(),
                    type));
            }

            return propInfo;
        }
    }
}
