// Stand-in for Microsoft.JScript's VsaEngine, which Mono does not ship. The interpreter behind it
// is Jint, with the named assemblies opened to the script through AllowClr.
using System.Linq;
using System.Reflection;
using Jint;

namespace Microsoft.JScript.Vsa
{
    public class VsaEngine
    {
        internal readonly Engine interpreter;

        private VsaEngine(Assembly[] assemblies)
        {
            interpreter = new Engine(options => options.AllowClr(assemblies));
        }

        /// <summary>
        /// Loads the named assemblies, makes an engine over them and returns its global scope.
        /// </summary>
        public static GlobalScope CreateEngineAndGetGlobalScope(bool fast, string[] assemblyNames)
        {
            Assembly[] assemblies = assemblyNames.Select(name => Assembly.Load(name)).ToArray();
            return new GlobalScope(null, new VsaEngine(assemblies));
        }
    }
}
