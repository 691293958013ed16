/*
 * An exception that carries only a caller-supplied message, passed unchanged to Exception.
 */
using System;

namespace renlaVio.Bridge.DimensionTraceUtility.Core
{
    public class SageSqlNotInstalledException : Exception
    {
        public SageSqlNotInstalledException(string message) : base(message)
        {
        }
    }
}
