// Stand-in for the host IDE's API: a list that tells when an item is added.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Artech.Common.Collections
{
	public class CollectionItemEventArgs<T> : EventArgs
	{
		public CollectionItemEventArgs(T data) { Data = data; }
		public T Data { get; }
	}

	public interface IBaseCollection<T> : IList<T>
	{
		IBaseCollection<T> AsReadOnly();
		T Find(Predicate<T> match);
	}

	public partial class BaseCollection<T> : List<T>, IBaseCollection<T>
	{
		public BaseCollection() { }
		public BaseCollection(IEnumerable<T> items) { AddRange(items); }

		public event EventHandler<CollectionItemEventArgs<T>> ItemAdded;

		public new void Add(T item)
		{
			base.Add(item);
			ItemAdded?.Invoke(this, new CollectionItemEventArgs<T>(item));
		}

		public new void AddRange(IEnumerable<T> items)
		{
			foreach (T item in items) Add(item);
		}

		public new void Insert(int index, T item)
		{
			base.Insert(index, item);
			ItemAdded?.Invoke(this, new CollectionItemEventArgs<T>(item));
		}

		/// <summary>The items as they are now, in a collection of their own.</summary>
		public new IBaseCollection<T> AsReadOnly()
		{
			var copy = new BaseCollection<T>();
			copy.AddRange(this);
			return copy;
		}

		void ICollection<T>.Add(T item) => Add(item);
		void IList<T>.Insert(int index, T item) => Insert(index, item);
	}

	public static class CollectionExtensions
	{
		public static bool IsEmpty<T>(this IEnumerable<T> items) => !items.Any();
	}
}
