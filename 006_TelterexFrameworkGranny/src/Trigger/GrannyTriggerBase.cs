/*
 * Shared base of the triggers. Its property grid attributes make ID read-only and hide the owner,
 * the track fields and the tag. Load and Save are virtual, so a subclass can add its own
 * attributes. An override that skips the base call leaves the shared fields unread or unwritten.
 */
using System.ComponentModel;
using System.Xml;
using Telterex.Framework.Trigger;

namespace Telterex.Framework.Granny.Trigger
{
	/// <summary>
	/// The shared part of every trigger: id, time, duration, track (event code) and sub-track,
	/// written as attributes of the same names before the trigger's own.
	/// </summary>
	public abstract class GrannyTriggerBase : ITrigger, ITriggerTrackInfo, ISerializableXml, ITagProvider
	{
		protected GrannyTriggerBase(ITriggerSystem owner)
		{
			Owner = owner;
		}

		[Browsable(false)]
		public ITriggerSystem Owner { get; private set; }

		[ReadOnly(true), Category("Data")]
		public int ID { get; set; }

		[Category("Data"), Description("Time in seconds")]
		public float Time { get; set; }

		[Category("Data"), Description("Length in seconds")]
		public float Duration { get; set; }

		[Browsable(false)]
		public int TrackID { get; set; }

		[Browsable(false)]
		public int SubTrackID { get; set; }

		/// <summary>
		/// Tag is hidden and marked NoSerialize, and Save never writes it.
		/// </summary>
		[Browsable(false), NoSerialize]
		public object Tag { get; set; }

		/// <summary>
		/// Each shared field comes from its own attribute, read through XmlDoc.GetAttrib with the
		/// field's type.
		/// </summary>
		public virtual void Load(XmlDoc doc, XmlNode node)
		{
			ID = doc.GetAttrib<int>(node, "id");
			Time = doc.GetAttrib<float>(node, "time");
			Duration = doc.GetAttrib<float>(node, "duration");
			TrackID = doc.GetAttrib<int>(node, "track");
			SubTrackID = doc.GetAttrib<int>(node, "subtrack");
		}

		public virtual void Save(XmlDoc doc, XmlNode node)
		{
			doc.SetAttrib<int>(node, "id", ID);
			doc.SetAttrib<float>(node, "time", Time);
			doc.SetAttrib<float>(node, "duration", Duration);
			doc.SetAttrib<int>(node, "track", TrackID);
			doc.SetAttrib<int>(node, "subtrack", SubTrackID);
		}

		public override string ToString()
		{
			// A trigger's displayed text comes from ReflectionHelper.GetDisplayName, not from its
			// ID or time.
			return ReflectionHelper.GetDisplayName(this);
		}
	}
}
