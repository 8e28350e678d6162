namespace Telterex.Framework.Graph
{
	/// <summary>A node with a list of entries the user can insert and remove.</summary>
	public interface IFlowGraphDynamicEntries
	{
		int EntryCount { get; }
		string GetEntryLabel( int index );
		void InsertEntry( int index );
		void RemoveEntry( int index );
	}
}
