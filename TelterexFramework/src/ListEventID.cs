namespace Telterex.Framework
{
	/// <summary>
	/// A ListEvent whose items carry IDs: Add gives an item without an ID (or with one already in
	/// use) a new unique non-zero ID; Find(int) looks an item up by it.
	/// </summary>
	public class ListEventID<T> : ListEvent<T> where T : IUniqueID
	{
		int nextID = 1;

		public override void Add( T item )
		{
			if ( item.ID == 0 || Find( item.ID ) != null )
			{
				while ( Find( nextID ) != null )
					nextID++;
				item.ID = nextID++;
			}
			base.Add( item );
		}

		public T Find( int id )
		{
			foreach ( T item in this )
				if ( item.ID == id )
					return item;
			return default( T );
		}
	}
}
