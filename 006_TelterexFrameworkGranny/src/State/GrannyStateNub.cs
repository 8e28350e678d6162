/*
 * Base class for conditions attached to a transition socket in the state graph. It stores an
 * evaluation order and a user description and loads and saves them as the "order" and "desc" XML
 * attributes. Its visible text comes from ToString, so subclasses override ToString to change the
 * label. Service requests are forwarded up through socket, node and graph to the graph's service
 * provider.
 */
using System;
using System.Xml;
using Telterex.Framework.Graph;
using System.ComponentModel;

namespace Telterex.Framework.Granny.State
{
    /// <summary>
    /// A condition attached to a transition socket of a state.
    /// </summary>
    [NubType(NubType.Typed)]
    public class GrannyStateNub : IGraphNub, ISerializableXml, IServiceProviderEx
    {
        public GrannyStateNub(IGraphSocket owner)
        {
            Owner = owner;
            Text = "";
            Description = "";
        }

        #region INotifyTextChanged

        [Browsable(false)]
        public string Text
        {
            // Text always mirrors ToString; assigned values are not kept.
            get { return ToString(); }
            set { }
        }

        #endregion

        #region ILink

        [Browsable(false)]
        public float Order { get; set; }

        #endregion

        #region IUniqueID

        /// <summary>
        /// Socket this nub is attached
        /// </summary>
        [Browsable(false)]
        public IGraphSocket Owner { get; private set; }
        [ReadOnly(true)]
        [Category("Data")]
        public int ID { get; set; }

        #endregion

        #region ITagProvider

        [NoSerialize]
        [Browsable(false)]
        public object Tag { get; set; }

        #endregion

        #region IGraphNub

        /// <summary>
        /// Type of nub this is
        /// </summary>
        [Browsable(false)]
        public NubType NubType { get { return ReflectionHelper.GetAttribute<NubTypeAttribute>(this).Type; } }

        #endregion

        #region IGraphConditionNub

        /// <summary>
        /// Description of condition
        /// </summary>
        [Category("Appearance")]
        [Description("User defined text that describes this condition")]
        public string Description { get; set; }
        
        #endregion

        /// <summary>
        /// Return string representation of condition type
        /// </summary>
        public override string ToString()
        {
            // Defaults to the display name ReflectionHelper reports for this object.
            return ReflectionHelper.GetDisplayName(this);
        }

        #region ILinearSerializable

        /// <summary>
        /// Subclasses that override Load and Save call these first, so their XML carries order and
        /// desc next to their own attributes.
        /// </summary>
        public virtual void Load(XmlDoc doc, XmlNode node)
        {
            Order = doc.GetAttrib<float>(node, "order");
            Description = doc.GetAttrib(node, "desc");
        }

        public virtual void Save(XmlDoc doc, XmlNode node)
        {
            doc.SetAttrib<float>(node, "order", Order);
            doc.SetAttrib(node, "desc", Description);
        }

        #endregion

        public T GetService<T>()
        {
            // Climbs socket, node, then graph; the cast throws InvalidCastException if the graph
            // does not implement IServiceProviderProvider.
            return ((IServiceProviderProvider)Owner.Owner.Owner).GetService<T>();
        }

        public object GetService(Type serviceType)
        {
            // Follows the same path as the generic overload, but asks the graph's ServiceProvider
            // directly.
            return ((IServiceProviderProvider)Owner.Owner.Owner).ServiceProvider.GetService(serviceType);
        }
    }
}
