// Stand-in of the Windows Media Center host for running tubeCore here: a choice among options
// (only a value in Options can be chosen) and its yes/no form.
using System;
using System.Collections;

namespace Microsoft.MediaCenter.UI
{
    public class Choice : ModelItem
    {
        private IList _options;
        private object _chosen;
        private int _defaultIndex;

        public Choice()
        {
        }

        public Choice(IModelItemOwner owner) : base(owner)
        {
        }

        /// <summary>
        /// Setting the options keeps the chosen value if it is among them, otherwise chooses the
        /// option at DefaultIndex (nothing when there is no such option).
        /// </summary>
        public IList Options
        {
            get
            {
                return _options;
            }

            set
            {
                _options = value;
                FirePropertyChanged("Options");

                if (_options == null || !_options.Contains(_chosen))
                {
                    SetChosen(_options != null && _defaultIndex >= 0 && _defaultIndex < _options.Count ? _options[_defaultIndex] : null);
                }
            }
        }

        /// <summary>
        /// Throws ArgumentException for a value that is not one of the options.
        /// </summary>
        public object Chosen
        {
            get
            {
                return _chosen;
            }

            set
            {
                if (_options == null || !_options.Contains(value))
                {
                    throw new ArgumentException("The value is not one of the options: " + value, "value");
                }

                SetChosen(value);
            }
        }

        /// <summary>
        /// The option chosen when options are set; setting it does not change the chosen value.
        /// </summary>
        public int DefaultIndex
        {
            get
            {
                return _defaultIndex;
            }

            set
            {
                if (_defaultIndex != value)
                {
                    _defaultIndex = value;
                    FirePropertyChanged("DefaultIndex");
                }
            }
        }

        public event EventHandler ChosenChanged;

        private void SetChosen(object value)
        {
            if (Equals(_chosen, value))
            {
                return;
            }

            _chosen = value;
            FirePropertyChanged("Chosen");

            var handler = ChosenChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// A choice between false and true.
    /// </summary>
    public class BooleanChoice : Choice
    {
        public BooleanChoice(IModelItemOwner owner, string description) : base(owner)
        {
            Description = description;
            Options = new ArrayList { false, true };
        }

        public bool Value
        {
            get
            {
                return Chosen is bool && (bool)Chosen;
            }

            set
            {
                Chosen = value;
            }
        }
    }
}
