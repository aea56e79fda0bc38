// Stand-in of the Windows Media Center host for running tubeCore here: a text the user edits and
// submits.
using System;

namespace Microsoft.MediaCenter.UI
{
    public class EditableText : ModelItem
    {
        private string _value;

        public EditableText()
        {
        }

        public EditableText(IModelItemOwner owner) : base(owner)
        {
        }

        public string Value
        {
            get
            {
                return _value;
            }

            set
            {
                if (_value != value)
                {
                    _value = value;
                    FirePropertyChanged("Value");
                }
            }
        }

        public event EventHandler Submitted;

        /// <summary>
        /// Host side: the user has finished typing.
        /// </summary>
        internal void Submit()
        {
            var handler = Submitted;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
