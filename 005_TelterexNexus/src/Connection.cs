using Telterex.Framework;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

namespace Telterex.Nexus
{
    /// <summary>
    /// Frames each message as a 2-byte length prefix followed by the payload, and splits the
    /// incoming byte stream back into whole messages.
    /// </summary>
    class Connection : SocketConnection
    {
        public class MessageRecievedArgs : EventArgs
        {
            public byte[] MessageData;
        }

        private delegate void ListenForMessagesDelegate();

        public delegate void MessageRecievedHandler(object sender, MessageRecievedArgs args);
        public event MessageRecievedHandler MessageRecieved;

        public Connection(Control ctrlInvokeTarget, IPEndPoint connectionTarget)
            : base(ctrlInvokeTarget, connectionTarget)
        {
            m_ListenForMessagesDelegate = new ListenForMessagesDelegate(ListenForMessages);

            ConnectionEstablished += new EventHandler(OnConnected);
        }

        public void SendMessage(byte[] data)
        {
            // The buffer holds the prefix plus the payload, so a 10-byte payload is sent as 12
            // bytes.
            byte[] messageBuffer = new byte[data.Length + sizeof(ushort)];
            MemoryStream outputStream = new MemoryStream(messageBuffer);
            BinaryWriter outputWriter = new BinaryWriter(outputStream);

            // The prefix can hold at most 65535, so a payload must stay within that size to be
            // framed correctly.
            ushort messageLength = (ushort)data.Length;
            outputWriter.Write(messageLength);
            outputWriter.Write(data);

            SocketAsyncEventArgs sendArgs = new SocketAsyncEventArgs();
            sendArgs.SetBuffer(messageBuffer, 0, messageBuffer.Length);

            SendAsync(sendArgs);
        }

        private void OnConnected(object sender, EventArgs args)
        {
            // Resets the parse state so a new connection never continues a partial message from an
            // earlier one.
            m_iReadBufferOffset = 0;

            m_Message = null;
            m_iMessageIndex = 0;

            // Kick off a recieve
            ListenForMessages();
        }

        // Queue up an async recieve (thereby preventing deadlocks)
        private void ListenForMessages()
        {
            if (m_RecieveArgs == null)
            {
                m_RecieveArgs = new SocketAsyncEventArgs();
                m_RecieveArgs.Completed += RecieveAsyncCompleted;
            }


            // The receive lands after any header byte kept from the last pass, which sits at index
            // 0.
            m_RecieveArgs.SetBuffer(m_ReadBuffer, m_iReadBufferOffset, m_ReadBuffer.Length - m_iReadBufferOffset);
            RecieveAsync(m_RecieveArgs);
        }

        // Async recieve has finished. Deal with it and then queue up another one
        private void RecieveAsyncCompleted(object sender, System.Net.Sockets.SocketAsyncEventArgs e)
        {
            if (e.SocketError == SocketError.Success)
            {
                // A successful receive of zero bytes means the peer closed the connection.
                if(e.BytesTransferred == 0)
                {
                    SafeInvoke(OnConnectionLostDelegate);
                    return;
                }

                OnRecievedData(e.Buffer, e.BytesTransferred);

                // Queue up another receive
                SafeInvoke(m_ListenForMessagesDelegate);
            }
        }

        private void OnRecievedData(byte[] data, int iTransfered)
        {
            // Add the amount we transferred to the leftover amount from previous transfer
            int iTotalTransfered = m_iReadBufferOffset + iTransfered;

            // Reset the read buffer offset, we'll only set to non-zero if it turns out that we have leftover data after the loop
            m_iReadBufferOffset = 0;

            int i = 0;

            while (i < iTotalTransfered)
            {
                // No message, start reading a new one
                if (m_Message == null)
                {
                    // Final case - there's an incomplete header left
                    if (iTotalTransfered - i < sizeof(ushort))
                    {
                        // Copy this header to the beginning of the buffer and set the offset to one, so the next reception we're mid-read
                        m_ReadBuffer[0] = m_ReadBuffer[i];

                        // The header is two bytes, so at most one byte can be left over here.
                        m_iReadBufferOffset = 1;

                        break;
                    }

                    // Read the length of this message
                    ushort iMessageLength = BitConverter.ToUInt16(m_ReadBuffer, i);
                    i += sizeof(ushort);

                    // Allocate room for this message and reset the index
                    m_Message = new byte[iMessageLength];
                    m_iMessageIndex = 0;
                    continue;
                }

                // Load data into message
                while (m_iMessageIndex < m_Message.Length)
                {
                    // Final case - not enough data available for a complete message
                    if (i >= iTotalTransfered)
                    {
                        break;
                    }

                    // Copy data into the message and parse it
                    m_Message[m_iMessageIndex++] = data[i++];
                }

                // Final case, message not complete
                if (m_iMessageIndex != m_Message.Length)
                {
                    // The partial message stays in m_Message and m_iMessageIndex until the next
                    // receive. The offset stays 0 because these bytes were already copied out.
                    break;
                }

                // Send the recieve event to listeners
                if (MessageRecieved != null)
                {
                    MessageRecievedArgs args = new MessageRecievedArgs();
                    args.MessageData = m_Message;

                    // Each listener gets its own array, because m_Message is replaced for the next
                    // message.
                    SafeInvoke(MessageRecieved, this, args);
                }

                // Clear the message
                m_Message = null;
            }
        }

        private ListenForMessagesDelegate m_ListenForMessagesDelegate;

        /// <summary>
        /// 2 &lt;&lt; 15 is 65536 bytes.
        /// </summary>
        private byte[] m_ReadBuffer = new byte[2 << 15];
        private int m_iReadBufferOffset;

        private SocketAsyncEventArgs m_RecieveArgs;

        private byte[] m_Message;
        private int m_iMessageIndex;
    }
}
