/*
 * Wraps a List<T> so that AddRange, Remove and Clear raise CollectionChanged with Reset after
 * changing the list; these hide the base methods, so calls through a List<T> reference raise no
 * event.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Threading;

namespace ShareLink.DataStructure
{
	//Generic Observable List
	public class ObservableList<T> : List<T>, INotifyCollectionChanged
	{
		/// <summary>
		/// Starts with an empty handler, so raising it works without subscribers.
		/// </summary>
		public event NotifyCollectionChangedEventHandler CollectionChanged = delegate { };

		public void OnCollectionChanged(NotifyCollectionChangedAction action)
		{
			if(CollectionChanged != null)
			{
				CollectionChanged(this, new NotifyCollectionChangedEventArgs(action));
			}
		}
		public new void AddRange(IEnumerable<T> collection)
		{
			base.AddRange(collection);
			// Reset carries no items, so listeners must reread the whole list.
			OnCollectionChanged(NotifyCollectionChangedAction.Reset);
		}
		public new void Remove(T item)
		{
			base.Remove(item);
			OnCollectionChanged(NotifyCollectionChangedAction.Reset);
		}
		public new void Clear()
		{
			base.Clear();
			OnCollectionChanged(NotifyCollectionChangedAction.Reset);
		}
	}
}
