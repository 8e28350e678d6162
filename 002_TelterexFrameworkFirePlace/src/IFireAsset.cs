/*
 * An asset with an ID and a name that can be disposed and reports its status through Status and
 * the StatusChanged event.
 */
using System;

namespace Telterex.Framework.FirePlace
{
    public interface IFireAsset : IUniqueID, IDisposable
    {
		event EventHandler StatusChanged;

		AssetStatus Status { get; }
		string Name { get; }
    }
}
