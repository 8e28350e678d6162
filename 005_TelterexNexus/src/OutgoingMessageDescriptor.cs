/*
 * Describes one outgoing message by its ID, name and argument types, and writes checked instances
 * of it. Init reads an argument-count byte and then that many type names from a description,
 * resolving each name through a static name-to-Type table filled by registered providers.
 * WriteMessage writes the ID and then each argument, but first requires the argument count and
 * each argument's exact runtime type to match.
 */
using System;
using System.Collections.Generic;

namespace Telterex.Nexus
{
    public class OutgoingMessageDescriptor
    {
        /// <summary>
        /// Holds the argument types; Init sizes it to the count read from the description.
        /// </summary>
        private System.Type[] m_aArgDescriptors = new Type[5];

        private ushort m_uiID;
        private string m_sName;
        private ushort m_uiArgCount;

        /// <summary>
        /// Shared by all descriptors; the providers use Dictionary.Add, which throws on a name that
        /// is already registered.
        /// </summary>
        static private Dictionary<string, Type> ArgTypes;

        static OutgoingMessageDescriptor()
        {
            ArgTypes = new Dictionary<string, Type>();
            AddArgumentTypeProvider(new PrimitiveTypeProvider());
            AddArgumentTypeProvider(new FireGrafixTypeProvider());
        }

        public OutgoingMessageDescriptor()
        {
        }

        public static void AddArgumentTypeProvider(IArgumentTypeProvider provider)
        {
            provider.RegisterTypes(ArgTypes);
        }

       public bool Init(ushort uiID, string sName, MessageReader description)
        {
            bool bOK = true;

            m_uiID = uiID;
            m_sName = sName;
            // A single byte, so at most 255 arguments. For example, a description of 2, "int",
            // "string" yields [int, string].
            m_uiArgCount = description.ReadByte();
            m_aArgDescriptors = new Type[m_uiArgCount];
            
            for (ushort i = 0; i < m_uiArgCount; ++i)
            {
                string o = description.ReadString();
                // An unknown name shows a message box, leaves that slot null and makes Init return
                // false, but reading continues so the reader stays aligned.
                if (ArgTypes.TryGetValue(o, out m_aArgDescriptors[i]) == false)
                {
                    System.Windows.Forms.MessageBox.Show("Unknown argument type \"" + o + "\" in message \"" + m_sName + "\"");
                    bOK = false;
                }
            }
            return bOK;
        }

        public void WriteMessage(MessageWriter writer)
        {
            ValidateArgCount(0);

            writer.Write(m_uiID);
        }

        public void WriteMessage(MessageWriter writer, params object[] args)
        {
            ValidateArgCount((ushort)args.Length);

            writer.Write(m_uiID);

            for (int i = 0; i < args.Length; ++i)
            {
                WriteArgument(args[i], m_aArgDescriptors[i], writer);
            }
        }

        private void WriteArgument(object argument, Type argType, MessageWriter writer)
        {
            ValidateArgType(argument, argType);

            writer.WriteObject(argument);
        }

        private void ValidateArgCount(ushort uiCount)
        {
            if (m_uiArgCount != uiCount)
            {
                string sCountExpected = m_uiArgCount.ToString();
                string sCountRecieved = uiCount.ToString();
                string sDescription = "Message " + m_sName + " expected " + sCountExpected + " arguments but recieved " + sCountRecieved + "!";

                throw new Exception(sDescription);
            }
        }

        private void ValidateArgType(object arg, Type argType)
        {
            // Requires an exact match: an int passed where uint is declared, or a subclass of the
            // declared type, throws.
            Type checkType = arg.GetType();
            if (argType != checkType)
            {
                string sTypeExpected = argType.ToString();
                string sTypeRecieved = checkType.ToString();

                string sDescription = "Error writing message " + m_sName + ":\nArgument was expected to be a " + sTypeExpected + " but a " + sTypeRecieved + " was given!";
                throw new Exception(sDescription);
            }
        }
        
    }
}
