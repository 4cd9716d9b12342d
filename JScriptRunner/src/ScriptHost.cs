using System;

/// <summary>
/// The script's global scope: its global code reads the script from standard input, evaluates it
/// and prints the value.
/// </summary>
public class ScriptHost : Microsoft.JScript.GlobalScope {
   public ScriptHost(Microsoft.JScript.GlobalScope parent) : base(parent, parent.engine) {
   }

   public object GlobalCode() {
      string text = Console.In.ReadToEnd();
      object value = Microsoft.JScript.Eval.JScriptEvaluate(text, engine);
      Console.WriteLine(value);
      return value;
   }
}
