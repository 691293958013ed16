/*
 * Helpers for FluentValidation. GetError joins the result's error messages, each followed by a
 * newline, and gives an empty string for a null result or one with no errors. Validate creates a
 * new validator of type T and runs it on the entity.
 */
using FluentValidation;
using FluentValidation.Results;
using System;
using System.Text;

namespace renlaVio.Bridge.Core
{
    public class ValidationHelper
    {
        public static string GetError(ValidationResult result)
        {
            if (result == null)
            {
                return string.Empty;
            }
            var builder = new StringBuilder();
            foreach (var error in result.Errors)
            {
                builder.Append(error.ErrorMessage);
                builder.Append(Environment.NewLine);
            }
            return builder.ToString();
        }

        public static ValidationResult Validate<T, K>(K entity)
            where T : IValidator<K>, new()
            where K : class
        {
            var validator = new T();
            return validator.Validate(entity);
        }
    }
}
