/*
 * Exposes a Granny Dag2 node's named parameters and slots to the graph editor: GetValue and
 * SetValue read and write parameters by name through the native handle gnode, and TrackMaskName is
 * one such parameter. SyncInputs and SyncOutputs copy an editor node's sockets into the native
 * slots by index. ApplySelection and ApplyScalarSwitch both only resynchronize the inputs. With a
 * null gnode the value accessors do nothing or return default.
 */
using System;
using System.Globalization;
using Telterex.Framework.Graph;

namespace Telterex.Framework.Granny
{
    partial class GrannyContainerNode
    {
        /// <summary>A named parameter of the node; default(T) when the node has none by that name.</summary>
        public virtual unsafe T GetValue<T>(string paramName)
        {
            // With no native node the lookup is skipped and value stays null, so the result falls
            // through to default(T).
            object value = (gnode != null) ? GrannyGetDag2NodeValue(gnode, paramName) : null;
            // A found value is converted with the invariant culture, so a stored string "1.5" read
            // as double gives 1.5 whatever the thread's locale; a value that cannot become T makes
            // Convert.ChangeType throw.
            return (value == null) ? default(T) : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        public virtual unsafe void SetValue<T>(string paramName, T value)
        {
            // Without a native node the write is dropped silently.
            if (gnode != null)
                GrannySetDag2NodeValue(gnode, paramName, value);
        }

        public virtual string TrackMaskName
        {
            // Reads null when there is no node or no such parameter, since default(string) is
            // null.
            get { return this.GetValue<string>("TrackMaskName"); }
            set { this.SetValue<string>("TrackMaskName", value); }
        }

        public virtual void ApplySelection(IGraphNode node)
        {
            SyncInputs(node);
        }

        public virtual void ApplyScalarSwitch(IGraphNode node)
        {
            SyncInputs(node);
        }

        /// <summary>Makes the native input slots match the editor node's input sockets (count, names, types).</summary>
        internal unsafe void SyncInputs(IGraphNode node)
        {
            GraphSocketCollection inputs = ((IFlowGraphNode)node).InputSockets;
            // The slot count is set before the loop, so the native node ends with inputs.Count
            // slots and socket i fills slot i; the cast above throws InvalidCastException when
            // node is not an IFlowGraphNode.
            GrannySetDag2NodeInputCount(gnode, inputs.Count);
            for (int i = 0; i < inputs.Count; i++)
            {
                IFlowGraphSocket socket = (IFlowGraphSocket)inputs[i];
                GrannySetDag2NodeInput(gnode, i, socket.Name, SocketTypeCode(socket.SocketType));
            }
        }

        internal unsafe void SyncOutputs(IGraphNode node)
        {
            GraphSocketCollection outputs = ((IFlowGraphNode)node).OutputSockets;
            // Outputs are written by index like inputs, but no output count is set here.
            for (int i = 0; i < outputs.Count; i++)
            {
                IFlowGraphSocket socket = (IFlowGraphSocket)outputs[i];
                GrannySetDag2NodeOutput(gnode, i, socket.Name, SocketTypeCode(socket.SocketType));
            }
        }

        /// <summary>The native slot type of a socket type: 0 scalar, 1 pose, 2 track mask.</summary>
        static int SocketTypeCode(Type type)
        {
            // Any other type, including null, falls to 0.
            return (type == typeof(GrannySocketTypePose)) ? 1 : (type == typeof(GrannySocketTypeTrackMask)) ? 2 : 0;
        }
    }
}
