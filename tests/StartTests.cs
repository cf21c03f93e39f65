/*
 * Runs the whole program against a local GameServer serving two corpses and checks its console
 * output for the opening lines, the last guard line and the loaded corpses.
 */
using System;
using System.IO;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void ExamplePlaysTheOpeningWithCorpsesFromTheServer()
    {
        GameServer server = Server("12,1\n20,0.5\n", out string url);
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            Program.Main(new[] { url });
        }
        finally
        {
            // Done in finally so the console is restored and the server stopped even if Main
            // throws.
            Console.SetOut(console);
            server.Stop();
        }
        string text = output.ToString();
        Assert.Contains("Crypttext: Ah, Rude Bear, you're up!", text);
        Assert.Contains("Crypttext: Let's be the first!", text);
        // Only the text from the last Guardtext line onward is searched for "gate".
        Assert.Contains("gate", text.Substring(text.LastIndexOf("Guardtext:")));
        // The two input lines give a count of 2; the second one, 20,0.5, prints with two decimals
        // and z 0.
        Assert.Contains("Corpses loaded: 2", text);
        Assert.Contains("Corpse at (20.00, 0.50, 0.00)", text);
    }
}
