using System;
using System.Collections;
using System.Collections.Generic;

namespace Telterex.Framework
{
	/// <summary>
	/// A list that raises AddedItem and RemovedItem. Single changes report Item; bulk changes
	/// (AddRange, Clear, RemoveAll) report Collection. It is a List&lt;T&gt;, so callers may read it
	/// as one; changes made through a List&lt;T&gt; reference raise no event.
	/// </summary>
	public class ListEvent<T> : List<T>, IList<T>, IList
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

		public event EventHandler<ListEventArgs> AddedItem;
		public event EventHandler<ListEventArgs> RemovedItem;

		public ListEvent() { }

		public ListEvent( IEnumerable<T> collection ) : base( collection ) { }

		public new T this[int index]
		{
			get { return base[index]; }
			set
			{
				T old = base[index];
				base[index] = value;
				OnRemoved( old, null );
				OnAdded( value, null );
			}
		}

		public new virtual void Add( T item )
		{
			base.Add( item );
			OnAdded( item, null );
		}

		public new void AddRange( IEnumerable<T> collection )
		{
			foreach ( T item in collection )
				Add( item );
		}

		public new void Insert( int index, T item )
		{
			base.Insert( index, item );
			OnAdded( item, null );
		}

		public new bool Remove( T item )
		{
			if ( !base.Remove( item ) )
				return false;
			OnRemoved( item, null );
			return true;
		}

		public new void RemoveAt( int index )
		{
			T item = base[index];
			base.RemoveAt( index );
			OnRemoved( item, null );
		}

		public new int RemoveAll( Predicate<T> match )
		{
			List<T> removed = FindAll( match );
			base.RemoveAll( match );
			if ( removed.Count > 0 )
				OnRemoved( default( T ), removed );
			return removed.Count;
		}

		public new virtual void Clear()
		{
			if ( Count == 0 )
				return;
			List<T> removed = new List<T>( this );
			base.Clear();
			OnRemoved( default( T ), removed );
		}

		protected virtual void OnAdded( T item, IList<T> collection )
		{
			var handler = AddedItem;
			if ( handler != null )
				handler( this, new ListEventArgs( item, collection ) );
		}

		protected virtual void OnRemoved( T item, IList<T> collection )
		{
			var handler = RemovedItem;
			if ( handler != null )
				handler( this, new ListEventArgs( item, collection ) );
		}

		#region IList
		object IList.this[int index] { get { return this[index]; } set { this[index] = (T)value; } }
		int IList.Add( object value ) { Add( (T)value ); return Count - 1; }
		void IList.Insert( int index, object value ) { Insert( index, (T)value ); }
		void IList.Remove( object value ) { if ( value is T ) Remove( (T)value ); }
		#endregion
	}
}
