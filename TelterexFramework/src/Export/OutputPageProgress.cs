namespace Telterex.Framework.Export
{
	/// <summary>Reports an export's progress: the step reached, and the exporter's progress (its total, task and Canceled).</summary>
	public delegate void OutputPageProgress( int step, progress_window progress );
}
