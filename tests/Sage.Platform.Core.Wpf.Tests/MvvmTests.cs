/*
 * Tests the view-model helpers. BaseValidationModel raises PropertyChanged and keeps one
 * validation message per property, which it also exposes through IDataErrorInfo. RelayCommand runs
 * a delegate, and its CanExecute follows model state through a predicate. A small PriceModel
 * subclass supplies one notifying property.
 */
using System;
using System.Collections.Generic;
using Sage.Wpf;
using Xunit;

namespace Sage.Platform.Core.Wpf.Tests
{
    public class MvvmTests
    {
        // WPF's PresentationCore is not in Mono, so the view model here stands on BaseValidationModel
        // (BaseViewModel's base), which carries the notification and validation rules.
        private sealed class PriceModel : BaseValidationModel
        {
            private string name;
            /// <summary>
            /// The setter routes through CheckPropertyChanged, which raises PropertyChanged with
            /// the name passed in.
            /// </summary>
            public string Name { get => name; set => CheckPropertyChanged(nameof(Name), ref name, ref value); }
        }

        [Fact]
        public void ModelNotifiesValidatesAndCommandFollowsDelegates()
        {
            var model = new PriceModel();
            var changed = new List<string>();
            model.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            model.Name = "Labour";
            model.Name = "Labour";
            model.RegisterValidationError(nameof(PriceModel.Name), "Name is taken.");

            // Assigning the same value twice still produces two notifications.
            Assert.Equal(new[] { "Name", "Name" }, changed);
            Assert.True(model.HasValidationErrors);
            Assert.Equal("Name is taken.", ((System.ComponentModel.IDataErrorInfo)model)["Name"]);

            object ran = null;
            // CanExecute re-evaluates the predicate on each call, so clearing the error flips it
            // from false to true without recreating the command.
            var command = new RelayCommand(p => ran = p, p => model.HasValidationErrors == false);
            Assert.False(command.CanExecute(null));
            model.ClearValidationError(nameof(PriceModel.Name));
            Assert.True(command.CanExecute(null));
            command.Execute(42);
            Assert.Equal(42, ran);
        }

        [Theory]
        [InlineData(null, false)]
        [InlineData("", false)]
        [InlineData("Too long.", true)]
        public void EmptyMessageRegistersNoError(string message, bool inError)
        {
            var model = new PriceModel();
            // A null or empty message registers nothing, and Error returns the registered message
            // or an empty string when there is none.
            model.RegisterValidationError("Name", message);

            Assert.Equal(inError, model.HasValidationErrors);
            Assert.Equal(inError, model.HasValidationError("Name"));
            Assert.Equal(inError ? message : string.Empty, model.Error);
        }

        [Fact]
        public void CommandErrorPaths()
        {
            // A null action is refused when the command is built.
            Assert.Throws<ArgumentNullException>(() => new RelayCommand((Action<object>)null));
            var typed = new RelayCommand<int>(i => { }, i => i > 0);
            // CanExecute casts its parameter to int, so a string gives InvalidCastException and
            // null gives NullReferenceException from unboxing.
            Assert.Throws<InvalidCastException>(() => typed.CanExecute("1"));
            Assert.Throws<NullReferenceException>(() => typed.CanExecute(null));
        }

        [Fact]
        public void CommandRunsItsCallbacksAroundTheAction()
        {
            var calls = new List<string>();
            var command = new RelayCommand(p => { if (p == null) throw new InvalidOperationException(); calls.Add("run " + p); })
            {
                ExecuteCallback = p => calls.Add("done " + p),
                ExecutionAbortedCallback = p => calls.Add("aborted " + p)
            };

            // ExecuteCallback follows a successful run. When the action throws,
            // ExecutionAbortedCallback gets the parameter, with null printing as empty, and the
            // exception still reaches the caller.
            command.Execute(1);
            Assert.Throws<InvalidOperationException>(() => command.Execute(null));

            Assert.Equal(new[] { "run 1", "done 1", "aborted " }, calls);
        }
    }
}
