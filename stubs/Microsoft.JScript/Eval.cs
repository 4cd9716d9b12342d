// Stand-in for Microsoft.JScript's Eval, which Mono does not ship: the engine's Jint interpreter
// evaluates the text.
namespace Microsoft.JScript
{
    public class Eval
    {
        public static object JScriptEvaluate(object source, Vsa.VsaEngine engine)
        {
            return engine.interpreter.Evaluate(source.ToString()).ToObject();
        }
    }
}
