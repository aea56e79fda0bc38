/*
 * A main-menu entry that is also a Media Center Command: a title, subtitle, image, id and list of
 * items, each raising a change notification only when its value actually changes. Title also
 * copies itself into the command's Description, so the title is shown wherever the command's
 * description is used. InvokeHandler runs the command itself. Change notifications raised off the
 * application thread are queued onto it instead of being fired directly.
 */
using System;
using System.Collections;
using Microsoft.MediaCenter.UI;

namespace tubeCore.Code
{
    /// <summary>
    /// this class represents a main menu category
    /// </summary>
    public class MenuCategory : Command
    {
        /// <summary>
        /// _items is the list of items for this category
        /// </summary>
        private IList _items;

        /// <summary>
        /// _subtitle is the bit of text underneath the title, provides additional information to the user
        /// </summary>
        private string _subtitle;

        /// <summary>
        /// _title is the title of this category
        /// </summary>
        private string _title;

        private Image _categoryImage;

        private int _id;


        public MenuCategory(IModelItemOwner owner) : base(owner)
        {
        }

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                if (_title != value)
                {
                    _title = value;
                    NotifyPropertyChanged("Title");
                }

                // Runs even when the title is unchanged, keeping Description equal to Title after
                // every assignment.
                Description = _title;
            }
        }

        public string SubTitle
        {
            get
            {
                return _subtitle;
            }

            set
            {
                if (_subtitle != value)
                {
                    _subtitle = value;

                    NotifyPropertyChanged("SubTitle");
                }
            }
        }

        public IList Items
        {
            get
            {
                return _items;
            }

            set
            {
                // Reference equality is used, so assigning a different list with the same contents
                // still raises "Items".
                if (!ReferenceEquals(_items, value))
                {
                    _items = value;
                    NotifyPropertyChanged("Items");
                }
            }
        }

        public Image CategoryImage
        {
            get
            {
                return _categoryImage;
            }

            set
            {
                if (!ReferenceEquals(_categoryImage, value))
                {
                    _categoryImage = value;
                    NotifyPropertyChanged("CategoryImage");
                }
            }
        }

        public int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    _id = value;
                    NotifyPropertyChanged("Id");
                }
            }
        }

        public void InvokeHandler()
        {
            // Exposes the command's Invoke as a plain public method, so callers can trigger the
            // category without going through the command itself.
            Invoke();
        }

        /// <summary>
        /// Off the application thread, re-queues itself with a one-tick delay so
        /// FirePropertyChanged always runs on the UI thread.
        /// </summary>
        protected void NotifyPropertyChanged(object val)
        {
            var prop = (String)val;

            if (Microsoft.MediaCenter.UI.Application.IsApplicationThread)
            {
                FirePropertyChanged(prop);
            }
            else
            {
                Microsoft.MediaCenter.UI.Application.DeferredInvoke(NotifyPropertyChanged, prop, new TimeSpan(1));
            }
        }
    }
}
