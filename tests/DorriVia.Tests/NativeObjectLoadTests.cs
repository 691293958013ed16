using System.IO;
using DorriVia.Data;
using Xunit;

namespace DorriVia.Tests
{
    /// <summary>
    /// Job: load the native engine's managed wrapper by name (NativeObjectHelper); the C++/CLI
    /// wrapper assemblies are not in the tree, so the load takes its not-found path.
    /// </summary>
    public class NativeObjectLoadTests
    {
        [Fact]
        public void BuildEstimateProxy_WrapperAssemblyAbsent_ThrowsNativeEngineExceptionWithCause()
        {
            var e = Assert.Throws<NativeEstimatingEngineException>(() => EstimateService.BuildEstimateProxy());
            Assert.IsType<FileNotFoundException>(e.InnerException);
        }
    }
}
