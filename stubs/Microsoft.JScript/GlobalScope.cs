// Stand-in for Microsoft.JScript's GlobalScope, which Mono does not ship: a script's global scope,
// holding the engine that evaluates its code.
namespace Microsoft.JScript
{
    public class GlobalScope
    {
        public Vsa.VsaEngine engine;

        public GlobalScope(GlobalScope parent, Vsa.VsaEngine engine)
        {
            this.engine = engine;
        }
    }
}
