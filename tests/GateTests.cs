/*
 * Checks the gate guard over three visits. On the first, a local server sends corpse positions,
 * one "x,y" line each; a corpse is placed at each, the gate opens and Lastopen is stored. A second
 * visit soon after finds the gate jammed for about 30 seconds and places no corpses. With the
 * server stopped and the prefs cleared, the guard reports a lost connection and the gate stays at
 * -6.
 */
using System;
using UnityEngine;
using Xunit;

public class GateTests : SceneTest
{
    static DisplayText Guard(string url)
    {
        // Each call starts a fresh scene, so the visits share only PlayerPrefs and the server.
        Host.Reset();
        RudeBear hero = Hero(0, 0);
        Manager manager = Place("Manager", 0, 0).AddComponent<Manager>();
        manager.url = url;
        manager.corpse = Prefab("Corpse");
        DisplayText guard = Place("GateGuard", 5, 0).AddComponent<DisplayText>();
        guard.Text = Text("Text").gameObject;
        guard.Gate = Place("Gate", 5, -6);
        return guard;
    }

    [Fact]
    public void GateGuardLoadsCorpsesOpensTheGateAndThenWaits30Seconds()
    {
        PlayerPrefs.DeleteAll();
        GameServer server = Server("1,2\n3.5,-4\n", out string url);
        DisplayText guard = Guard(url);
        var lines = Lines(guard.Text.GetComponent<TextMesh>(), 12);
        Assert.Equal(3, lines.Count);
        Assert.Contains("gate", lines[2], StringComparison.OrdinalIgnoreCase);
        Assert.DoesNotContain("jammed", lines[2]);
        var corpses = Host.objects.FindAll(go => go.name == "Corpse(Clone)");
        Assert.Equal(new Vector2(1, 2), (Vector2)corpses[0].transform.position);
        Assert.Equal(new Vector2(3.5f, -4), (Vector2)corpses[1].transform.position);
        Assert.True(guard.Gate.transform.position.y > 0);
        Assert.NotEqual("", PlayerPrefs.GetString("Lastopen", ""));

        guard = Guard(url);
        lines = Lines(guard.Text.GetComponent<TextMesh>(), 10);
        Assert.Matches(@"^The gate's jammed! It'll be fixed in about (29|30) seconds\.", lines[2]);
        Assert.Equal(0, Count("Corpse(Clone)"));

        server.Stop();
        PlayerPrefs.DeleteAll();
        guard = Guard(url);
        lines = Lines(guard.Text.GetComponent<TextMesh>(), 10);
        Assert.Equal("Unfortunately I can't get a connection to the gate! Is your internet down?", lines[2]);
        Assert.Equal(-6, guard.Gate.transform.position.y);
    }
}
