// Stand-in of the Windows Media Center host for running tubeCore here: the model object base
// with its description, owner and property change notifications.
namespace Microsoft.MediaCenter.UI
{
    public delegate void PropertyChangedEventHandler(IPropertyObject sender, string property);

    public interface IPropertyObject
    {
        event PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>
    /// Anything that can own model items.
    /// </summary>
    public interface IModelItemOwner
    {
    }

    public class ModelItem : IModelItemOwner, IPropertyObject
    {
        private string _description;

        public ModelItem()
        {
        }

        public ModelItem(IModelItemOwner owner)
        {
            Owner = owner;
        }

        public IModelItemOwner Owner { get; set; }

        public string Description
        {
            get
            {
                return _description;
            }

            set
            {
                if (_description != value)
                {
                    _description = value;
                    FirePropertyChanged("Description");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void FirePropertyChanged(string property)
        {
            OnPropertyChanged(property);
        }

        /// <summary>
        /// Raises PropertyChanged on the calling thread.
        /// </summary>
        protected virtual void OnPropertyChanged(string property)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, property);
            }
        }
    }
}
