/*
 * Makes a source-control checkout callable as a Nexus message, reporting completion through a
 * callback message on the client stored by Init.
 */
using System;
using Telterex.Framework;

namespace Telterex.Nexus.Launcher
{
    public class PerforceUtility : INexusUtility
    {
        INexusClient m_Client;

        public void Init(INexusClient client)
        {
            m_Client = client;
        }
        public void Shutdown()
        {
        }

        [NexusMessageAttribute]
        public void Checkout(String sFilename, String sOnFinished)
        {
            try
            {
                SourceControlFile f = new SourceControlFile(sFilename);
                f.Checkout();
            }

            catch
            {
            }

            // This runs after the try/catch, so sOnFinished is sent even when the checkout throws.
            m_Client.SendMessage(sOnFinished);

        }

        
    }
}
