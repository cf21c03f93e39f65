/*
 * Plays the ending through in one run. Walking into the final trigger locks the hero's input while
 * the talk runs, the wizard floats left and the camera plays the clip. Once the super form is
 * granted the boss fight starts, and it ends when the hero is kept on the boss until his super
 * input is taken away. Then the closing lines run, switch 14 reaches the local game server, the
 * screen fades to white and level 0 is requested.
 */
using UnityEngine;
using Xunit;

public class EndingTests : SceneTest
{
    [Fact]
    public void EndingTalksFightsTheBossSavesTheSwitchFadesAndLoadsLevelZero()
    {
        GameServer server = Server("", out string url);
        RudeBear hero = Hero(290, 440);
        Camera camera = MainCamera(hero.gameObject, 290, 440);
        Manager manager = Place("Manager", 0, 0).AddComponent<Manager>();
        manager.url = url;
        Wizard wizard = MakeWizard(320, 400);
        GameObject bossobject = Body("BadBear", 310, 440);
        bossobject.AddComponent<SpriteRenderer>();
        BadBear boss = bossobject.AddComponent<BadBear>();
        boss.crayjectile = Prefab("Crayjectile");
        boss.smoke = Place("Smoke", 310, 440);
        boss.smoke.AddComponent<ParticleSystem>();
        boss.smoke.AddComponent<Renderer>();
        GUITexture white = Place("Fade", 0, 0).AddComponent<GUITexture>();
        white.gameObject.AddComponent<fade>();
        TextMesh endtext = Text("Endtext");
        Finalsequence final = Trigger("Final", 300, 440).AddComponent<Finalsequence>();
        final.Endtext = endtext.gameObject;
        final.clip = new AudioClip();
        int loaded = -1;
        // Records the requested level index instead of loading anything; -1 means no level was
        // asked for.
        Host.levelBuilder = level => loaded = level;
        Host.Step();
        hero.transform.position = new Vector3(300, 440, 0);
        Host.Step();
        Assert.False(hero.inputallowed);
        var lines = Lines(endtext, 19);
        Assert.Equal(new[] { "How can this be?", "This is.. Rude Bear.", "Then you must be..", ".. I see now. The prophecy was true.", "I must leave. I value my existence too much." }, lines);
        Assert.Equal(5, wizard.stage);
        Assert.Contains(wizard.GetComponent<SpriteRenderer>().sprite, wizard.floatingleft);
        Assert.Same(final.clip, camera.GetComponent<AudioSource>().clip);
        Assert.True(camera.GetComponent<AudioSource>().isPlaying);
        // The step limits keep a stalled sequence from hanging the run; the assertion after each
        // loop then reports it.
        for (int i = 0; i < 500 && !hero.superinputallowed; i++)
        {
            Host.Step();
        }
        Assert.True(hero.inputallowed && hero.superinputallowed);
        Assert.Equal(2, camera.GetComponent<Camerapan>().mod);
        hero.transform.position = new Vector3(250, 400, 0);
        Host.Run(5.3f);
        // After 5.3 seconds away from the boss, at least one crayjectile has been spawned.
        Assert.True(Count("Crayjectile(Clone)") >= 1);
        for (int i = 0; i < 1000 && hero.superinputallowed; i++)
        {
            // Moving the hero onto the boss on every step is what ends the fight.
            hero.transform.position = bossobject.transform.position;
            Host.Step();
        }
        Assert.False(hero.superinputallowed);
        hero.transform.position = new Vector3(310, 440, 0);
        lines = Lines(endtext, 7);
        Assert.Equal(new[] { "It's good to be home.", "In my tower." }, lines);
        // The hero loses his rigidbody once the fight is over.
        Assert.Null(hero.rigidbody2D);
        // The server recorded exactly one switch, 14.
        Assert.Equal(new[] { 14 }, server.switches);
        Host.Run(6);
        // After 6 seconds the fade is fully opaque and level 0 has been requested.
        Assert.Equal(1, white.color.a);
        Assert.Equal(0, loaded);
        server.Stop();
    }
}
