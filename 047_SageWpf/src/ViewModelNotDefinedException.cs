/*
 * Exception for a window whose view model is not defined. One constructor builds its message from
 * the view model and window types using a resource format string.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Sage.Wpf
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ViewModelNotDefinedException : Exception
    {
        #region Constructors

        public ViewModelNotDefinedException()
        {
        }

        public ViewModelNotDefinedException(string message) : base(message)
        {
        }

        public ViewModelNotDefinedException(Type viewModelType, Type windowType) 
            : base(ViewModelNotDefinedException.CreateExceptionMessage(viewModelType, windowType))
        {
        }

        public ViewModelNotDefinedException(string message, Exception innerException) : base(message, innerException)
        {
        }

        #endregion


        #region Static Methods

        /// <summary>
        /// The message uses the short type names, with no namespace, formatted with the invariant
        /// culture. Because the constructor calls this method, passing a null type there throws
        /// ArgumentNullException instead of creating this exception.
        /// </summary>
        public static string CreateExceptionMessage(Type viewModelType, Type windowType)
        {
            if (viewModelType == null)
            {
                throw new ArgumentNullException(nameof(viewModelType));
            }
            if (windowType == null)
            {
                throw new ArgumentNullException(nameof(windowType));
            }
            return string.Format(CultureInfo.InvariantCulture, Strings.ViewModelNotDefinedExceptionMsg, viewModelType.Name, windowType.Name);
        }

        #endregion
    }
}
