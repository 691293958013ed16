using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Infrastructure.Logging;
using renlaVio.Bridge.Infrastructure.Settings;
using Xunit;

namespace renlaVio.Bridge.Presentation.Tests
{
    // As BootStrapper.Run builds it, over parts of the infrastructure (018) and the core (046): their
    // whole assemblies hold WPF types, which Mono cannot load. GetInstance also holds the plug-in load
    // error path with its WPF message box, which Mono cannot compile, so the parts are read through
    // GetAllInstances, which takes the same container exports.
    public class MefServiceLocatorAdapterTests
    {
        private readonly CompositionContainer _container =
            new CompositionContainer(new TypeCatalog(typeof(BridgeSettings), typeof(RenlaVioServerCommunicationHelper)));

        [Fact]
        public void Resolves_the_settings_part_from_the_catalog()
        {
            var settings = new MefServiceLocatorAdapter(_container).GetAllInstances<IBridgeSettings>();

            Assert.IsType<BridgeSettings>(Assert.Single(settings));
        }

        // The server helper imports the logger, which no part exports: BootStrapper.Run composes it in.
        [Fact]
        public void A_part_whose_import_is_missing_is_handed_out_only_once_the_logger_is_composed()
        {
            var locator = new MefServiceLocatorAdapter(_container);
            Assert.Empty(locator.GetAllInstances<IRenlaVioServerCommunicationHelper>());

            AttributedModelServices.ComposeExportedValue<ILogger>(_container, new TextFileLogger(Path.Combine(Path.GetTempPath(), "raldaVoLog", "test.txt")));

            Assert.IsType<RenlaVioServerCommunicationHelper>(Assert.Single(locator.GetAllInstances<IRenlaVioServerCommunicationHelper>()));
        }
    }
}
