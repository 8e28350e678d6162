// Stand-in for CS-Script's CSScriptLibrary (CSScript.LoadCode), which is not served here. It
// compiles the script in memory with the C# compiler behind CodeDom (Mono's csc), referencing
// every assembly the calling program has loaded, so a script can use Telterex.Nexus and the
// framework.
using System;
using System.CodeDom.Compiler;
using System.Reflection;
using System.Text;
using Microsoft.CSharp;

namespace CSScriptLibrary
{
    public static class CSScript
    {
        /// <summary>
        /// Compiles C# source into a new in-memory assembly. Throws CompilerException with the
        /// compiler's errors when it does not compile.
        /// </summary>
        public static Assembly LoadCode(string scriptText, string tempFileExtension, bool debugBuild)
        {
            var parameters = new CompilerParameters();
            parameters.GenerateInMemory = true;
            parameters.GenerateExecutable = false;
            parameters.IncludeDebugInformation = debugBuild;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                string location;
                try { location = assembly.IsDynamic ? null : assembly.Location; }
                catch (NotSupportedException) { location = null; }
                if (!string.IsNullOrEmpty(location) && !parameters.ReferencedAssemblies.Contains(location))
                    parameters.ReferencedAssemblies.Add(location);
            }

            using (var provider = new CSharpCodeProvider())
            {
                var results = provider.CompileAssemblyFromSource(parameters, scriptText);
                if (results.Errors.HasErrors)
                {
                    var message = new StringBuilder();
                    foreach (CompilerError error in results.Errors)
                        if (!error.IsWarning)
                            message.AppendLine(error.ToString());
                    throw new CompilerException(message.ToString());
                }
                return results.CompiledAssembly;
            }
        }
    }
}
