/*
 * Acts as the single entry point for Granny asset work in the editor. Animation graph and Granny
 * file calls are forwarded to two proxy objects created by reflection from an embedded proxy
 * module. State machines and trigger systems are read and written as XML directly in this class.
 * The constructor has a required order: the nub factory must be filled before state graphs can
 * load, and the proxies must exist before every .gsd file in the virtual space is loaded through
 * them. Empty assets are created by picking a handler by resource type; each handler saves a blank
 * graph or trigger system through the same save methods used for real data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

using Telterex.Framework.Graph;
using Telterex.Framework.Granny.Flow;
using Telterex.Framework.Granny.State;
using Telterex.Framework.Granny.State.Nubs;
using Telterex.Framework.Granny.Trigger;
using Telterex.Framework.Trigger;

namespace Telterex.Framework.Granny
{
	public class GrannyContext : IGrannyAnimGraphCreator, IGrannyLoader, IGrannyCallbackInfo, IGrannyFileLoader, IAssetResourceTypeCreator
	{
		/// <summary>
		/// Receives every animation graph create, load and save call; set once in the constructor
		/// from the proxy assembly.
		/// </summary>
		IGrannyAnimGraphCreator animGraphProxy;
		/// <summary>
		/// Receives string database and Granny file calls; it must be set before the constructor's
		/// .gsd loop runs.
		/// </summary>
		IGrannyFileLoader animationProxy;
		/// <summary>
		/// Maps each supported resource type to the method that writes an empty file of that kind;
		/// it is filled in CreateCreateAssetMap.
		/// </summary>
		Dictionary<AssetResourceType, CreateAssetHandler> createAssetMap;

		public GrannyContext()
		{
			NubFactory = new Factory<IGraphNub>();
			CreateNubs();
			CreateCreateAssetMap();

			// The proxy assembly is built from an embedded resource, and both proxy interfaces are
			// resolved from that one assembly.
			var proxyAssembly = ReflectionHelper.ProxyAssembly(Properties.Resources.ProxyModule);
			animGraphProxy = ReflectionHelper.TypeLoader<IGrannyAnimGraphCreator>(proxyAssembly);
			animationProxy = ReflectionHelper.TypeLoader<IGrannyFileLoader>(proxyAssembly);

			// Adds a sound event provider to the shared Context.
			Context.Add(new SoundEventProvider());

			var virtualSpace = Context.Get<IVirtualSpace>();
			// The extension test ignores case, so both "A.GSD" and "a.gsd" are selected; items
			// that are not IVirtualFile are filtered out before the cast.
			IEnumerable<IVirtualFile> gsdFiles = virtualSpace.Items.Where((kItem) =>
			{
				return (kItem is IVirtualFile) && string.Compare(Path.GetExtension(((IVirtualFile)kItem).Name), ".gsd", true) == 0;
			}).Select((kItem) =>
			{
				return kItem as IVirtualFile;
			});

			foreach (var kF in gsdFiles)
			{
				LoadStringDatabase(kF.FullPath);
			}
		}

		/// <summary>
		/// LoadStateGraph matches each saved condition "type" against these makers, and
		/// SaveStateGraph writes the nub's class name. A condition class missing from this list can
		/// still be saved, but loading it fails with "Invalid granny condition type".
		/// </summary>
		void CreateNubs()
		{
			NubFactory.Add(new Maker<Telterex.Framework.Granny.State.Nubs.FFSMConditionFalse>());
			NubFactory.Add(new Maker<Telterex.Framework.Granny.State.Nubs.FFSMConditionTrue>());
			NubFactory.Add(new Maker<Telterex.Framework.Granny.State.Nubs.FFSMConditionVariableEqual>());
			NubFactory.Add(new Maker<Telterex.Framework.Granny.State.Nubs.FFSMConditionVariableNotEqual>());
			NubFactory.Add(new Maker<Telterex.Framework.Granny.State.Nubs.FFSMConditionVariableLess>());
			NubFactory.Add(new Maker<Telterex.Framework.Granny.State.Nubs.FFSMConditionVariableGreater>());
			NubFactory.Add(new Maker<Telterex.Framework.Granny.State.Nubs.FFSMConditionVariableLessEqual>());
			NubFactory.Add(new Maker<Telterex.Framework.Granny.State.Nubs.FFSMConditionVariableGreaterEqual>());
			NubFactory.Add(new Maker<Telterex.Framework.Granny.State.Nubs.FFSMConditionEventSetVariable>());
			NubFactory.Add(new Maker<Telterex.Framework.Granny.State.Nubs.FFSMConditionCheckStateTime>());
			NubFactory.Add(new Maker<Telterex.Framework.Granny.State.Nubs.FFSMConditionCheckPathOption>());
			NubFactory.Add(new Maker<Telterex.Framework.Granny.State.Nubs.FFSMConditionEventSetPathOption>());
			NubFactory.Add(new Maker<Telterex.Framework.Granny.State.Nubs.FFSMConditionOrOperator>());
			NubFactory.Add(new Maker<Telterex.Framework.Granny.State.Nubs.FFSMConditionRandomRoll>());
			NubFactory.Add(new Maker<Telterex.Framework.Granny.State.Nubs.FFSMConditionEventRandomPathOption>());
			NubFactory.Add(new Maker<Telterex.Framework.Granny.State.Nubs.FFSMConditionECComplete>());
			NubFactory.Add(new Maker<Telterex.Framework.Granny.State.Nubs.FFSMConditionAnyComplete>());
		}

		bool Is64Bit
		{
			get { return (System.IntPtr.Size == 8); }
		}

		#region IGrannyAnimGraphCreator
		public bool LoadStringDatabase(string file)
		{
			return animationProxy.LoadStringDatabase(file);
		}

		public IGrannyAnimGraph LoadAnimGraph(string file)
		{
			return animGraphProxy.LoadAnimGraph(file);
		}

		public void SaveAnimGraph(IGrannyAnimGraph container, string file)
		{
			animGraphProxy.SaveAnimGraph(container, file);
		}
		#endregion

		#region IGrannyFileLoader
		public IGrannyFile LoadGrannyFile(string file)
		{
			return animationProxy.LoadGrannyFile(file);
		}

		public IGrannyFile CreateEmptyGrannyFile(string file)
		{
			return animationProxy.CreateEmptyGrannyFile(file);
		}
		#endregion

		public IGrannyAnimGraph CreateAnimGraph()
		{
			return animGraphProxy.CreateAnimGraph();
		}

		public Factory<IGraphNub> NubFactory { get; private set; }

		/// <summary>
		/// Copies the editor graph into a temporary proxy anim graph and saves that. The using
		/// block disposes the temporary graph even if saving throws.
		/// </summary>
		public void SaveAnimationGraph(IGraph graph, string file)
		{
			using (IGrannyAnimGraph animGraph = CreateAnimGraph())
			{
				animGraph.StoreGraph(graph);
				SaveAnimGraph(animGraph, file);
			}
		}

		/// <summary>
		/// The service provider is assigned before PopulateGraph runs. Errors from the proxy are
		/// not caught here and reach the caller.
		/// </summary>
		public IGraph LoadAnimationGraph(string file, IServiceProvider provider)
		{
			IGraph graph = null;
			using (IGrannyAnimGraph kAnimGraph = LoadAnimGraph(file))
			{
				graph = new GrannyFlowGraph();
				((IServiceProviderProvider)graph).ServiceProvider = provider;
				kAnimGraph.PopulateGraph(graph);
			}
			return graph;
		}

		/// <summary>
		/// Writes states and sockets as two flat lists, with sockets pointing to states by ID, so
		/// the loader can build every node before it connects any socket. default_state is written
		/// as 0 when no default is set. Every node must be a GrannyStateNode and every socket a
		/// GrannyStateSocket, or the casts throw.
		/// </summary>
		public void SaveStateGraph(IGraph graph, string file)
		{
			IStateGraph stategraph = (IStateGraph)graph;
			XmlDoc doc = new XmlDoc();
			XmlNode smNode = doc.AddRoot("statemachine");
			doc.SetAttrib(smNode, "fsm", "FGrannyStateMachine");
			doc.SetAttrib(smNode, "default_state", stategraph.DefaultState != null ? stategraph.DefaultState.ID : 0);

			XmlNode stateNodes = doc.AddNode(smNode, "states");
			XmlNode socketNodes = doc.AddNode(smNode, "sockets");

			foreach (var kNode in graph.Nodes)
			{
				var node = (GrannyStateNode)kNode;
				XmlNode kStateNode = doc.AddNode(stateNodes, "state");
				doc.SetAttrib(kStateNode, "id", kNode.ID);
				doc.SetAttrib(kStateNode, "type", "FGrannyState");
				doc.SetAttrib(kStateNode, "x", kNode.Location.X);
				doc.SetAttrib(kStateNode, "y", kNode.Location.Y);
				doc.SetAttrib(kStateNode, "name", kNode.Text);
				doc.SetAttrib(kStateNode, "asset", node.Asset);
				doc.SetAttrib(kStateNode, "action", node.Action);
				doc.SetAttrib(kStateNode, "sockets", kNode.Sockets.Count);

				// Sorts the live socket list in place by Order, so the graph itself is reordered
				// as a side effect of saving. With orders 3 and 1, Sign(3-1)=1 places the socket
				// with order 1 first.
				kNode.Sockets.Sort(delegate(IGraphSocket a, IGraphSocket b) {
					return Math.Sign(((GrannyStateSocket)a).Order - ((GrannyStateSocket)b).Order);
				});

				foreach (var kiSocket in kNode.Sockets)
				{
					var kSocket = (GrannyStateSocket)kiSocket;
					XmlNode kSocketNode = doc.AddNode(socketNodes, "socket");
					doc.SetAttrib(kSocketNode, "from", kNode.ID);
					// An unconnected socket is written with a target ID of 0.
					doc.SetAttrib(kSocketNode, "too", kSocket.Node != null ? kSocket.Node.ID : 0);
					doc.SetAttrib(kSocketNode, "bidirectional", 0);
					doc.SetAttrib(kSocketNode, "order", kSocket.Order);
					doc.SetAttrib(kSocketNode, "conditions", kiSocket.Nubs.Count);

					// The conditions element is only written when the socket has nubs; the
					// "conditions" count attribute is written either way.
					if (kiSocket.Nubs.Count > 0)
					{
						kiSocket.Nubs.Sort(delegate(IGraphNub a, IGraphNub b) {
							return Math.Sign(a.Order - b.Order);
						});

						XmlNode kConditionsNode = doc.AddNode(kSocketNode, "conditions");
						foreach (var kiNub in kiSocket.Nubs)
						{
							XmlNode kConditionNode = doc.AddNode(kConditionsNode, "condition");
							// The class name is used as the type key; LoadStateGraph matches it
							// against the nub factory.
							doc.SetAttrib(kConditionNode, "type", kiNub.GetType().Name);

							if (kiNub is ISerializableXml)
							{
								((ISerializableXml)kiNub).Save(doc, kConditionNode);
							}
						}
					}
				}
			}

			doc.Save(file);
		}

		/// <summary>
		/// Reads the state machine in two passes: it creates all states first and then the sockets,
		/// because each socket finds its source and target by ID. Any exception, whether a bad
		/// root, a wrong fsm type, an unknown condition or a missing source node, is reported
		/// through ErrorHandling.Error and the method returns null.
		/// </summary>
		public IGraph LoadStateGraph(string file, IServiceProvider provider)
		{
			try
			{
				XmlDoc doc = XmlDoc.LoadFromVirtualSpace(file);
				XmlNode smNode;
				if ((smNode = doc.Find("statemachine")) == null)
				{
					throw (new IOException("Invalid state file"));
				}

				string sFSMType = doc.GetAttrib(smNode, "fsm");
				if (sFSMType.CompareTo("FGrannyStateMachine") != 0)
				{
					throw (new IOException("Invalid granny state file"));
				}

				int nDefaultState = doc.GetAttrib<int>(smNode, "default_state");

				var stateGraph = new GrannyStateGraph();
				stateGraph.ServiceProvider = provider;

				XmlNode kStatesNode = doc.Child(smNode, "states");
				kStatesNode = doc.Child(kStatesNode, "state");

				while (kStatesNode != null)
				{
					var kNode = (GrannyStateNode)stateGraph.CreateNode();
					kNode.ID = doc.GetAttrib<int>(kStatesNode, "id");
					kNode.Text = doc.GetAttrib(kStatesNode, "name");
					kNode.Asset = doc.GetAttrib(kStatesNode, "asset");
					kNode.Action = doc.GetAttrib<int>(kStatesNode, "action");
					kNode.Location = new Vec2(doc.GetAttrib<float>(kStatesNode, "x"), doc.GetAttrib<float>(kStatesNode, "y"));

					stateGraph.Nodes.Add(kNode);
					kStatesNode = doc.Sibling(kStatesNode, "state");
				}

				// The default state is set only after all states have been added, so it can be
				// found by ID.
				stateGraph.DefaultState = stateGraph.Nodes.Find(nDefaultState);

				kStatesNode = doc.Child(smNode, "sockets");
				kStatesNode = doc.Child(kStatesNode, "socket");

				while (kStatesNode != null)
				{
					// If no state has the "from" ID, the cast yields null and CreateSocket throws,
					// which ends the load through the catch below.
					var startNode = (GrannyStateNode)stateGraph.Nodes.Find(doc.GetAttrib<int>(kStatesNode, "from"));
					var kSocket = (GrannyStateSocket)startNode.CreateSocket();
					kSocket.Bidirectional = doc.GetAttrib<int>(kStatesNode, "bidirectional") != 0;
					kSocket.Order = doc.GetAttrib<int>(kStatesNode, "order");
					kSocket.Connect(stateGraph.Nodes.Find(doc.GetAttrib<int>(kStatesNode, "too")));
					startNode.Sockets.Add(kSocket);

					XmlNode kNubNode = doc.Child(kStatesNode, "conditions");
					kNubNode = doc.Child(kNubNode, "condition");

					while (kNubNode != null)
					{
						var sType = doc.GetAttrib(kNubNode, "type");
						// The lookup compares the maker's Name with the saved type string.
						var kImaker = NubFactory.Find((a) =>
						{
							return a.Name == sType;
						});
						if (kImaker == null)
						{
							throw (new IOException("Invalid granny condition type: " + sType));
						}

						// The nub is made with its owning socket as the argument and then reads
						// its own settings, if it supports XML.
						var nub = (IGraphNub)kImaker.Make(kSocket);
						if (nub is ISerializableXml)
						{
							((ISerializableXml)nub).Load(doc, kNubNode);
						}
						kSocket.Nubs.Add(nub);
						kNubNode = doc.Sibling(kNubNode, "condition");
					}

					kStatesNode = doc.Sibling(kStatesNode, "socket");
				}

				return stateGraph;
			}
			catch (Exception e)
			{
				ErrorHandling.Error(e, string.Format("Failed to load graph: {0}", Path.GetFileName(file)));
			}

			return null;
		}

		/// <summary>
		/// Returns a display label for a callback parameter, or null when the index is out of range
		/// or the function has no labels. For example, Add with index 2 gives "Addend 2", Add with
		/// index 4 gives null, and Sine with index 1 gives "Frequency".
		/// </summary>
		public string GetParameterName(GrannyCallbackFunction func, int index)
		{
			switch (func)
			{
				case GrannyCallbackFunction.Negate:
				{
					if (index == 0)
					{
						return "Input";
					}
					break;
				}
				case GrannyCallbackFunction.Add:
				{
					if ((index >= 0) && (index < 4))
					{
						return string.Format("Addend {0}", index);
					}
					break;
				}
				case GrannyCallbackFunction.Multiply:
				{
					if ((index >= 0) && (index < 4))
					{
						return string.Format("Multiplicand {0}", index);
					}
					break;
				}
				case GrannyCallbackFunction.Sine:
				{
					switch (index)
					{
						case 0:
						{
							return "Phase";
						}
						case 1:
						{
							return "Frequency";
						}
					}
					break;
				}
			}

			return null;
		}

		/// <summary>
		/// Reports the maximum parameter count from the function's stride, obtained through
		/// ReflectionHelper.
		/// </summary>
		public int GetMaxParameters(GrannyCallbackFunction func)
		{
			return ReflectionHelper.GetStride(func);
		}

		/// <summary>
		/// A parameter is required when its index is below the function's MinValue attribute. With
		/// a minimum of 2, indices 0 and 1 are required and index 2 is not. A function without the
		/// attribute has no required parameters.
		/// </summary>
		public bool IsParameterRequired(GrannyCallbackFunction func, int index)
		{
			var minValue = ReflectionHelper.GetAttribute<MinValueAttribute>(func);
			if (minValue == null)
			{
				return false;
			}
			return index < minValue.Value;
		}

		/// <summary>
		/// Writes the track layout, then, when an asset provider is given, fills in transfer
		/// tangents, and finally writes each trigger. The tangents must be set before the trigger
		/// loop, because each trigger saves its own fields there.
		/// </summary>
		public void SaveTriggerSystem(ITriggerSystem trigsys, string file, IAssetProvider AssetProvider)
		{
			XmlDoc doc = new XmlDoc();
			XmlNode rootNode = doc.AddRoot("trigger_system");
			doc.SetAttrib(rootNode, "type", "FGrannyTimedTriggerSystem");
			XmlNode trackNodes = doc.AddNode(rootNode, "event_tracks");
			XmlNode kTrackNode;
			XmlNode kSubTrackNode;
			foreach (var kTrack in trigsys.Tracks)
			{
				kTrackNode = doc.AddNode(trackNodes, "event_track");
				doc.SetAttrib(kTrackNode, "ec", kTrack.ID);

				foreach (var kSubTrack in kTrack.SubTracks)
				{
					kSubTrackNode = doc.AddNode(kTrackNode, "track");
					doc.SetAttrib(kSubTrackNode, "id", kSubTrack.ID);
					doc.SetAttrib(kSubTrackNode, "name", kSubTrack.Name);
				}
			}

			// Set the AttachTangent for TriggerTransfers here so don't have to read in the .gr2 file while editing
			// then can store the data in the .tsd file for faster loading
			if (AssetProvider != null)
			{
				// The asset contents must implement IGrannyFileProvider, or this cast throws.
				var kFile = (IGrannyFileProvider)AssetProvider.AssetContents;
				foreach (var kTrig in trigsys.Triggers)
				{
					if (kTrig is GrannyTriggerTransfer)
					{
						var kTT = (kTrig as GrannyTriggerTransfer);
						// Collects the triggers whose ID equals the transfer's RefID, ordered by
						// time. The "as" cast turns any trigger that is not a GrannyTriggerEffect
						// into null.
						var kAttachEffects = trigsys.Triggers.Where((kT) => { return kT.ID == kTT.RefID; }).OrderBy((kT) => { return kT.Time; }).Select((kT) => { return (kT as GrannyTriggerEffect); });
						string szBoneName = null;
						switch (kAttachEffects.Count())
						{
							case 1:
								szBoneName = kAttachEffects.ElementAt(0).Bone;
								break;
							case 0:
								szBoneName = null;
								break;
							default:
								int i = 0;
								// Advances to the first effect whose time is not earlier than the
								// transfer's time, and stops at the last effect. With effects at
								// 0.2, 0.5 and 0.9: a transfer at 0.6 picks 0.9, one at 1.0 picks
								// 0.9 because the loop is bounded, and one at 0.1 picks 0.2.
								for (; i < kAttachEffects.Count() - 1 && kAttachEffects.ElementAt(i).Time < kTT.Time; ++i) { }
								var kAttachEffect = kAttachEffects.ElementAt(i);
								// Guards against an entry that was not an effect and so became
								// null.
								if (null != kAttachEffect)
								{
									szBoneName = kAttachEffect.Bone;
								}
								break;
						}
						if (szBoneName != null)
						{
							int iEventCode = kTT.TrackID;
							// Picks the first animation whose event code list contains the
							// transfer's track ID.
							var kAnim = kFile.Animations.Find(delegate (IGrannyAnimation a)
							{
								return (a.EventCodes.Find((b) => { return b == iEventCode; }) == iEventCode);
							});
							// Picks the first model whose skeleton has a bone with the chosen
							// name.
							var kModel = kFile.Models.Find((m) =>
							{
								return m.Skeleton.Bones.Find(b => { return b.Name == szBoneName; }) != null;
							});

							if (kAnim != null && kModel != null)
							{
								// Samples the bone 0.03 before the trigger time and at the trigger
								// time. The tangent is the difference of elements 12, 13 and 14
								// between those two samples.
								var fStart = kAnim.SampleBone(kModel, szBoneName, kTrig.Time - 0.03f);
								var fStop = kAnim.SampleBone(kModel, szBoneName, kTrig.Time);
								kTT.Tangent = new GrannyTriggerTransfer.AttachTangent(fStop[12] - fStart[12], fStop[13] - fStart[13], fStop[14] - fStart[14]);
							}
						}
					}
				}
			}

			trackNodes = doc.AddNode(rootNode, "triggers");
			foreach (var kTrigger in trigsys.Triggers)
			{
				XmlNode triggerNode = doc.AddNode(trackNodes, "trigger");
				// The DataName attribute supplies the type key, which LoadTriggerSystem passes to
				// TriggerFactory.Make.
				doc.SetAttrib(triggerNode, "type", ReflectionHelper.GetAttribute<DataNameAttribute>(kTrigger).Name);
				var kSerialize = kTrigger as ISerializableXml;
				if (kSerialize != null)
				{
					kSerialize.Save(doc, triggerNode);
				}
			}

			doc.Save(file);
		}

		public ITriggerSystem CreateTriggerSystem(IServiceProvider provider)
		{
			var kNewTriggerSystem = new Telterex.Framework.Granny.Trigger.GrannyTriggerSystem();
			kNewTriggerSystem.ServiceProvider = provider;
			return kNewTriggerSystem;
		}

		/// <summary>
		/// Checks both the root element and its type. It rebuilds the tracks and sub-tracks first,
		/// then creates each trigger through the factory by its saved type. Any failure is reported
		/// and null is returned.
		/// </summary>
		public ITriggerSystem LoadTriggerSystem(string file, IServiceProvider provider)
		{
			try
			{
				XmlDoc doc = XmlDoc.LoadFromVirtualSpace(file);
				XmlNode rootNode;
				if (((rootNode = doc.Find("trigger_system")) == null) || string.Compare(doc.GetAttrib(rootNode, "type"), "FGrannyTimedTriggerSystem") != 0)
				{
					throw (new IOException("Invalid trigger file"));
				}

				var kNewTriggerSystem = new Telterex.Framework.Granny.Trigger.GrannyTriggerSystem();
				kNewTriggerSystem.ServiceProvider = provider;

				XmlNode kTrackNode = doc.Find("event_tracks");
				kTrackNode = doc.Child(kTrackNode, "event_track");
				while (kTrackNode != null)
				{
					var kTrack = new TriggerTrack();
					kTrack.ID = doc.GetAttrib<int>(kTrackNode, "ec");
					kNewTriggerSystem.Tracks.Add(kTrack);

					XmlNode kSubTrackNode = doc.Child(kTrackNode, "track");
					while (kSubTrackNode != null)
					{
						TriggerTrack.SubTrack kSubTrack = new TriggerTrack.SubTrack();
						kSubTrack.ID = doc.GetAttrib<int>(kSubTrackNode, "id");
						kSubTrack.Name = doc.GetAttrib(kSubTrackNode, "name");
						kTrack.SubTracks.Add(kSubTrack);
						kSubTrackNode = doc.Sibling(kSubTrackNode, "track");
					}

					kTrackNode = doc.Sibling(kTrackNode, "event_track");
				}

				kTrackNode = doc.Find("triggers");
				kTrackNode = doc.Child(kTrackNode, "trigger");
				while (kTrackNode != null)
				{
					string type = doc.GetAttrib(kTrackNode, "type");
					// The factory returns null for an unknown type name; the exception thrown in
					// that case is caught below like any other load error.
					var kNewTimedTrigger = kNewTriggerSystem.TriggerFactory.Make(type, kNewTriggerSystem);

					if (kNewTimedTrigger == null)
					{
						throw (new System.Exception("Invalid trigger type: " + type));
					}

					var kSerialize = kNewTimedTrigger as ISerializableXml;
					if (kSerialize != null)
					{
						kSerialize.Load(doc, kTrackNode);
					}
					kNewTriggerSystem.Triggers.Add(kNewTimedTrigger);

					kTrackNode = doc.Sibling(kTrackNode, "trigger");
				}

				return kNewTriggerSystem;
			}
			catch (Exception e)
			{
				ErrorHandling.Error(e, string.Format("Failed to load trigger file: {0}", Path.GetFileName(file)));
			}

			return null;
		}


		/// <summary>
		/// Only these three resource types can be created empty; any other type makes
		/// CreateEmptyAsset throw.
		/// </summary>
		void CreateCreateAssetMap()
		{
			createAssetMap = new Dictionary<AssetResourceType, CreateAssetHandler>();
			createAssetMap.Add(AssetResourceType.StateMachine, CreateEmptyFSM);
			createAssetMap.Add(AssetResourceType.AnimationTrigger, CreateEmptyTrigger);
			createAssetMap.Add(AssetResourceType.AnimationGraph, CreateEmptyDGE);
		}

		/// <summary>
		/// Saving a new, empty graph writes default_state 0 and empty states and sockets lists.
		/// </summary>
		private void CreateEmptyFSM(string file)
		{
			IGraph kFSM = new GrannyStateGraph();
			SaveStateGraph(kFSM, file);
		}

		private void CreateEmptyTrigger(string file)
		{
			ITriggerSystem kTrigSys = new GrannyTriggerSystem();
			// A null asset provider skips the tangent pass, so only the track and trigger sections
			// are written, both empty.
			SaveTriggerSystem(kTrigSys, file, null);
		}

		/// <summary>
		/// An empty animation graph holds one subgraph marker node at (200, 0), saved through the
		/// proxy.
		/// </summary>
		public void CreateEmptyDGE(string file)
		{
			IGraph kContainer = new GrannyFlowGraph();
			IGraphNode kNode = ((IFlowGraph)kContainer).CreateNode("TypeMarker_NodeDataSubgraph");
			kNode.Location = new Vec2(200, 0);
			kContainer.Nodes.Add(kNode);
			SaveAnimationGraph(kContainer, file);
		}

		#region IAssetResourceTypeCreator
		/// <summary>
		/// Runs the handler registered for the type. An unmapped type throws instead of writing a
		/// file.
		/// </summary>
		public void CreateEmptyAsset(string file, AssetResourceType type)
		{
			CreateAssetHandler kHandler;
			if (createAssetMap.TryGetValue(type, out kHandler))
			{
				kHandler(file);
				return;
			}

			throw (new Exception("No handler exists to create empty asset"));
		}
		#endregion
	}

	/// <summary>
	/// The attribute gives this socket type its RGB display color; the Pose and TrackMask types
	/// below follow the same pattern.
	/// </summary>
	[ColorProviderAttribute(170, 214, 119)]
	public class GrannySocketTypeScalar : GrannySocketType
	{

	}

	[ColorProviderAttribute(131, 170, 233)]
	public class GrannySocketTypePose : GrannySocketType
	{

	}

	[ColorProviderAttribute(226, 127, 192)]
	public class GrannySocketTypeTrackMask : GrannySocketType
	{

	}

	/// <summary>
	/// Supplies one shared name provider that knows no names, so every caller gets the same empty
	/// lists.
	/// </summary>
	public static class EmptyGrannyNameProvider
	{
		static GrannyNameProvider gnp = new GrannyNameProvider();

		public static IGrannyNameProvider Empty
		{
			get { return gnp; }
		}

		private class GrannyNameProvider : IGrannyNameProvider
		{
			public GrannyNameProvider()
			{
				EventCodes = new System.Collections.Generic.List<EventCodeType>();
				BoneNames = new System.Collections.Generic.List<string>();
				TrackNames = new System.Collections.Generic.List<string>();
			}

			/// <summary>
			/// Without name data, an event code's name is its number as text, so 42 gives "42".
			/// </summary>
			public string GetEventCodeName(int eventCode)
			{
				return eventCode.ToString();
			}

			public EventCodeType FindEventCodeType(int eventCode)
			{
				// Returns a new entry with an empty name for any code.
				return new EventCodeType("", eventCode);
			}

			public System.Collections.Generic.List<EventCodeType> EventCodes { get; private set; }

			public System.Collections.Generic.List<string> BoneNames { get; private set; }

			public System.Collections.Generic.List<string> TrackNames { get; private set; }

			/// <summary>
			/// Every resource type gets the same shared, empty BoneNames list instance.
			/// </summary>
			public System.Collections.Generic.List<string> GetAssets(AssetResourceType type)
			{
				return BoneNames;
			}
		}
	}
}
