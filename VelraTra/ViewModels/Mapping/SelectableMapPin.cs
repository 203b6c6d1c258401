/*
 * A map pin that carries selection state, action and status texts, two PinDetailAction values and
 * a distance. Each is exposed as a property that notifies bindings through the inherited
 * RaisePropertyChanged. Action and SubAction notify only when the value actually changes. The
 * other setters notify on every assignment, even when the new value equals the old one.
 */
using VelraTra.Classes;
using System;
namespace VelraTra.ViewModels.Mapping
{
    public class SelectableMapPin : MapPin
    {
        private bool _isSelected;
        private string _actionMessage;
        private string _subActionMessage;
        private string _statusMessage;
        private PinDetailAction _action;
        private PinDetailAction _subAction;
        private double _distanceToPin;
        private bool _distanceVisible;

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                RaisePropertyChanged(() => IsSelected);
            }
        }

        public string ActionMessage
        {
            get { return _actionMessage; }
            set
            {
                _actionMessage = value;
                RaisePropertyChanged(() => ActionMessage);
            }
        }

        public string SubActionMessage
        {
            get { return _subActionMessage; }
            set
            {
                _subActionMessage = value;
                RaisePropertyChanged(() => SubActionMessage);
            }
        }

        public string StatusMessage
        {
            get { return _statusMessage; }
            set
            {
                _statusMessage = value;
                RaisePropertyChanged(() => StatusMessage);
            }
        }

        public PinDetailAction Action
        {
            get { return _action; }
            set
            {
                // The equality check skips the notification when the current action is assigned
                // again, so assigning the same action twice raises only once.
                if (value != _action)
                {
                    _action = value;
                    RaisePropertyChanged(() => Action);
                }
            }
        }

        public PinDetailAction SubAction
        {
            get { return _subAction; }
            set
            {
                if (value != _subAction)
                {
                    _subAction = value;
                    RaisePropertyChanged(() => SubAction);
                }
            }
        }

        /// <summary>
        /// No unit or range is enforced; any double, including a negative one, is stored and
        /// reported.
        /// </summary>
        public double DistanceToPin
        {
            get { return _distanceToPin; }
            set
            {
                _distanceToPin = value;
                RaisePropertyChanged(() => DistanceToPin);
            }
        }

        /// <summary>
        /// Kept separately from DistanceToPin; setting the distance does not change whether it is
        /// visible.
        /// </summary>
        public bool DistanceVisible
        {
            get { return _distanceVisible; }
            set
            {
                _distanceVisible = value;
                RaisePropertyChanged(() => DistanceVisible);
            }
        }
    }
}
