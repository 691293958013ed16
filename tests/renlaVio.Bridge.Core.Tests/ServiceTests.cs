/*
 * Tests several Core services: the site password check, the rule that a review selection shares
 * one resource type, license-info validation, and a takeoff engine factory composed with no engine
 * plug-ins.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.Composition.Hosting;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core.Integration;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Core.Validation;
using Xunit;

namespace renlaVio.Bridge.Core.Tests
{
    public class ServiceTests
    {
        /// <summary>
        /// Touching `Current` installs the shared locator before any service is built.
        /// </summary>
        public ServiceTests() => _ = TestServices.Current;

        [Theory]
        [InlineData("secret", CurrentUserSecurityStatus.Admin)]
        [InlineData("guess", CurrentUserSecurityStatus.Unauthenticated)]
        public void PasswordSetByAdminIsCheckedForTheUser(string userPassword, CurrentUserSecurityStatus expected)
        {
            var security = new BridgeSecurityService();
            // The admin config is saved first and the user's second. The status is then read by a
            // new service instance, so both configs must have been stored rather than held in one
            // instance.
            security.SaveSecurityConfig(new SecurityConfig(2) { SiteID = "S1", Password = "secret" });
            security.SaveCurrentUserSecurityConfig(new SecurityConfig(2) { SiteID = "S1", Password = userPassword });

            Assert.True(security.IsSecurityAdminSetup());
            Assert.Equal(expected, new BridgeSecurityService().GetCurrentUserSecurityStatus());
        }

        [Theory]
        [InlineData(ResourceType.Assembly, true)]
        [InlineData(ResourceType.Item, false)]
        public void ReviewSelectionMustShareOneResourceType(ResourceType secondType, bool valid)
        {
            // The two nodes share a resource id and differ only in the type supplied by the
            // theory.
            var nodes = new Collection<ReviewItemNodeDto>
            {
                new ReviewItemNodeDto(false) { EstResourceId = "A-1", EstResourceType = ResourceType.Assembly, ReviewItemType = ReviewItemType.UnModifiedAssignment },
                new ReviewItemNodeDto(false) { EstResourceId = "A-1", EstResourceType = secondType, ReviewItemType = ReviewItemType.UnModifiedAssignment }
            };

            Assert.Equal(valid, ReviewItemValidator.IsValidSelection(nodes, out var error));
            // The error text is empty exactly when the selection is valid.
            Assert.Equal(valid, string.IsNullOrEmpty(error));
        }

        [Fact]
        public void LicenseInfoNeedsUserAndPasswordOnceValidationIsOn()
        {
            var license = new LicenseInfoDto();
            // With validation off, empty fields still count as valid.
            Assert.True(license.IsValid);

            license.IsValidationEnabled = true;
            Assert.False(license.IsValid);
            // The string indexer gives the error message for a property name.
            Assert.Equal("Enter the user name.", license["UserName"]);

            license.UserName = "estimator";
            license.Password = "pw";
            Assert.True(license.IsValid);
        }

        /// <summary>
        /// The estimating factory is left out: its engine contract needs WPF, which Mono lacks.
        /// </summary>
        [Fact]
        public void TakeoffFactoryWithNoPlugInsRefusesEveryEngine()
        {
            // The catalog holds only the factory type, so no engine plug-in exports are there to
            // import.
            var container = new CompositionContainer(new TypeCatalog(typeof(TakeoffEngineFactory)));

            var takeoff = container.GetExportedValue<ITakeoffEngineFactory>();

            Assert.Empty(takeoff.GetAllTakeoffEngines());
            Assert.False(takeoff.TryGetTakeoffEngine("Naviswork", out _));
            // `TryGetTakeoffEngine` returns false for an unknown engine, while `GetTakeoffEngine`
            // throws `TkoSystemUnRegisteredException`.
            Assert.Throws<TkoSystemUnRegisteredException>(() => takeoff.GetTakeoffEngine("Naviswork"));
        }
    }
}
