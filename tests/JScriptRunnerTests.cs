using System;
using System.IO;
using Xunit;

namespace Tests
{
    public class JScriptRunnerTests
    {
        [Fact]
        public void MainPrintsTheScriptsValue()
        {
            StringWriter output = new StringWriter();
            // The script's last expression is "ab" + 7, so "ab7" should be printed.
            Console.SetIn(new StringReader("var s = \"ab\"; s + System.Math.Max(2, 7)"));
            Console.SetOut(output);

            JScriptRunner.Main(new string[0]);

            // Trim drops the trailing newline.
            Assert.Equal("ab7", output.ToString().Trim());
        }
    }
}
