/*
 * Checks three infrastructure pieces directly. Rc4Encoder is tested against fixed hex vectors in
 * both directions, and RegistryHelper writes, reads, lists and deletes a value under the current
 * user. LogManager is tested writing through a TextFileLogger that it finds via the common service
 * locator, which the test backs with a MEF container holding that logger.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using CommonServiceLocator;
using Microsoft.Win32;
using renlaVio.Bridge.Infrastructure.Logging;
using Xunit;

namespace renlaVio.Bridge.Infrastructure.Tests
{
    public class InfrastructureTests
    {
        [Theory]
        [InlineData("Plaintext", "Key", "BBF316E8D940AF0AD3")]
        [InlineData("Attack at dawn", "Secret", "459448701A190F4FA514250A38D4")]
        public void Rc4MatchesKnownVectorsAndDecodesBack(string text, string key, string hex)
        {
            // Encrypt returns hex with two digits per byte, so the 9 characters of "Plaintext"
            // give 18 hex characters. Decrypt takes that hex back to the original text.
            Assert.Equal(hex, Rc4Encoder.Encrypt(text, key));
            Assert.Equal(text, Rc4Encoder.Decrypt(hex, key));
        }

        [Fact]
        public void RegistryHelperWritesReadsAndDeletes()
        {
            var helper = new RegistryHelper(Registry.CurrentUser, @"SOFTWARE\renlaVio\raldaVo\Tests");
            helper.Write("CurrentUserId", "jdoe");
            // A second helper over the same path reads the value, which shows it was stored in the
            // registry and not only in the first instance.
            Assert.Equal("jdoe", new RegistryHelper(Registry.CurrentUser, @"SOFTWARE\renlaVio\raldaVo\Tests").ReadKey("CurrentUserId"));
            Assert.Contains("CurrentUserId", helper.GetValueNames());
            helper.DeleteKey("CurrentUserId");
            // ReadKey returns null for a value that no longer exists.
            Assert.Null(helper.ReadKey("CurrentUserId"));
        }

        [Fact]
        public void LogManagerLogsThroughTheLocatedTextFileLogger()
        {
            var folder = Path.Combine(Path.GetTempPath(), "bridge-log-" + Guid.NewGuid().ToString("N"));
            // Nothing in the test creates this folder, so the logger must create it on its first
            // write.
            var file = Path.Combine(folder, "Log.txt");
            var container = new CompositionContainer();
            container.ComposeExportedValue<ILogger>(new TextFileLogger(file));
            ServiceLocator.SetLocatorProvider(() => new MefLocator(container));
            try
            {
                LogManager.Current.Logger.Log("disk full", Category.Warning, Priority.High);
                LogManager.Current.Logger.LogError(new InvalidOperationException("bad pass"));

                var text = File.ReadAllText(file);
                Assert.Contains("Category: Warning Priority: High", text);
                Assert.Contains("disk full", text);
                Assert.Contains("Category: Exception Priority: High", text);
                Assert.Contains("bad pass", text);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        // The programs hand LogManager a MEF container through a ServiceLocatorImplBase adapter.
        private class MefLocator : ServiceLocatorImplBase
        {
            private readonly CompositionContainer _container;
            public MefLocator(CompositionContainer container) { _container = container; }

            /// <summary>
            /// When a key is given it serves as the contract name; otherwise the type's MEF
            /// contract name is used. The first matching export is returned, and with no export
            /// First throws.
            /// </summary>
            protected override object DoGetInstance(Type serviceType, string key) =>
                _container.GetExportedValues<object>(key ?? AttributedModelServices.GetContractName(serviceType)).First();

            protected override IEnumerable<object> DoGetAllInstances(Type serviceType) =>
                _container.GetExportedValues<object>(AttributedModelServices.GetContractName(serviceType));
        }
    }
}
