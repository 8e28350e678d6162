// Stand-in for CS-Script's CompilerException: the compile errors of a script.
using System;

namespace CSScriptLibrary
{
    public class CompilerException : ApplicationException
    {
        public CompilerException(string message) : base(message)
        {
        }
    }
}
