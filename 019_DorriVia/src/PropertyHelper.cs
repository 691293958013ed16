/*
 * Turns a lambda such as x => x.Name into the PropertyInfo it reads. It throws ArgumentException,
 * with a message built from resources, when the body calls a method, reads a field or names a
 * property of an unrelated type.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

using DorriVia.Resources;

namespace DorriVia
{
    internal static class PropertyHelper
    {
        internal static PropertyInfo GetPropertyInfo<TSource>(Expression<Func<TSource, object>> propertyLambda)
        {
            if (propertyLambda == null)
            {
                throw new ArgumentNullException(nameof(propertyLambda));
            }


            MemberExpression memberExpression = propertyLambda.Body as MemberExpression;


            if (memberExpression == null)
            {
                // Because the lambda returns object, a value-type property arrives wrapped in a
                // conversion. For example, x => x.Count with an int Count has a UnaryExpression
                // body whose operand is the member access.
                memberExpression = (propertyLambda.Body as UnaryExpression)?.Operand as MemberExpression;
            }


            if (memberExpression == null)
            {
                throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Strings.PropertyExpressionIsMethodExceptionMsg, propertyLambda), nameof(propertyLambda));
            }


            PropertyInfo propertyInfo = memberExpression.Member as PropertyInfo;


            if (propertyInfo == null)
            {
                throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Strings.PropertyExpressionIsFieldExceptionMsg, propertyLambda), nameof(propertyLambda));
            }


            Type typeFromHandle = typeof(TSource);


            // TSource must be the reflected type or a subclass of it, so a property from an
            // unrelated type is refused.
            if (typeFromHandle != propertyInfo.ReflectedType && !typeFromHandle.IsSubclassOf(propertyInfo.ReflectedType))
            {
                throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Strings.PropertyExpressionIsNotFromTypeExceptionMsg, propertyLambda, typeFromHandle), nameof(propertyLambda));
            }


            return propertyInfo;
        }
    }
}
