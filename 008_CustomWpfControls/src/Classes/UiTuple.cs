/*
 * Mutable pair whose setters raise change notification through BaseModel.RaisePropertyChanged and
 * which compares by value.
 */
using CommunicationsClasses.Contracts;
using System.Collections.Generic;

namespace CustomWpfControls.Classes
{
    /// <summary>
    /// Tuple for ui
    /// </summary>
    /// <typeparam name="T1"></typeparam>
    /// <typeparam name="T2"></typeparam>
    public class UiTuple<T1, T2> : BaseModel
    {
        private T1 _item1;
        private T2 _item2;

        public T1 Item1
        {
            get { return _item1; }
            set
            {
                _item1 = value;
                RaisePropertyChanged("Item1");
            }
        }

        public T2 Item2
        {
            get { return _item2; }
            set
            {
                _item2 = value;
                RaisePropertyChanged("Item2");
            }
        }

        public UiTuple()
        {
        }

        public UiTuple(T1 item1, T2 item2)
        {
            Item1 = item1;
            Item2 = item2;
        }

        #region overrides

        /// <summary>
        /// Expects a non-null other; the public Equals only calls it after its null and type
        /// checks.
        /// </summary>
        protected bool Equals(UiTuple<T1, T2> other)
        {
            return EqualityComparer<T1>.Default.Equals(Item1, other.Item1) && EqualityComparer<T2>.Default.Equals(Item2, other.Item2);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact same runtime type, so an instance of a derived class never equals
            // a base instance.
            if (obj.GetType() != GetType()) return false;
            return Equals((UiTuple<T1, T2>)obj);
        }

        /// <summary>
        /// The hash depends on the mutable items, so changing Item1 or Item2 while the tuple sits
        /// in a hashed collection changes its hash.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // unchecked lets the multiply wrap on overflow; for item hashes 1 and 2 the result
                // is 1*397 XOR 2 = 399.
                return (EqualityComparer<T1>.Default.GetHashCode(Item1) * 397) ^ EqualityComparer<T2>.Default.GetHashCode(Item2);
            }
        }

        #endregion
    }
}
