using System;
using System.Collections;
using System.Collections.Generic;

namespace Telterex.Framework
{
	/// <summary>
	/// A list that raises AddedItem and RemovedItem. Single changes report Item; bulk changes
	/// (AddRange, Clear, RemoveAll) report Collection.
	/// </summary>
	public class ListEvent<T> : IList<T>, IList
	{
		public class ListEventArgs : EventArgs
		{
			public ListEventArgs( T item, IList<T> collection )
			{
				Item = item;
				Collection = collection;
			}

			public T Item { get; private set; }
			public IList<T> Collection { get; private set; }
		}

		readonly List<T> items = new List<T>();

		public event EventHandler<ListEventArgs> AddedItem;
		public event EventHandler<ListEventArgs> RemovedItem;
		/// <summary>Raised after any add or remove.</summary>
		public event EventHandler ItemCountChanged;

		public ListEvent() { }

		public ListEvent( IEnumerable<T> collection )
		{
			items.AddRange( collection );
		}

		public T this[int index]
		{
			get { return items[index]; }
			set
			{
				T old = items[index];
				items[index] = value;
				OnRemoved( old, null );
				OnAdded( value, null );
			}
		}

		public int Count { get { return items.Count; } }
		public bool IsReadOnly { get { return false; } }

		public virtual void Add( T item )
		{
			items.Add( item );
			OnAdded( item, null );
		}

		public void AddRange( IEnumerable<T> collection )
		{
			foreach ( T item in collection )
				Add( item );
		}

		public void Insert( int index, T item )
		{
			items.Insert( index, item );
			OnAdded( item, null );
		}

		public bool Remove( T item )
		{
			if ( !items.Remove( item ) )
				return false;
			OnRemoved( item, null );
			return true;
		}

		public void RemoveAt( int index )
		{
			T item = items[index];
			items.RemoveAt( index );
			OnRemoved( item, null );
		}

		public int RemoveAll( Predicate<T> match )
		{
			List<T> removed = items.FindAll( match );
			items.RemoveAll( match );
			if ( removed.Count > 0 )
				OnRemoved( default( T ), removed );
			return removed.Count;
		}

		public virtual void Clear()
		{
			if ( items.Count == 0 )
				return;
			List<T> removed = new List<T>( items );
			items.Clear();
			OnRemoved( default( T ), removed );
		}

		public bool Contains( T item ) { return items.Contains( item ); }
		public int IndexOf( T item ) { return items.IndexOf( item ); }
		public void CopyTo( T[] array, int arrayIndex ) { items.CopyTo( array, arrayIndex ); }
		public T Find( Predicate<T> match ) { return items.Find( match ); }
		public List<T> FindAll( Predicate<T> match ) { return items.FindAll( match ); }
		public int FindIndex( Predicate<T> match ) { return items.FindIndex( match ); }
		public bool Exists( Predicate<T> match ) { return items.Exists( match ); }
		public void ForEach( Action<T> action ) { items.ForEach( action ); }
		public void Sort( Comparison<T> comparison ) { items.Sort( comparison ); }
		public void Sort() { items.Sort(); }
		public T[] ToArray() { return items.ToArray(); }

		public IEnumerator<T> GetEnumerator() { return items.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }

		protected virtual void OnAdded( T item, IList<T> collection )
		{
			var handler = AddedItem;
			if ( handler != null )
				handler( this, new ListEventArgs( item, collection ) );
			ItemCountChanged?.Invoke( this, EventArgs.Empty );
		}

		protected virtual void OnRemoved( T item, IList<T> collection )
		{
			var handler = RemovedItem;
			if ( handler != null )
				handler( this, new ListEventArgs( item, collection ) );
			ItemCountChanged?.Invoke( this, EventArgs.Empty );
		}

		#region IList
		object IList.this[int index] { get { return this[index]; } set { this[index] = (T)value; } }
		bool IList.IsFixedSize { get { return false; } }
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return ( (ICollection)items ).SyncRoot; } }
		int IList.Add( object value ) { Add( (T)value ); return items.Count - 1; }
		bool IList.Contains( object value ) { return value is T && Contains( (T)value ); }
		int IList.IndexOf( object value ) { return value is T ? IndexOf( (T)value ) : -1; }
		void IList.Insert( int index, object value ) { Insert( index, (T)value ); }
		void IList.Remove( object value ) { if ( value is T ) Remove( (T)value ); }
		void ICollection.CopyTo( Array array, int index ) { ( (ICollection)items ).CopyTo( array, index ); }
		#endregion
	}
}
