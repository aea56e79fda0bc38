using Microsoft.MediaCenter.UI;

namespace tubeCore.Code
{
    /// <summary>
    /// A page listing search results (Content), such as the favorites and the download queue;
    /// AllowFilters says whether the page offers its Filters.
    /// </summary>
    public class SearchPage : FilteredContentPage
    {
        private bool _allowFilters;

        public SearchPage(IModelItemOwner owner) : base(owner)
        {
        }

        public bool AllowFilters
        {
            get { return _allowFilters; }
            set
            {
                if (_allowFilters != value)
                {
                    _allowFilters = value;
                    NotifyPropertyChanged("AllowFilters");
                }
            }
        }
    }
}
