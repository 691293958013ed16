/*
 * Exception thrown when no estimating engine matches a requested application id.
 */
using System;

namespace renlaVio.Bridge.Core.Integration
{
    public class EstimateEngineNotRegisteredException : Exception
    {
        public EstimateEngineNotRegisteredException()
        {
            
        }
    }
}
