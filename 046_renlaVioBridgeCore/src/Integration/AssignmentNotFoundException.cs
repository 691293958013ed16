/*
 * Exception type that carries only a caller-supplied message, passed unchanged to the base
 * Exception.
 */
using System;

namespace renlaVio.Bridge.Core.Integration
{
    public class AssignmentNotFoundException : Exception
    {
        public AssignmentNotFoundException(String message)
            : base(message)
        {
        }
    }
}
