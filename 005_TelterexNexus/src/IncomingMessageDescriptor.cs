/*
 * Binds one handler method on one object. On each call it reads the method's arguments from the
 * message in declaration order, by parameter type, then invokes the method.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Telterex.Framework;

namespace Telterex.Nexus
{
    class IncomingMessageDescriptor
    {
        private object m_Object;
        private MethodInfo m_Method;

        private Type[] m_ParameterTypes;
        private object[] m_Parameters;

        public void Init(object o, string sMethod)
        {
            if(o == null)
            {
                throw new Exception("NULL objects are not valid message listeners");
            }

            m_Object = o;

            Type type = m_Object.GetType();
            // The lookup is by name alone, so an overloaded name throws AmbiguousMatchException,
            // which the caller reports.
            m_Method = type.GetMethod(sMethod, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

            if (m_Method == null)
            {
                throw new Exception("Could not find " + sMethod + " in " + type.Name + ".\nCheck class definition.");
            }

            ParameterInfo[] parameters = m_Method.GetParameters();
            m_ParameterTypes = new Type[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                m_ParameterTypes[i] = parameters[i].ParameterType;
            }
            // Allocated once and refilled by every Invoke, so argument values are overwritten on
            // each call.
            m_Parameters = new object[m_ParameterTypes.Length];
        }

        public void Invoke(MessageReader message)
        {
            for (int i = 0; i < m_Parameters.Length; i++)
            {
                m_Parameters[i] = message.Read(m_ParameterTypes[i]);
            }

            try
            {
                m_Method.Invoke(m_Object, m_Parameters);
            }
            catch (System.Exception ex)
            {
                // Handler failures are logged, not rethrown. Failures while reading arguments
                // happen above this try and reach the caller.
                ErrorHandling.Error(ex, "Exception in message handler for " + m_Method.Name + ":\n" + ex.Message, ErrorLevel.Error);
            }
        }
    }
}
