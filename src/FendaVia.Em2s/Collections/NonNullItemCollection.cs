using System.Collections.ObjectModel;

namespace FendaVia.Em2s.Collections
{
    /// <summary>
    /// Represents a collection that refuses <c>null</c> items.
    /// </summary>
    public class NonNullItemCollection<T> : Collection<T>
    {
        /// <summary>
        /// Inserts the item, which must not be <c>null</c>.
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            ValidationHelper.IsNotNull(item, nameof(item));
            base.InsertItem(index, item);
        }

        /// <summary>
        /// Replaces an item by another, which must not be <c>null</c>.
        /// </summary>
        protected override void SetItem(int index, T item)
        {
            ValidationHelper.IsNotNull(item, nameof(item));
            base.SetItem(index, item);
        }
    }
}
