/*
 * Exception for elevation-check failures; one constructor also records a flag, exposed read-only
 * through IsVista, which is false unless that constructor set it.
 */
using System;

namespace Sage.Security
{
    public sealed class ElevationCheckerException : Exception
    {
        public ElevationCheckerException()
        {
        }

        public ElevationCheckerException(string message)
        :base(message)
        {
        }

        public ElevationCheckerException(string message, bool isVista)
        :base(message)
        {
            IsVista = isVista;
        }

        public ElevationCheckerException(string message, Exception innerException)
        :base(message, innerException)
        {
        }

        public bool IsVista { get; }
    }
}
