using System;
using renlaVio.Bridge.EstimatingInterface.Properties;

namespace renlaVio.Bridge.EstimatingInterface
{
    /// <summary>
    /// EstimatePassNotFound exception
    /// </summary>
    public class PassNotFoundException : Exception
    {

    }
}
