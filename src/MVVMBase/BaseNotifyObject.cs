/*
 * Gives view-models property-change notification plus one shared alert state that a view can bind
 * to. NotificationObject turns a property lambda into its name and raises PropertyChanged with
 * that name. AlertGridProperties builds on it with change-checked properties that describe one
 * alert at a time. A caller fills the alert through a RaiseAlert overload, which ends by setting
 * AlertVisible. The two button commands hide the alert again and run the callback stored for their
 * button.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Input;
using TalraRio.Entities.CustomControls;

namespace TalraRio.MVVMBase
{
    ///<summary>
    /// This base class provides default implementation
    /// for the INotifyPropertyChanged interface.
    ///</summary>
    public class NotificationObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises this object's PropertyChanged event.
        /// </summary>
        /// <typeparam name="T">The type of the property that
        /// has a new value</typeparam>
        /// <param name="action">A Lambda expression
        /// representing the property that has a new value.</param>

        protected void RaisePropertyChanged<T>(Expression<Func<T>> action)
        {
            // Example: () => EnableUI gives the name "EnableUI", which is then raised as a plain
            // string.
            var propertyName = GetPropertyName(action);
            RaisePropertyChanged(propertyName);
        }
        private static string GetPropertyName<T>(Expression<Func<T>> action)
        {
            // Only a bare member access works here. A body such as () => EnableUI.ToString() is a
            // method call, not a MemberExpression, so the cast throws InvalidCastException.
            var expression = (MemberExpression)action.Body;
            string propertyName = expression.Member.Name;
            return propertyName;
        }

        private void RaisePropertyChanged(string propertyName)
        {
            // With no subscribers the event field is null, so nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }
    /// <summary>
    /// Holds common properties for alert grids
    /// </summary>
    public class AlertGridProperties : NotificationObject
    {
        private bool _enableUI = true;
        public bool EnableUI
        {
            get { return _enableUI; }
            set
            {
                // Each setter in this class raises PropertyChanged only when the value really
                // changes, so assigning the same value again sends no notification.
                if (_enableUI != value)
                {
                    _enableUI = value;
                    RaisePropertyChanged(() => EnableUI);
                }
            }
        }
        private bool? _dialogResult;
        public bool? DialogResult
        {
            get { return _dialogResult; }
            set
            {
                if (_dialogResult != value)
                {
                    _dialogResult = value;
                    RaisePropertyChanged(() => DialogResult);
                }
            }
        }

        private AlertType _alertType;
        public AlertType AlertType
        {
            get { return _alertType; }
            set
            {
                if (_alertType != value)
                {
                    _alertType = value;
                    RaisePropertyChanged(() => AlertType);
                }
            }
        }

        private AlertButtonType _alertButtonType;
        public AlertButtonType AlertButtonType
        {
            get { return _alertButtonType; }
            set
            {
                if (_alertButtonType != value)
                {
                    _alertButtonType = value;
                    RaisePropertyChanged(() => AlertButtonType);
                }
            }
        }

        private string _alertMessage;
        public string AlertMessage
        {
            get { return _alertMessage; }
            set
            {
                if (_alertMessage != value)
                {
                    _alertMessage = value;
                    RaisePropertyChanged(() => AlertMessage);
                }
            }
        }

        private bool _alertVisible;
        public bool AlertVisible
        {
            get { return _alertVisible; }
            set
            {
                if (_alertVisible != value)
                {
                    _alertVisible = value;
                    RaisePropertyChanged(() => AlertVisible);
                }
            }
        }

        /// <summary>
        /// The two callbacks raise no PropertyChanged; the button handlers below read them.
        /// </summary>
        private Action _alertButton1Action;
        public Action AlertButton1Action
        {
            get { return _alertButton1Action; }
            set
            {
                _alertButton1Action = value;
            }
        }

        private Action _alertButton2Action;
        public Action AlertButton2Action
        {
            get { return _alertButton2Action; }
            set
            {
                _alertButton2Action = value;
            }
        }

        public ICommand AlertButton1Command
        {
            // Each read builds a new DelegateCommand with no canExecute delegate, so the command
            // can always run.
            get { return new DelegateCommand(AlertButton1Handler); }
        }

        public ICommand AlertButton2Command
        {
            get { return new DelegateCommand(AlertButton2Handler); }
        }

        public void RaiseAlert(AlertType type, string message)
        {
            // Defaults to a single OK button with no callbacks.
            RaiseAlert(AlertButtonType.OK, type, message);
        }

        public void RaiseAlert(AlertButtonType buttons, AlertType type, string message)
        {
            //clear the action events
            RaiseAlert(buttons, null, null, type, message);
        }

        /// <summary>
        /// AlertVisible is set last, so the buttons, type and message are already in place when a
        /// bound view shows the alert. If an alert is already showing, AlertVisible does not change
        /// and raises no event; only the content properties that changed notify.
        /// </summary>
        public void RaiseAlert(AlertButtonType buttons, Action button1Action, Action button2Action, AlertType type, string message)
        {
            AlertButtonType = buttons;

            AlertButton1Action = button1Action;
            AlertButton2Action = button2Action;

            AlertType = type;
            AlertMessage = message;

            AlertVisible = true;
        }

        public void AlertButton1Handler()
        {
            // The alert is hidden before the callback runs. A callback that calls RaiseAlert
            // therefore leaves the new alert visible instead of hiding it afterwards.
            AlertVisible = false;

            if (AlertButton1Action != null)
                AlertButton1Action();
        }

        public void AlertButton2Handler()
        {
            AlertVisible = false;

            if (AlertButton2Action != null)
                AlertButton2Action();
        }
    }

    /// <summary>
    /// Adds no members of its own; BaseViewModel derives from it.
    /// </summary>
    public class BaseNotifyObject : AlertGridProperties
    {

    }
}
