/*
 * Mutable two- and three-item tuples whose setters raise change notification on each assignment,
 * including assignments of an equal value.
 */
using ICA.NET.MVVM;

namespace QuariZo.Shared.Models.Other
{
    public class EditableTuple<T1, T2> : ObservableObject
    {
        private T1 _item1;
        private T2 _item2;
        /// <summary>
        /// Assigning through the properties raises notifications during construction, before any
        /// outside listener can subscribe.
        /// </summary>
        public EditableTuple(T1 item1, T2 item2)
        {
            Item1 = item1;
            Item2 = item2;
        }

        public T1 Item1
        {
            get => _item1;
            set
            {
                _item1 = value;
                OnPropertyChanged();
            }
        }
        public T2 Item2
        {
            get => _item2;
            set
            {
                _item2 = value;
                OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// Same pattern as the pair, with a third item that also notifies on every set.
    /// </summary>
    public class EditableTuple<T1, T2, T3> : ObservableObject
    {
        private T1 _item1;
        private T2 _item2;
        private T3 _item3;

        public EditableTuple(T1 item1, T2 item2, T3 item3)
        {
            Item1 = item1;
            Item2 = item2;
            Item3 = item3;
        }

        public T1 Item1
        {
            get => _item1;
            set
            {
                _item1 = value;
                OnPropertyChanged();
            }
        }
        public T2 Item2
        {
            get => _item2;
            set
            {
                _item2 = value;
                OnPropertyChanged();
            }
        }
        public T3 Item3
        {
            get => _item3;
            set
            {
                _item3 = value;
                OnPropertyChanged();
            }
        }
    }
}
