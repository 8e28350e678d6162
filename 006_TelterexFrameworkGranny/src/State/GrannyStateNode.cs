/*
 * Represents one state in a Granny state machine, holding its animation asset path, display text,
 * canvas location and the action it answers to, plus the sockets that carry its transitions. The
 * Action number is stored separately from the browsable ActionValue, which converts between the
 * two through the ActionValueProvider in the shared Context. The caption and data image shown on
 * the graph are derived from these values.
 */
using System;
using Telterex.Framework.Graph;
using System.ComponentModel;
using System.Drawing;
using System.IO;

namespace Telterex.Framework.Granny.State
{
    class GrannyStateNode : IGraphNode, IStateGraphNode, IGraphDataProvider, IGraphCaptionProvider, IGrannyStateNode
    {
        public GrannyStateNode(IGraph owner)
        {
            // Strings start empty rather than null, so the checks on Asset see an empty path.
            Location = Vec2.Empty;
            Text = "";

            Owner = owner;
            Asset = "";
            Action = 0;
            Sockets = new GraphSocketCollection();
        }

        #region IGraphNode

        /// <summary>
        /// Sockets of this node
        /// </summary>
        [Browsable(false)]
        public GraphSocketCollection Sockets { get; private set; }
        /// <summary>
        /// Canvas location of this node
        /// </summary>
        [Browsable(false)]
        public Vec2 Location { get; set; }
        /// <summary>
        /// Optional name text for this node
        /// </summary>
        [Description("User defined name of state")]
        [Category("Appearance")]
        public string Text { get; set; }

        #endregion

        #region IUniqueID

        /// <summary>
        /// Owning state machine
        /// </summary>
        [Browsable(false)]
        public IGraph Owner { get; private set; }
        [ReadOnly(true)]
        [Category("Data")]
        public int ID { get; set; }

        #endregion

        #region ITagProvider

        [NoSerialize]
        [Browsable(false)]
        public object Tag { get; set; }

        #endregion

        #region IAnimStateNode

        [Description("Animation Resource")]
        [Category("Data")]
        [TypeConverter(typeof(AnimationGraphResourceTypeConverter))]
        public string Asset { get; set; }

        /// <summary>
        /// The getter looks the stored number up through the context's ActionValueProvider. The
        /// setter truncates the value to int, so 2.0 stores 2, and a null choice stores 0.
        /// </summary>
        [Description("Action value that corresponds to this state")]
        [Category("Data")]
        [DisplayName("Action")]
        public ActionValueProvider.ActionValue ActionValue { get { return Context.Get<ActionValueProvider>().FindAction(Action); } set { Action = (value != null) ? (int)value.Value : 0; } }

        /// <summary>
        /// ID of action this node corresponds to
        /// </summary>
        [Browsable(false)]
        [NoSerialize()]
        public int Action { get; set; }

        /// <summary>
        /// Creates an input socket type for this node
        /// </summary>
        public IGraphSocket CreateSocket()
        {
            // The socket is owned by this node but is not added to Sockets here.
            return new GrannyStateSocket(this);
        }

        #endregion

        #region IGraphDataProvider

        [Browsable(false)]
        public string GraphDataName
        {
            get
            {
                // Shows only the file name of the asset, so "anims/walk.gr2" becomes "walk.gr2";
                // an empty Asset gives an empty name.
                return Path.GetFileName(Asset);
            }
        }

        [Browsable(false)]
        public Image GraphDataImage
        {
            // An icon appears only once an asset is set.
            get { return (!String.IsNullOrEmpty(Asset)) ? Properties.Resources.graph_zoom2 : null; }
        }

        #endregion

        #region IGraphCaptionProvider

        [Browsable(false)]
        public string GraphCaption
        {
            get
            {
                var action = ActionValue;
                // Blank when no action is found or the action's value is 0; otherwise shows the
                // action's name.
                return (action == null || (action.Value == 0.0f)) ? "" : action.Name;
            }
        }

        #endregion
    }
}
