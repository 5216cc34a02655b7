/*
 * Exercises BaseViewModel's alert state and the two command types. RaiseAlert sets the alert
 * fields and raises PropertyChanged for each. An alert button command hides the alert and runs the
 * action stored for that button, and the short RaiseAlert overload sets OK buttons and drops
 * earlier actions. DelegateCommand and RelayCommand run their action on Execute and ask their
 * optional predicate on CanExecute; with no predicate, CanExecute returns true.
 */
using System.Collections.Generic;
using TalraRio.Entities.CustomControls;
using TalraRio.MVVMBase;
using Xunit;

namespace TalraRio.Tests
{
    public class MVVMBaseTests
    {
        [Fact]
        public void RaiseAlertShowsItAndButtonOneHidesItThenRunsItsAction()
        {
            var model = new BaseViewModel();
            var changed = new List<string>();
            model.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            int button1Runs = 0;
            int button2Runs = 0;

            model.RaiseAlert(AlertButtonType.YesNo, () => button1Runs++, () => button2Runs++, AlertType.Error, "Delete it?");

            Assert.True(model.AlertVisible);
            Assert.Equal(AlertType.Error, model.AlertType);
            Assert.Equal(AlertButtonType.YesNo, model.AlertButtonType);
            Assert.Equal("Delete it?", model.AlertMessage);
            // AlertVisible is raised last, so listeners already have the type, buttons and message
            // when the alert shows.
            Assert.Equal(new[] { "AlertButtonType", "AlertType", "AlertMessage", "AlertVisible" }, changed);

            // Button 1 hides the alert and runs only the first action.
            model.AlertButton1Command.Execute(null);

            Assert.False(model.AlertVisible);
            Assert.Equal(1, button1Runs);
            Assert.Equal(0, button2Runs);
        }

        [Fact]
        public void ShortAlertClearsEarlierActions()
        {
            var model = new BaseViewModel();
            int runs = 0;
            model.RaiseAlert(AlertButtonType.OKCancel, () => runs++, () => runs++, AlertType.Message, "first");

            model.RaiseAlert(AlertType.Success, "done");
            // After the short overload, button 2 hides the alert but runs neither earlier action,
            // so runs stays 0.
            model.AlertButton2Command.Execute(null);

            Assert.Equal(AlertButtonType.OK, model.AlertButtonType);
            Assert.False(model.AlertVisible);
            Assert.Equal(0, runs);
        }

        [Fact]
        public void DelegateCommandRunsItsActionAndAsksItsPredicate()
        {
            int runs = 0;
            bool allowed = false;
            var command = new DelegateCommand(() => runs++, () => allowed);
            var always = new DelegateCommand(() => { });

            // The action runs although the predicate is false, so Execute does not check
            // CanExecute.
            command.Execute(null);

            Assert.Equal(1, runs);
            Assert.False(command.CanExecute(null));
            allowed = true;
            Assert.True(command.CanExecute(null));
            Assert.True(always.CanExecute(null));
        }

        [Fact]
        public void RelayCommandPassesItsParameter()
        {
            object seen = null;
            var command = new RelayCommand(p => seen = p, p => p is string);
            var always = new RelayCommand(p => { });

            command.Execute("row 4");

            Assert.Equal("row 4", seen);
            Assert.True(command.CanExecute("x"));
            // The predicate receives the parameter, so an int is refused.
            Assert.False(command.CanExecute(4));
            Assert.True(always.CanExecute(null));
        }
    }
}
