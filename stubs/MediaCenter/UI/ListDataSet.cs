// Stand-in of the Windows Media Center host for running tubeCore here: list data sets, real lists
// that announce a change of Count.
using System;
using System.Collections;

namespace Microsoft.MediaCenter.UI
{
    /// <summary>
    /// A list of model data. Each call is done under a lock, and enumeration runs over a copy, so
    /// other threads may change the list meanwhile.
    /// </summary>
    public abstract class ListDataSet : ModelItem, IList
    {
        private readonly ArrayList _items = new ArrayList();

        protected ListDataSet()
        {
        }

        protected ListDataSet(IModelItemOwner owner) : base(owner)
        {
        }

        public object this[int index]
        {
            get
            {
                lock (_items)
                {
                    return _items[index];
                }
            }

            set
            {
                lock (_items)
                {
                    _items[index] = value;
                }
            }
        }

        public int Count
        {
            get
            {
                lock (_items)
                {
                    return _items.Count;
                }
            }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool IsFixedSize
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return _items; }
        }

        public bool IsSynchronized
        {
            get { return true; }
        }

        public int Add(object value)
        {
            int index;
            lock (_items)
            {
                index = _items.Add(value);
            }

            FirePropertyChanged("Count");
            return index;
        }

        public void Insert(int index, object value)
        {
            lock (_items)
            {
                _items.Insert(index, value);
            }

            FirePropertyChanged("Count");
        }

        public void Remove(object value)
        {
            bool removed;
            lock (_items)
            {
                var index = _items.IndexOf(value);
                removed = index >= 0;
                if (removed)
                {
                    _items.RemoveAt(index);
                }
            }

            if (removed)
            {
                FirePropertyChanged("Count");
            }
        }

        public void RemoveAt(int index)
        {
            lock (_items)
            {
                _items.RemoveAt(index);
            }

            FirePropertyChanged("Count");
        }

        public void Clear()
        {
            lock (_items)
            {
                _items.Clear();
            }

            FirePropertyChanged("Count");
        }

        public bool Contains(object value)
        {
            lock (_items)
            {
                return _items.Contains(value);
            }
        }

        public int IndexOf(object value)
        {
            lock (_items)
            {
                return _items.IndexOf(value);
            }
        }

        public void CopyTo(Array array, int index)
        {
            lock (_items)
            {
                _items.CopyTo(array, index);
            }
        }

        public IEnumerator GetEnumerator()
        {
            lock (_items)
            {
                return _items.ToArray().GetEnumerator();
            }
        }
    }

    public class ArrayListDataSet : ListDataSet
    {
        public ArrayListDataSet()
        {
        }

        public ArrayListDataSet(IModelItemOwner owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Here a plain list: its items are added by the add-in, not made on demand.
    /// </summary>
    public class VirtualList : ListDataSet
    {
        public VirtualList()
        {
        }
    }
}
