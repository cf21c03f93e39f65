/*
 * Exercises the moving level parts: a button that sinks and holds the spike platform, a fire wall
 * started by a spike trigger and silenced by its button, a flying platform that lifts off under
 * the hero, and steps that rise when touched and fall back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlatformTests : SceneTest
{
    [Fact]
    public void ButtonSinksAndStopsTheSpikesUntilHalfASecondAfterTheLastTouch()
    {
        RudeBear hero = Hero(0, 5);
        GameObject spikes = Place("A", 10, 0);
        spikes.AddComponent<SpikePlatform>();
        GameObject buttonobject = Place("ButtonA", 0, 0);
        buttonobject.AddComponent<BoxCollider2D>();
        Button button = buttonobject.AddComponent<Button>();
        button.affected = new[] { spikes };
        Host.Run(0.3f);
        // Left alone, the spikes are below -2 after 0.3 seconds, so they move without the button.
        Assert.True(spikes.transform.position.y < -2);
        hero.transform.position = new Vector3(0, -0.5f, 0);
        Host.Run(2);
        Assert.True(button.pushed);
        // Pressed, the button sits 1 unit below its place at 0, and the spikes are held at 0.
        Assert.Equal(-1, buttonobject.transform.position.y, 2);
        Assert.Equal(0, spikes.transform.position.y, 2);
        hero.transform.position = new Vector3(0, 5, 0);
        Host.Run(0.4f);
        // The release is delayed: the button is still pushed 0.4 seconds after the hero leaves and
        // released by 0.6.
        Assert.True(button.pushed);
        Host.Run(0.2f);
        Assert.False(button.pushed);
        Host.Run(1);
        Assert.Equal(0, buttonobject.transform.position.y, 2);
        // A second after the release the button is back at 0 and the spikes move again.
        Assert.True(spikes.transform.position.y < -1);
        Body("Corpse", 0, -0.5f).tag = "Corpse";
        Host.Run(0.1f);
        // A body tagged Corpse presses the button just as the hero does.
        Assert.True(button.pushed);
    }

    [Fact]
    public void FireWallShootsAboveAndBelowWhileTheHeroStaysAndNeverOnceTheButtonIsPushed()
    {
        RudeBear hero = Hero(0, 0);
        GameObject buttonobject = Place("ButtonB", 50, 0);
        buttonobject.AddComponent<BoxCollider2D>();
        Firestuff wall = Place("Firewall", 10, 0).AddComponent<Firestuff>();
        wall.projectile = Prefab("Fireball");
        wall.button = buttonobject;
        buttonobject.AddComponent<Button>();
        Trigger("SpikeTrigger", 0, 0).AddComponent<SpikeTrigger>().Firewall = wall.gameObject;
        Host.Run(1.1f);
        var shots = Host.objects.FindAll(go => go.name == "Fireball(Clone)");
        Assert.Equal(3, shots.Count);
        // Shots appear 2 units above and 1.9 units below the wall's height of 0.
        Assert.Equal(2, shots[0].transform.position.y);
        Assert.Equal(-1.9f, shots[1].transform.position.y);
        hero.transform.position = new Vector3(0, 20, 0);
        while (wall.activez) Host.Step();
        hero.transform.position = new Vector3(0, 0, 0);
        int before = Count("Fireball(Clone)");
        Host.Run(1.9f);
        // Back in range for 1.9 seconds, the wall fires four more shots.
        Assert.Equal(before + 4, Count("Fireball(Clone)"));
        hero.transform.position = new Vector3(0, 20, 0);
        Host.Run(1.6f);
        int fired = Count("Fireball(Clone)");
        // Shots may still come in the 1.6 seconds after the hero leaves; after that the count
        // stays the same.
        Host.Run(2);
        Assert.Equal(fired, Count("Fireball(Clone)"));
        // With a corpse holding its button, the wall stays silent even when the hero comes back.
        Body("Corpse", 50, 0).tag = "Corpse";
        Host.Run(0.1f);
        hero.transform.position = new Vector3(0, 0, 0);
        Host.Run(2);
        Assert.Equal(fired, Count("Fireball(Clone)"));
    }

    [Fact]
    public void FlyingPlatformLiftsOffWhenTheHeroLandsAndStopsAtItsHeight()
    {
        RudeBear hero = Hero(0, 50);
        GameObject go = Body("Platform", 0, -60);
        go.rigidbody2D.isKinematic = true;
        SpriteRenderer sprite = go.AddComponent<SpriteRenderer>();
        Flyingplatform platform = go.AddComponent<Flyingplatform>();
        platform.on = new Sprite();
        platform.off = new Sprite();
        platform.particles = Place("Particles", 0, 0);
        ParticleSystem particles = platform.particles.AddComponent<ParticleSystem>();
        Host.Step();
        Assert.False(particles.enableEmission);
        hero.transform.position = new Vector3(0, -59, 0);
        Host.Step();
        // The hero only needs to touch the platform for one step; he is moved away before the
        // checks.
        hero.transform.position = new Vector3(0, 50, 0);
        Assert.Same(platform.on, sprite.sprite);
        Assert.True(particles.enableEmission);
        Host.Run(30);
        // After 30 seconds the platform has risen from -60 to 167.2779, about 227.28 units, and
        // stopped.
        Assert.Equal(167.2779f, go.transform.position.y);
        Assert.Equal(0, go.rigidbody2D.velocity.y);
        Assert.Same(platform.off, sprite.sprite);
        Assert.False(particles.enableEmission);
    }

    [Fact]
    public void StepsRiseWhenTouchedStayThreeSecondsThenEaseBack()
    {
        RudeBear hero = Hero(0, 0);
        Rudeshift shift = Place("Rudeshift", 10, 0).AddComponent<Rudeshift>();
        shift.gameObject.AddComponent<BoxCollider2D>();
        shift.A = Place("A", 20, 0);
        shift.B = Place("B", 21, 0);
        shift.C = Place("C", 22, 0);
        shift.D = Place("D", 23, 0);
        Host.Step();
        hero.transform.position = new Vector3(10, 0, 0);
        Host.Step();
        hero.transform.position = new Vector3(0, 0, 0);
        Host.Run(2.9f);
        // After 2.9 seconds steps A to D stand at 7, 14, 21 and 25 units, each higher than the one
        // before.
        Assert.Equal(new[] { 7f, 14f, 21f, 25f }, new[] { shift.A, shift.B, shift.C, shift.D }.Select(p => (float)System.Math.Round(p.transform.position.y)));
        Host.Run(3);
        // Three seconds later the last step has eased back to about 0.
        Assert.Equal(0, shift.D.transform.position.y, 1);
    }
}
