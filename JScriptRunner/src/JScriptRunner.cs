/// <summary>
/// Creates a JScript engine's global scope that references mscorlib and System, then passes it to a
/// new ScriptHost and runs its GlobalCode.
/// </summary>
public class JScriptRunner {
   public static void Main(string[] args) {
      // The true argument turns on the engine's fast mode.
      Microsoft.JScript.GlobalScope globalScope = Microsoft.JScript.Vsa.VsaEngine.CreateEngineAndGetGlobalScope(true, new string[]{"mscorlib, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b77a5c561934e089","System, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"});
      new ScriptHost(globalScope).GlobalCode();
   }
}
