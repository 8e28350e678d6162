/*
 * Two providers that map type names used in message descriptions to the CLR types that
 * OutgoingMessageDescriptor checks arguments against. Several names share one type: "uint" and
 * "dword" both map to UInt32, and "float buffer" and the three FGXVector names all map to float[].
 * Validation therefore cannot tell these names apart or check a vector's length.
 */
using System;
using System.Collections.Generic;

namespace Telterex.Nexus
{
    public class PrimitiveTypeProvider : IArgumentTypeProvider
    {
        public void RegisterTypes(Dictionary<string, Type> types)
        {
            types.Add("bool", typeof(bool));
            types.Add("char", typeof(char));
            types.Add("int", typeof(int));
            types.Add("uint", typeof(uint));
            types.Add("float", typeof(float));
            types.Add("double", typeof(double));
            types.Add("byte", typeof(byte));
            types.Add("word", typeof(UInt16));
            types.Add("dword", typeof(UInt32));
            types.Add("string", typeof(string));
            // An argument declared as "HWND" must be a NexusView itself, not a subclass.
            types.Add("HWND", typeof(NexusView));
            types.Add("float buffer", typeof(float[]));
        }
    }

    public class FireGrafixTypeProvider : IArgumentTypeProvider
    {
        public void RegisterTypes(Dictionary<string, Type> types)
        {            
            types.Add("FGXVector2", typeof(float[]));
            types.Add("FGXVector3", typeof(float[]));
            types.Add("FGXVector4", typeof(float[]));
            types.Add("FGXMatrixRow", typeof(float[,]));
            types.Add("Color", typeof(System.Drawing.Color));
        }
    }
    
}
