/*
 * Makes modal message boxes callable as Nexus messages. Init stores the client, so it must run
 * before ShowYesNoMessageBox, which uses that client to report back.
 */
using System;
using Telterex.Framework;
using System.Windows.Forms;

namespace Telterex.Nexus.Launcher
{
    public class MessageBoxNexusUtility : INexusUtility
    {
        INexusClient m_Client;
        INexusClient GameClient { get { return m_Client; } }

	    public void Init(INexusClient client)
	    {
            m_Client = client;
	    }
	    public void Shutdown()
	    {
	    }

        [NexusMessageAttribute]
        public void ShowMessageBox(string sMessage, string sCaption)
        {
            MessageBox.Show(sMessage, sCaption, MessageBoxButtons.OK);
        }

        [NexusMessageAttribute]
        public void ShowYesNoMessageBox(String sMessage, String sCaption, string sCallback, int arg)
        {
			System.Windows.Forms.DialogResult result = MessageBox.Show(sMessage, sCaption, MessageBoxButtons.YesNo,
				MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (result == DialogResult.Yes)
            {
                // Only a Yes answer is reported, by sending the named callback message with arg;
                // No sends nothing.
                GameClient.SendMessage(sCallback, arg);
            }

        }
    }
}
