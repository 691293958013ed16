/*
 * Internal contract whose Run starts the application with an untyped argument object.
 */
namespace renlaVio.Bridge.DimensionTraceUtility
{
    using renlaVio.Bridge.Common;
    using System.Diagnostics.CodeAnalysis;
    using System.Waf.Applications;

    internal interface IApplicationController
    {
        void Run(object args);
    }
}
