/*
 * Runs the program's entry point on scripted console input. It expects each command echoed after
 * "> ", shown objects, method results, messages for unknown commands and names, and a quit whose
 * last line is TalkingData's OnEnd.
 */
using System;
using System.IO;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartCarriesOutTheLinesItReadsAndQuitsAtTheEnd()
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Console.SetIn(new StringReader("mouse 540 960\nwait 0.1\nshow ClickEffect\ncall ItemBlockGrid AddOneItem 3 star\nshow ItemBlock0\nfly\nshow Nobody\n"));

        typeof(Scene).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });

        // Carriage returns are removed so the asserts match whatever newline style the platform
        // uses.
        string text = output.ToString().Replace("\r", "");
        Assert.Contains("> wait 0.1\n", text);
        Assert.Contains("children [clickPfb (inactive) at (0, 0, 0), clickPfb at (0, 0, 0)]", text);
        Assert.Contains("True\n> show ItemBlock0\nItemBlock0: active True, position (140, 160, 0), rotation (0, 0, 0), children [item3 at (0, 0, 0)]", text);
        Assert.Contains("unknown command: fly", text);
        Assert.Contains("no object named Nobody", text);
        Assert.EndsWith("TalkingData - OnEnd\n", text);
    }
}
