/*
 * Keeps the open clients of one NexusFramework, keyed by a ushort ID, and routes incoming
 * connection messages to them. Each added client gets the next ID, is stored, and then started.
 * Reset and RemoveClient shut clients down before dropping them. NexusFramework asks GameInUse and
 * GetGameExclusiveClient whether a new mode may open. OnMessageRecieved, subscribed in the
 * constructor, reads the leading client ID off each message and hands the rest of the reader to
 * the matching client.
 */
using System;
using System.Collections.Generic;
using Telterex.Framework;
using System.Windows.Forms;

namespace Telterex.Nexus
{
    class ClientManager
    {
        /// <summary>
        /// Clients by ID; the key is the same ID that leads each incoming message.
        /// </summary>
        Dictionary<ushort, Client> m_Clients = new Dictionary<ushort, Client>();
        
        /// <summary>
        /// Starts at 0 and is post-incremented, so the first client gets 0 and the next gets 1; the
        /// IDs of removed clients are not handed out again.
        /// </summary>
        ushort m_uiNextClientID;

        public ClientManager(NexusFramework framework)
        {
            Framework = framework;
            // Requires the framework's Connection to exist already; NexusFramework creates it just
            // before this manager.
            Framework.Connection.MessageRecieved += new Connection.MessageRecievedHandler(OnMessageRecieved);
        }

        public NexusFramework Framework
        {
            get;
            private set;
        }

        public bool GameInUse
        {
            get
            {
                return (m_Clients.Count != 0);
            }
        }

        public bool GameInExclusiveUse
        {
            get
            {
                return GetGameExclusiveClient() != null;
            }
        }


        public void Reset()
        {
            // Shuts down every client before clearing the map; an empty map skips both the loop
            // and the collection.
            if (m_Clients.Count > 0)
            {
                foreach (Client client in m_Clients.Values)
                {
                    client.Shutdown();
                }

                m_Clients.Clear();
                System.GC.Collect();
            }
        }

        public INexusClientHandle AddClient(INexusMode mode)
        {
            Client client = null;

            ushort id = m_uiNextClientID++;
            client = new Client(id, mode, Framework);
            m_Clients.Add(id, client);
            // Startup runs after Add, so the client can already be found by ID when it starts and
            // its first messages arrive.
            client.Startup();

            return client;
        }

        public INexusClientHandle AddClient(Type modeType)
        {
            Client client = null;

            if (ReflectionHelper.IsType<INexusMode>(modeType))
            {
                ushort id = m_uiNextClientID++;
                client = new Client(id, modeType, Framework);
                m_Clients.Add(id, client);
                client.Startup();
            }
            else
            {
                MessageBox.Show("Unable to create Nexus mode from type: " + modeType.Name);
            }

            // Null when the type is not an INexusMode, after the message box has been shown.
            return client;
        }

        public void RemoveClient(INexusClientHandle client)
        {
            if (client == null)
            {
                return;
            }

            // A handle from another framework throws; an invalid handle from this framework is
            // passed over and only the collection below runs.
            if (client.Framework != Framework)
            {
                throw new Exception("Client does not belong to this NexusFramework");
            }

            if (client.Valid)
            {
                // The cast requires every valid handle of this framework to be a Client, which
                // AddClient ensures.
                Client inClient = (Client)client;
                inClient.Shutdown();
                m_Clients.Remove(inClient.ID);
            }

            System.GC.Collect();
        }

        public bool ContainsClient(Type modeType)
        {
            foreach (INexusClient client in m_Clients.Values)
            {
                if (client.ModeType == modeType)
                {
                    return true;
                }
            }

            return false;
        }

        public INexusClientHandle[] FindClients(Type modeType)
        {
            List<INexusClientHandle> foundClients = new List<INexusClientHandle>();

            foreach (INexusClient client in m_Clients.Values)
            {
                if (client.ModeType == modeType)
                {
                    foundClients.Add(client);
                }
            }

            return foundClients.ToArray();
        }

        /// <summary>
        /// Returns the first client whose mode type carries NexusRequirementAttribute with
        /// GameExclusive; modes without the attribute never count as exclusive.
        /// </summary>
        public INexusClient GetGameExclusiveClient()
        {
            foreach (INexusClient client in m_Clients.Values)
            {
                NexusRequirementAttribute req = ReflectionHelper.GetAttribute<NexusRequirementAttribute>(client.ModeType);

                if (req != null && req.Launch == NexusLaunch.GameExclusive)
                {
                    return client;
                }
            }

            return null;
        }


        private void OnMessageRecieved(object sender, Connection.MessageRecievedArgs args)
        {
            MessageReader reader = new MessageReader(args.MessageData);
            // The first two bytes of every message are the client ID, which leaves the reader at
            // the client's payload; messages for an unknown ID are dropped.
            ushort clientID = reader.ReadUInt16();

            Client client;
            if (m_Clients.TryGetValue(clientID, out client))
            {
                client.RecieveMessage(reader);
            }
        }
    }
}
