/*
 * Covers the fairy companion in four scenes. They are the opening talk, after which it follows the
 * hero, its hovering and the beam that shrinks corpses, its betrayal at the gate, which kills the
 * hero, and the wizard and end triggers that swap its sprite.
 */
using UnityEngine;
using Xunit;

public class FairyTests : SceneTest
{
    [Fact]
    public void OpeningTalkTypesSixLinesThenTheFairyFollows()
    {
        RudeBear hero = Hero(0, 0);
        Fairy fairy = MakeFairy(5, 5);
        TextMesh crypt = Text("Crypttext");
        Trigger("Crypt", 0, 0).AddComponent<Firsttrigger>().Crypttext = crypt.gameObject;
        var lines = Lines(crypt, 25);
        Assert.Equal(6, lines.Count);
        Assert.Equal("Ah, Rude Bear, you're up!", lines[0]);
        Assert.Equal("Let's be the first!", lines[5]);
        Assert.False(crypt.renderer.enabled);
        Assert.False(fairy.start);
        Host.Run(2);
        // After the talk the fairy has moved from x 5 to about x -2, two units from the hero at 0.
        Assert.Equal(-2, fairy.transform.position.x, 1);
    }

    [Fact]
    public void FairyHoversBehindTheHeroAndItsBeamShrinksCorpsesAway()
    {
        RudeBear hero = Hero(0, 0);
        Camera camera = MainCamera(hero.gameObject, 0, 0);
        Fairy fairy = MakeFairy(0, 3);
        Host.Step();
        fairy.start = false;
        Input.SetAxis("Horizontal", -1);
        Host.Run(0.5f);
        Input.SetAxis("Horizontal", 0);
        Host.Run(3);
        // After walking left the hero faces left, and the fairy hovers 2 units to his right using
        // its left-facing sprites.
        Assert.Equal(hero.transform.position.x + 2, fairy.transform.position.x, 1);
        Assert.Contains(fairy.GetComponent<SpriteRenderer>().sprite, fairy.leftones);
        GameObject corpse = Body("Corpse", hero.transform.position.x + 4, 0);
        corpse.tag = "Corpse";
        corpse.transform.localScale = new Vector3(2, 2, 1);
        corpse.rigidbody2D.mass = 8;
        // The mouse is placed on the corpse by scaling its viewport point to screen pixels, so the
        // beam aims at it while R is held.
        Vector3 view = camera.WorldToViewportPoint(corpse.transform.position);
        Input.mousePosition = new Vector3(view.x * Screen.width, view.y * Screen.height, 0);
        Input.SetAxis("R", 1);
        Host.Step();
        // A single step shrinks the corpse by 4 percent, 2 × 0.96 = 1.92, and cuts its mass by
        // 0.96 cubed, from 8 to about 7.08.
        Assert.Equal(1.92f, corpse.transform.localScale.x, 4);
        Assert.Equal(8 * 0.96f * 0.96f * 0.96f, corpse.rigidbody2D.mass, 4);
        Assert.True(fairy.Hotspot.GetComponent<LineRenderer>().enabled);
        Host.Run(0.1f);
        // The corpse survives the first 0.1 seconds of beam and is gone after 0.2.
        Assert.Contains(corpse, Host.objects);
        Host.Run(0.1f);
        Assert.DoesNotContain(corpse, Host.objects);
    }

    [Fact]
    public void FairyBetraysTheHeroAfterItsFourLinesAndFriesHim()
    {
        RudeBear hero = Hero(170, 260);
        Camera camera = MainCamera(hero.gameObject, 170, 260);
        Fairy fairy = MakeFairy(186, 262);
        TextMesh talk = Text("Fairytext");
        talk.gameObject.AddComponent<Fairytext>();
        fairy.GetComponent<Psychofairy>().Text = talk.gameObject;
        GameObject gate = Place("Gate", 200, 250);
        Trigger("Cameratrigger", 180, 260).AddComponent<Cameratrigger>().gate = gate;
        Host.Step();
        // The first step lowers the gate 6.5 units below its placed height of 250, and the hero's
        // entry later brings it back to 250.
        Assert.Equal(243.5f, gate.transform.position.y, 3);
        hero.transform.position = new Vector3(180, 260, 0);
        var lines = Lines(talk, 3);
        Assert.Equal(250, gate.transform.position.y, 2);
        Assert.True(camera.GetComponent<Camerapan>().fairycutscene);
        Assert.True(Vector2.Distance(fairy.transform.position, new Vector2(194.3335f, 265.3533f)) < 1);
        lines.AddRange(Lines(talk, 10));
        Assert.Equal(new[] { "You have my deepest gratitude, Rude Bear.", "I would never have gotten this far without you.", "But I'm afraid you've come far enough.", "Your journey ends here." }, lines);
        Host.Run(3);
        Assert.False(fairy.enabled);
        // The hero is killed: a corpse is left at x 180, where he stood, and he is back at his
        // starting x of 170.
        Assert.Contains(Host.objects, go => go.name == "Corpse(Clone)" && go.transform.position.x == 180);
        Assert.Equal(170, hero.transform.position.x);
        Assert.False(camera.GetComponent<Camerapan>().fairycutscene);
        Input.SetAxis("Horizontal", -1);
        Host.Run(2);
        Input.SetAxis("Horizontal", 0);
        Host.Run(2);
        Assert.Equal(1, Count("Corpse(Clone)"));
        // Walking left takes him from 170 to about 150, 20 units in 2 seconds, matching the
        // walking speed of 10 checked in HeroTests; one corpse shows he was not killed again, and
        // the camera follows him.
        Assert.Equal(150, hero.transform.position.x, 0);
        Assert.Equal(hero.transform.position.x, camera.transform.position.x, 0);
    }

    [Fact]
    public void WizardTriggerTransformsTheFairyOnceForTheHeroAndTheEndTriggerSendsTheWizardAway()
    {
        RudeBear hero = Hero(0, 0);
        Fairy fairy = MakeFairy(0, 30);
        Psychofairy psycho = fairy.GetComponent<Psychofairy>();
        Wizard wizard = MakeWizard(100, 100);
        Trigger("Wizardtrigger", 10, 0).AddComponent<Wizardtrigger>();
        Trigger("Endbittrigger", 20, 0).AddComponent<Endbittrigger>();
        Host.Step();
        fairy.enabled = false;
        // A corpse lying in the wizard trigger leaves the fairy's sprite unset; only the hero's
        // entry transforms it.
        Body("Corpse", 10, 0);
        Host.Step();
        Assert.Null(fairy.GetComponent<SpriteRenderer>().sprite);
        hero.transform.position = new Vector3(10, 0, 0);
        Host.Step();
        Assert.Same(psycho.transformed, fairy.GetComponent<SpriteRenderer>().sprite);
        fairy.GetComponent<SpriteRenderer>().sprite = null;
        hero.transform.position = new Vector3(0, 0, 0);
        // Leaving and re-entering does not set the cleared sprite again, so the transformation
        // happens once.
        Host.Step();
        hero.transform.position = new Vector3(10, 0, 0);
        Host.Step();
        Assert.Null(fairy.GetComponent<SpriteRenderer>().sprite);
        hero.transform.position = new Vector3(20, 0, 0);
        Host.Step();
        // The end trigger sets the wizard's flag and the fairy's stronger sprite in the same step,
        // and the wizard reaches stage 4 one step later.
        Assert.True(wizard.ffs);
        Assert.Same(psycho.supertransformed, fairy.GetComponent<SpriteRenderer>().sprite);
        Host.Step();
        Assert.Equal(4, wizard.stage);
    }
}
