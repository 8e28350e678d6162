/*
 * Represents one mode instance hosted by the server and carries its traffic over the framework
 * connection. Startup announces the client and marks it valid. The first reply is read as the
 * mode-creation result: it fills the table of sendable messages, then creates and initialises the
 * mode and registers its handlers by reflection. Later incoming messages go by name to handlers on
 * the mode or an added utility. SendMessage writes the client ID and then the descriptor's data.
 * Shutdown undoes all of this and sends DestroyClient.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Telterex.Framework;

namespace Telterex.Nexus
{
    class Client : INexusClient
    {
        public Type ModeType { get; private set; }
        public INexusMode Mode { get; private set; }
        public NexusFramework Framework { get; private set; }
        public ushort ID { get; private set; }
        public bool Valid { get; private set; }

        /// <summary>
        /// Utility names and top-level message names share this one set, so a mode message can
        /// never take a utility's name; HandleMessage looks a first string up in both tables, and
        /// this keeps that lookup unambiguous.
        /// </summary>
        private HashSet<string> m_NameCollisionMap = new HashSet<string>();

        private List<INexusUtility> m_Utitilities = new List<INexusUtility>();
        /// <summary>
        /// Filled from the mode-creation reply; names it did not list cannot be sent.
        /// </summary>
        private Dictionary<string, OutgoingMessageDescriptor> m_OutgoingMessageMap = new Dictionary<string, OutgoingMessageDescriptor>();
        private Dictionary<string, IncomingMessageDescriptor> m_IncomingMessageMap = new Dictionary<string, IncomingMessageDescriptor>();
        /// <summary>
        /// Keyed by utility type name, then by message name inside that utility, so two utilities
        /// may each handle a message of the same name.
        /// </summary>
        private Dictionary<string, Dictionary<string, IncomingMessageDescriptor>> m_UtilitiyMessageMap = new Dictionary<string, Dictionary<string, IncomingMessageDescriptor>>();

        public event NexusFramework.ModeCreatedHandler ModeCreated;

        /// <summary>
        /// When true, unknown incoming messages throw and receive failures are logged as errors;
        /// when false, unknown messages are dropped and failures are logged as warnings.
        /// </summary>
        public bool WarnUnhandled { get; set; }

        /// <summary>
        /// Keeps the given instance, so mode creation calls Init on it instead of creating one from
        /// its type.
        /// </summary>
        public Client(ushort uiID, INexusMode mode, NexusFramework framework)
            : this(uiID, mode.GetType(), framework)
        {
            this.Mode = mode;
        }

        public Client(ushort uiID, Type modeType, NexusFramework framework)
        {
            ID = uiID;
            ModeType = modeType;
            Framework = framework;

            WarnUnhandled = false;
        }

        /// <summary>
        /// Must run before any traffic: the server answers CreateClient with the mode-creation
        /// reply, and Valid gates HasMessage and SendMessage.
        /// </summary>
        public void Startup()
        {
            MemoryStream messageBuffer = new MemoryStream();
            MessageWriter message = new MessageWriter(messageBuffer);

            // Client creation message
            message.Write((ushort)NexusFramework.EBuiltInMessageType.CreateClient);
            message.Write(ID);
            message.Write(ModeType.Name);

            // ToArray copies only the bytes written; the stream's internal array can be longer.
            Framework.Connection.SendMessage(messageBuffer.ToArray());

            Valid = true;
        }

        /// <summary>
        /// The mode and utilities are shut down before the tables are cleared, so a later
        /// AddUtility starts from empty; Valid goes false last, which makes later SendMessage calls
        /// return without sending.
        /// </summary>
        public void Shutdown()
        {
            if (Mode != null)
            {
                Mode.Shutdown();
            }
            Mode = null;

            foreach (INexusUtility utility in m_Utitilities)
            {
                utility.Shutdown();
            }
            m_Utitilities.Clear();

            // Clear existing message data
            m_NameCollisionMap.Clear();

            m_OutgoingMessageMap.Clear();
            m_IncomingMessageMap.Clear();
            m_UtilitiyMessageMap.Clear();


            MemoryStream messageBuffer = new MemoryStream();
            MessageWriter message = new MessageWriter(messageBuffer);

            // Client destruction message
            message.Write((ushort)NexusFramework.EBuiltInMessageType.DestroyClient);
            message.Write(ID);

            Framework.Connection.SendMessage(messageBuffer.ToArray());

            Valid = false;
        }

        /// <summary>
        /// Files one handler under the utility being initialised or in the top-level map; the same
        /// string is both the dispatch key and the method name the descriptor looks up. A duplicate
        /// or unresolvable name is reported, and only that message is skipped.
        /// </summary>
        private void RegisterMessage(object o, string sMethod)
        {
            try
            {
                IncomingMessageDescriptor descriptor = new IncomingMessageDescriptor();
                descriptor.Init(o, sMethod);

                // Update the name collision map
                Type type = o.GetType();

                if (m_sUtilityBeingInited != null)
                {
                    Dictionary<string, IncomingMessageDescriptor> utilityMap = m_UtilitiyMessageMap[m_sUtilityBeingInited];
                    if (utilityMap.ContainsKey(sMethod))
                    {
                        throw new Exception("Collision with existing name: " + sMethod);
                    }
                    utilityMap[sMethod] = descriptor;
                }
                else
                {
                    if (m_NameCollisionMap.Contains(sMethod))
                    {
                        throw new Exception("Collision with existing name: " + sMethod);
                    }
                    m_NameCollisionMap.Add(sMethod);
                    m_IncomingMessageMap[sMethod] = descriptor;
                }
            }
            catch (Exception ex)
            {
                Telterex.Framework.ErrorHandling.Error(ex, "Failed to register message: " + ex.Message, ErrorLevel.Error);
            }
        }

        /// <summary>
        /// Non-null only while AddUtility registers and initialises a utility; this is how
        /// RegisterMessage knows which map to use.
        /// </summary>
        private string m_sUtilityBeingInited = null;
        public void AddUtility(Type utilityType)
        {
            if (!ReflectionHelper.IsType<INexusUtility>(utilityType))
            {
                MessageBox.Show("The type " + utilityType.Name + " is not a Nexus utility.");
                return;
            }

            string sUtilityName = utilityType.Name;
            // For example, a utility type named Chat is refused if a top-level message Chat is
            // already registered.
            if (m_NameCollisionMap.Contains(sUtilityName))
            {
                MessageBox.Show("The utility " + sUtilityName + " could not be added due to a name collision with another utility or message");
                return;
            }
            m_NameCollisionMap.Add(sUtilityName);

            INexusUtility utility = (INexusUtility)(Activator.CreateInstance(utilityType));
            m_Utitilities.Add(utility);

            // Created before registration because RegisterMessage indexes this entry directly and
            // would throw on a missing key.
            m_UtilitiyMessageMap[sUtilityName] = new Dictionary<string,IncomingMessageDescriptor>();

            // Init runs while the name is still set, so RegisterMessages calls the utility makes
            // from Init also land in its own map.
            m_sUtilityBeingInited = sUtilityName;      
            RegisterMessages(utility);
            utility.Init(this);
            m_sUtilityBeingInited = null;
        }

        /// <summary>
        /// Scans public and non-public instance methods; the first NexusMessageAttribute found,
        /// inherited ones included, names the message, and a blank MessageName falls back to the
        /// method name.
        /// </summary>
        public void RegisterMessages(object o)
        {
            Type modeType = o.GetType();
            MethodInfo[] methods = modeType.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            foreach (MethodInfo method in methods)
            {
                object[] customAtts = method.GetCustomAttributes(typeof(NexusMessageAttribute), true);
                if (customAtts != null && customAtts.Length > 0)
                {
                    NexusMessageAttribute att = (NexusMessageAttribute)customAtts[0];

                    RegisterMessage(o, string.IsNullOrEmpty(att.MessageName) ? method.Name : att.MessageName);
                }
            }
        }

        /// <summary>
        /// Until mode creation succeeds, every message is read as a creation reply. After that,
        /// messages go to handler dispatch. Exceptions from either path are logged here and never
        /// reach the caller.
        /// </summary>
        public void RecieveMessage(MessageReader message)
        {
            try
            {
                if (Mode == null || !m_bHasInited)
                {
                    HandleModeCreateMessage(message);
                    
                }
                else
                {
                    HandleMessage(message);
                }
            }
            catch (System.Exception ex)
            {
                Telterex.Framework.ErrorHandling.Error(ex, "Failed to interpret received message:\n" + ex.Message, WarnUnhandled ? ErrorLevel.Error : ErrorLevel.Warning);
            }
        }
        
        private bool m_bHasInited = false;
        /// <summary>
        /// On failure the client removes itself from the framework. On success the init flag
        /// switches later messages to HandleMessage.
        /// </summary>
        private void HandleModeCreateMessage(MessageReader message)
        {
            bool success;
            try
            {
                // Either the CreateModeFailed marker followed by an error string, or the count of
                // outgoing entries that follow.
                ushort siOutputTypes = message.ReadUInt16();
                if (siOutputTypes != (ushort)NexusFramework.EBuiltInMessageType.CreateModeFailed)
                {
                    for (ushort i = 0; i < siOutputTypes; i++)
                    {
                        string messageName = message.ReadString();
                        OutgoingMessageDescriptor descriptor = new OutgoingMessageDescriptor();
                        // Each entry is a name plus data the descriptor reads itself, and its
                        // position i becomes its index. An entry that fails is left out, so
                        // sending it later is reported as not found.
                        if (descriptor.Init(i, messageName, message))
                        {
                            m_OutgoingMessageMap[messageName] = descriptor;
                        }
                        else
                        {
                            MessageBox.Show("The message " + messageName + " can not be used unit the errors are resolved");
                        }
                    }

                    try
                    {
                        if (Mode == null)
                        {
                            Mode = (INexusMode)Activator.CreateInstance(ModeType);
                        }

                        // The outgoing table is already filled and Valid is set, so the mode can
                        // send from Init before its own handlers are registered.
                        Mode.Init(this);
                        RegisterMessages(Mode);

                        success = true;
                    }
                    catch (Exception ex)
                    {
                        ErrorHandling.Error(ex, "Exception thrown during mode initialization:\n" + ex.Message, ErrorLevel.Error);
                        success = false;
                    }
                }
                else
                {
                    string error = message.ReadString();

                    MessageBox.Show("Mode failed to create:\n" + error);

                    success = false;
                }

                // Raised for both outcomes, before RemoveClient runs. An exception thrown by a
                // listener is caught below and counts as failure.
                if(ModeCreated != null)
                {
                    ModeCreated(this, new NexusFrameworkEventArgs(success, this));
                }
            }
            catch(Exception ex)
            {
                ErrorHandling.Error(ex);
                success = false;
            }

            if (!success)
            {
                Framework.RemoveClient(this);
                return;
            }
            else
            {
                m_bHasInited = true;
            }
        }

        /// <summary>
        /// The first string names a top-level message or a utility. For a utility, a second string
        /// names the message inside it. The remaining bytes are the handler's arguments.
        /// </summary>
        private void HandleMessage(MessageReader message)
        {
            string sInputType = message.ReadString();
            IncomingMessageDescriptor descriptor;
            if (m_IncomingMessageMap.TryGetValue(sInputType, out descriptor))
            {
                try
                {
                    descriptor.Invoke(message);
                }
                catch (Exception ex)
                {
                    Telterex.Framework.ErrorHandling.Error(ex, "Failed to invoke received \"" + sInputType + "\":\n" + ex.Message, ErrorLevel.Error);
                    return;
                }
            }
            else
            {
                Dictionary<string, IncomingMessageDescriptor> localMap;
                if(m_UtilitiyMessageMap.TryGetValue(sInputType, out localMap))
                {
                    string sMessageName = message.ReadString();
                    if (localMap.TryGetValue(sMessageName, out descriptor))
                    {
                        descriptor.Invoke(message);
                        return;
                    }

                    // Without WarnUnhandled, an unknown name is dropped without reading its
                    // arguments.
                    if (WarnUnhandled)
                    {
                        throw new Exception("Message " + sMessageName + " not found for Nexus utility " + sInputType);
                    }
                }
                else if (WarnUnhandled)
                {
                    throw new Exception("Message type \"" + sInputType + "\" was not found.");
                }
            }
        }

        /// <summary>
        /// False before Startup, after Shutdown, and for names the mode-creation reply did not
        /// list.
        /// </summary>
        public bool HasMessage(string sMessageName)
        {
            if (!Valid)
            {
                return false;
            }

            return m_OutgoingMessageMap.ContainsKey(sMessageName);
        }

        /// <summary>
        /// Sending before Startup or after Shutdown does nothing. An unknown name is logged here,
        /// so callers never see an exception.
        /// </summary>
        public void SendMessage(string sMessageName)
        {
            try
            {
                if (!Valid)
                {
                    return;
                }

                MemoryStream messageBuffer = new MemoryStream();
                MessageWriter message = new MessageWriter(messageBuffer);

                message.Write(ID);

                OutgoingMessageDescriptor descriptor;
                if (m_OutgoingMessageMap.TryGetValue(sMessageName, out descriptor))
                {
                    descriptor.WriteMessage(message);
                }
                else
                {
                    throw new Exception("Message type \"" + sMessageName + "\" was not found.");
                }

                Framework.Connection.SendMessage(messageBuffer.ToArray());
            }
            catch (System.Exception ex)
            {
                Telterex.Framework.ErrorHandling.Error(ex, "Failed to send " + sMessageName + ":\n" + ex.Message, ErrorLevel.Error);
            }
        }

        /// <summary>
        /// Same layout as the parameterless overload, with args handed to the descriptor to
        /// serialise.
        /// </summary>
        public void SendMessage(string sMessageName, params object[] args)
        {
            try
            {
                if (!Valid)
                {
                    return;
                }

                MemoryStream messageBuffer = new MemoryStream();
                MessageWriter message = new MessageWriter(messageBuffer);

                message.Write(ID);

                OutgoingMessageDescriptor descriptor;
                if (m_OutgoingMessageMap.TryGetValue(sMessageName, out descriptor))
                {
                    descriptor.WriteMessage(message, args);
                }
                else
                {
                    throw new Exception("Message type \"" + sMessageName + "\" was not found.");
                }

                Framework.Connection.SendMessage(messageBuffer.ToArray());
            }
            catch (System.Exception ex)
            {
                Telterex.Framework.ErrorHandling.Error(ex, "Failed to send " + sMessageName + ":\n" + ex.Message, ErrorLevel.Error);
            }
        }
    }
}
