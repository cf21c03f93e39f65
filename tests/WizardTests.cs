/*
 * Drives the wizard encounter and the rising water on scenes built with the SceneTest helpers. The
 * first test waits for stage 1, reads single-step velocities with the hero at different distances
 * and with a corpse in between, then collects the three taunts. Water builds a fresh scene with
 * the trigger on the hero's spot. The second test uses it twice, once plainly and once after FFS,
 * and checks the wizard's stage, the surface dip and the lift on bodies.
 */
using UnityEngine;
using Xunit;

public class WizardTests : SceneTest
{
    [Fact]
    public void WizardGlidesInTauntsThriceAndDriftsWhileItsBeamPullsPushesAndThrows()
    {
        RudeBear hero = Hero(250, 342.9f);
        Wizard wizard = MakeWizard(280, 345);
        Host.Run(2);
        Assert.Equal(1, wizard.stage);
        Host.Step();
        Assert.Equal(15, hero.rigidbody2D.velocity.x, 1);
        hero.transform.position = new Vector3(264, 342.9f, 0);
        // Velocity is zeroed before each later Step, so the value read afterwards comes from that
        // one step only.
        hero.rigidbody2D.velocity = Vector2.zero;
        Host.Step();
        Assert.Equal(5, hero.rigidbody2D.velocity.x, 1);
        // A tagged corpse between the hero at 250 and the wizard at 280 takes the velocity
        // instead: -10 on the corpse and 0 on the hero.
        GameObject corpse = Body("Corpse", 255, 342.9f);
        corpse.tag = "Corpse";
        hero.transform.position = new Vector3(250, 342.9f, 0);
        hero.rigidbody2D.velocity = Vector2.zero;
        Host.Step();
        Assert.Equal(-10, corpse.rigidbody2D.velocity.x, 1);
        Assert.Equal(0, hero.rigidbody2D.velocity.x);
        hero.inputallowed = false;
        // Twelve seconds leave room for all three taunts; each is recorded once it has stood for
        // 10 steps.
        var lines = Lines(FindText(), 12);
        Assert.Equal(new[] { "Rude Bear, don't be so foolhardy.", "You simply cannot defeat me.", "You don't have the power." }, lines);
        Assert.Equal(2, wizard.stage);
        Assert.True(wizard.transform.position.y > 345);
    }

    static TextMesh FindText()
    {
        return (Object.FindObjectOfType(typeof(Wiztext)) as Wiztext).GetComponent<TextMesh>();
    }

    static Evilwater Water(out GameObject wall, out Wizard wizard)
    {
        // Resets here as well because the second test builds a second scene partway through, while
        // the constructor resets only at the start.
        Host.Reset();
        Hero(230, 330);
        wizard = MakeWizard(300, 380);
        GameObject watermesh = Place("Watermesh", 0, 0);
        watermesh.AddComponent<MeshFilter>();
        watermesh.SetActive(false);
        Evilwater water = Place("Water", 0, 0).AddComponent<Evilwater>();
        water.watermesh = watermesh;
        water.splash = Place("Splash", 0, 0);
        water.splash.AddComponent<ParticleSystem>();
        wall = Place("Wall", 215, 330);
        // The trigger sits on the hero's spot at (230, 330), with the wall 15 units to its left.
        triggerwater trigger = Trigger("Triggerwater", 230, 330).AddComponent<triggerwater>();
        trigger.wall = wall;
        trigger.evilwater = water.gameObject;
        return water;
    }

    [Fact]
    public void WaterRisesAfterTheHeroEntersSplashesAndLiftsBodies()
    {
        Evilwater water = Water(out GameObject wall, out Wizard wizard);
        Host.Run(0.9f);
        Assert.InRange(wall.transform.position.y, 348.5f, 349.1085f);
        Assert.False(water.rise);
        Host.Run(0.2f);
        Assert.True(water.rise);
        Assert.Equal(3, wizard.stage);
        LineRenderer surface = water.GetComponent<LineRenderer>();
        GameObject body = Body("Body", 236.4f, 343);
        body.rigidbody2D.velocity = new Vector2(0, -30);
        Host.Run(0.1f);
        // The body at x 236.4 hits the surface moving down at 30, so surface point 88 must sit
        // more than 1 below point 20.
        Assert.True(surface.GetPosition(88).y < surface.GetPosition(20).y - 1);
        GameObject sunk = Body("Sunk", 225, 342);
        Host.Run(0.1f);
        Assert.True(sunk.rigidbody2D.velocity.y > 0);

        // A second, fresh scene: calling FFS first makes the same rise end at stage 4 instead of
        // 3.
        water = Water(out wall, out wizard);
        wizard.FFS();
        Host.Run(1.2f);
        Assert.True(water.rise);
        Assert.Equal(4, wizard.stage);
    }
}
