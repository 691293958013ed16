/*
 * Tests for the application layer: the recent-bridge list, the shared drill-down command, two
 * dialog view models and the data provider's search down a review tree. Each test reaches its
 * services through the shared `TestServices.Current` locator. Controllers and view models write to
 * that locator's single `BridgeSettings` object, so asserts can read what they saved straight from
 * `_services.Settings.User`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using renlaVio.Bridge.Application.Commands;
using renlaVio.Bridge.Application.Controllers;
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core.Model;
using Xunit;

namespace renlaVio.Bridge.Application.Tests
{
    public class ApplicationTests
    {
        /// <summary>
        /// Reading `Current` installs the service locator on first use, before any controller or
        /// view model is built in a test.
        /// </summary>
        private readonly TestServices _services = TestServices.Current;

        [Fact]
        public void RecentBridgesKeepPinnedFirstEvictOldestAndFollowDeletion()
        {
            var bus = new MessageBusService();
            // A limit of three means the fourth add must push one entry out.
            var recent = new RecentBridgeHistoryController(bus) { MaxFilesNumber = 3 };
            recent.AddBridge("1", "One", "", false);
            recent.AddBridge("2", "Two", "", false);
            recent.AddBridge("3", "Three", "", false);
            // After three adds the list is 3, 2, 1, newest first. Pinning 1 and then adding 4
            // gives 1, 4, 3. The pinned entry stays first, the new one comes next, and the oldest
            // unpinned entry, 2, is dropped to keep three.
            recent.RecentBridges.Single(bridge => bridge.BridgeId == "1").IsPinned = true;
            recent.AddBridge("4", "Four", "", false);

            Assert.Equal(new[] { "1", "4", "3" }, recent.RecentBridges.Select(bridge => bridge.BridgeId));
            // The same order shows up in the user settings, so each add writes through to the
            // saved list.
            Assert.Equal(new[] { "1", "4", "3" }, _services.Settings.User.RecentBridgeList.Select(bridge => bridge.BridgeId));

            // Deletion reaches the controller only as a "BridgeDeleted" message on the bus it was
            // built with, and the payload is the bridge id.
            bus.SendMessage("BridgeDeleted", new NotificationEventArgs<string>("BridgeDeleted", "4"));
            Assert.Equal(new[] { "1", "3" }, recent.RecentBridges.Select(bridge => bridge.BridgeId));
        }

        [Fact]
        public void RecentBridgesLoadedAgainFromTheSavedListKeepTheirEntries()
        {
            var recent = new RecentBridgeHistoryController(new MessageBusService());
            recent.AddBridge("1", "One", "", false);
            recent.AddBridge("2", "Two", "", false);

            // `Load` rebuilds the list from the saved settings, and the order 2, 1 shows that
            // reloading keeps both the entries and their newest-first order.
            recent.Load();

            Assert.Equal(new[] { "2", "1" }, recent.RecentBridges.Select(bridge => bridge.BridgeId));
            Assert.Equal(new[] { "2", "1" }, _services.Settings.User.RecentBridgeList.Select(bridge => bridge.BridgeId));
        }

        [Fact]
        public void RecentBridgesRefuseEmptyIdUnknownEntryAndZeroLimit()
        {
            var recent = new RecentBridgeHistoryController(new MessageBusService());
            recent.AddBridge("1", "One", "", false);
            // This entry is built directly and never added, so `RemoveBridge` has nothing to
            // match.
            var unknown = new Infrastructure.Settings.RecentBridge("9", "Nine", "", false);

            Assert.Throws<ArgumentException>(() => recent.AddBridge("", "Empty", "", false));
            Assert.Throws<ArgumentException>(() => recent.RemoveBridge(unknown));
            Assert.Throws<ArgumentException>(() => recent.MaxFilesNumber = 0);
            // One entry remains, so none of the three refused calls changed the list.
            Assert.Single(recent.RecentBridges);
        }

        [Fact]
        public void DrillDownProxyFollowsRegisteredCommandUntilUnregistered()
        {
            var proxy = new SharedCommandsProxy();
            var enabled = false;
            // The command's `CanExecute` reads the captured flag, so the test can flip it and then
            // raise the change.
            var command = new DelegateCommand(() => { }, () => enabled);
            var changes = 0;
            EventHandler counter = (sender, e) => changes++;
            proxy.DrillDownCommand.CanExecuteChanged += counter;
            try
            {
                proxy.DrillDownCommand.RegisterCommand(command);
                Assert.False(proxy.DrillDownCommand.CanExecute(null));
                enabled = true;
                command.RaiseCanExecuteChanged();
                // A second, new proxy also sees the registered command as executable, so the
                // `DrillDownCommand` state is shared between proxy instances.
                Assert.True(new SharedCommandsProxy().DrillDownCommand.CanExecute(null));
                proxy.DrillDownCommand.UnregisterCommand(command);
                Assert.False(proxy.DrillDownCommand.CanExecute(null));
                // The count of 3 covers the register, the forwarded change and the unregister.
                Assert.Equal(3, changes);
            }
            finally
            {
                // The command is shared across proxies, so a handler left attached would keep
                // counting in later tests.
                proxy.DrillDownCommand.CanExecuteChanged -= counter;
            }
        }

        /// <summary>
        /// A null or false dialog result both give `Existing`; only true gives `CreateNew`.
        /// </summary>
        [Theory]
        [InlineData(null, ExistingVariableOrCreateNew.Existing)]
        [InlineData(false, ExistingVariableOrCreateNew.Existing)]
        [InlineData(true, ExistingVariableOrCreateNew.CreateNew)]
        public void MappingTypeDialogKeepsOneOptionAndGoesOnOnlyAfterOk(bool? dialogResult, ExistingVariableOrCreateNew expected)
        {
            var view = new TestDialogView();
            var viewModel = new SelectVariableMappingTypeViewModel(view);
            // Two option selections in a row: afterwards the returned data holds one true and one
            // false flag, so only one option stays set.
            viewModel.SelectAppendOption();
            viewModel.SelectReplaceOption();
            view.DialogResult = dialogResult;

            // The data is an object array: the mapping choice followed by the two option flags.
            var data = (object[])viewModel.GetViewModelData();

            // The view model's constructor makes itself the view's `DataContext`.
            Assert.Same(viewModel, view.DataContext);
            Assert.Equal(new object[] { expected, true, false }, data);
        }

        [Fact]
        public void UserPreferencesAreSavedOnOkAndLeftAloneOnCancel()
        {
            var user = _services.Settings.User;
            var warnUnsavedPass = user.ShowWarningForUnSavedPass;
            // Properties are set without calling `SaveSettings`, and the asserts below show that
            // the user settings stay unchanged.
            new UserPreferencesViewModel(new TestDialogView()) { FixedPartOfFileName = "Cancelled", ShowWarningForUnSavedPass = !warnUnsavedPass };
            Assert.NotEqual("Cancelled", user.BackupPreference.FixedPartOfFileName);
            Assert.Equal(warnUnsavedPass, user.ShowWarningForUnSavedPass);

            new UserPreferencesViewModel(new TestDialogView())
            {
                FixedPartOfFileName = "Nightly", SeperateFilesByDay = false, ShowWarningForUnSavedPass = false,
                LinkSecondaryMeasurementUsingDesc = false, LinkSecondaryMeasurementUsingWbsCode = true, WbsCodeForSecondaryMeasurementLink = "Phase"
            }.SaveSettings();

            // A new `BridgeSettings` loaded from disk shows that `SaveSettings` reached the stored
            // file, not just the in-memory object.
            var saved = new Infrastructure.Settings.BridgeSettings();
            saved.Load();
            Assert.Equal("Nightly", saved.User.BackupPreference.FixedPartOfFileName);
            Assert.False(saved.User.BackupPreference.SeperateFilesByDay);
            Assert.False(saved.User.ShowWarningForUnSavedPass);
            Assert.True(saved.User.AssignmentPreference.LinkSecondaryMeasurementUsingWbsCode);
            Assert.Equal("Phase", saved.User.AssignmentPreference.WbsCodeForSecondaryMeasurementLink);
        }

        [Fact]
        public void AssignmentChildrenAreFoundDownTheTreeOnceAcrossCalls()
        {
            // Every node built here shares the assignment, estimating and takeoff ids. Nodes
            // differ only in `Id`, `ParentId` and `TkoId`.
            ReviewItemNodeDto Node(int id, int parentId, string tkoId) => new ReviewItemNodeDto(false)
            {
                Id = id, ParentId = parentId, AssignmentId = "7", PassIndex = 0, EstSystemId = "EST", EstResourceId = "R1",
                ReviewItemType = ReviewItemType.UnModifiedAssignment,
                TakeoffObject = new BridgeAssignmentTakeoffObject { TkoSystemId = "TK", TkoProjectId = "P1", TkoId = tkoId }
            };
            var assignment = Node(1, -1, "A");
            var child = Node(2, 1, "B");
            var grandChild = Node(3, 2, "C");
            // The array is out of order and holds an unrelated root (4). It also holds node 5,
            // which sits under the assignment but is built with true and is left out of the
            // result.
            var nodes = new[] { grandChild, Node(4, -1, "D"), child, assignment, new ReviewItemNodeDto(true) { Id = 5, ParentId = 1 } };
            var visitedNodes = new HashSet<string>();

            // The search finds the target by its key and gathers its descendants through
            // `ParentId`, child before grandchild, recording each child's key.
            var children = DataProvider.Instance.FindChildrenOfAssignmentNode(nodes, visitedNodes, out var visitedAssignments, out var targetNode, assignment.AssignmentKey);

            Assert.Same(assignment, targetNode);
            Assert.Equal(new[] { child, grandChild }, children);
            Assert.Equal(new[] { child.AssignmentKey, grandChild.AssignmentKey }, visitedAssignments);
            // A second call with the same `visitedNodes` set returns nothing, because the set
            // carried across calls marks the assignment as already handled.
            Assert.Empty(DataProvider.Instance.FindChildrenOfAssignmentNode(nodes, visitedNodes, out visitedAssignments, out targetNode, assignment.AssignmentKey));
        }
    }
}
