/*
 * Page base that raises ActiveFilterChanged when the chosen filter changes or when the Filters
 * choice is replaced. The setter moves the ChosenChanged subscription from the old choice to the
 * new one, then raises the event and the property notification once.
 */
using System;
using Microsoft.MediaCenter.UI;

namespace tubeCore.Code
{
    public class FilteredContentPage : ContentPage
    {
        private Choice _filters;
        public FilteredContentPage(IModelItemOwner owner) : base(owner)
        {
        }

        public virtual Choice Filters
        {
            get { return _filters; }
            set
            {
                if (_filters != value)
                {
                    if (_filters != null){_filters.ChosenChanged -= OnActiveFilterChanged;}

                    _filters = value;

                    if(_filters != null){_filters.ChosenChanged += OnActiveFilterChanged;}

                    // Raised even when the new value is null, so listeners refresh whenever the
                    // choice is replaced.
                    OnActiveFilterChanged(_filters, EventArgs.Empty);
                    NotifyPropertyChanged("Filters");
                }
            }
        }

        public event EventHandler ActiveFilterChanged;

        protected virtual void OnActiveFilterChanged(object sender, EventArgs args)
        {
            if (ActiveFilterChanged != null)
            {
                ActiveFilterChanged(this, EventArgs.Empty);
            }
        }
    }
}
