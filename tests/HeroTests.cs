/*
 * Covers the hero's controls, the spinning laser that kills him, and his voice lines. Walking sets
 * a speed of 10, and jumping works only from the ground. Vertical flight works only while super
 * input is allowed, and SaiyanOff or disabled input stops it. The laser's beam leaves a corpse
 * where the hero stood and sends him back to his start, and a voice trigger has him type his lines
 * and then hide the text.
 */
using UnityEngine;
using Xunit;

public class HeroTests : SceneTest
{
    [Fact]
    public void WalksJumpsOnlyFromGroundAndFliesOnlyInTheSaiyanForm()
    {
        RudeBear hero = Hero(0, 0);
        // The ground box spans y -1.5 to -0.5, just under the hero at 0.
        Place("Ground", 0, -1).AddComponent<BoxCollider2D>();
        Host.Step();
        Input.SetAxis("Horizontal", -1);
        Host.Step();
        Assert.Equal(-10, hero.rigidbody2D.velocity.x);
        Assert.False(hero.rightface);
        Input.SetAxis("Horizontal", 0);
        Host.Step();
        // Releasing the stick keeps him facing left.
        Assert.False(hero.rightface);
        Input.SetAxis("Jump", 1);
        Host.Step();
        Assert.True(hero.rigidbody2D.velocity.y > 0);
        hero.transform.position = new Vector3(0, 5, 0);
        hero.rigidbody2D.velocity = Vector2.zero;
        Host.Step();
        // This physics adds no gravity, so a zero vertical speed here means the jump pressed in
        // mid-air did nothing.
        Assert.Equal(0, hero.rigidbody2D.velocity.y);
        Input.SetAxis("Jump", 0);
        Input.SetAxis("Vertical", 1);
        Host.Step();
        Assert.Equal(0, hero.rigidbody2D.velocity.y);
        hero.superinputallowed = true;
        Host.Step();
        // With super input allowed, holding up gives him a vertical speed of 10.
        Assert.Equal(10, hero.rigidbody2D.velocity.y);
        hero.SaiyanOff();
        hero.rigidbody2D.velocity = Vector2.zero;
        Host.Step();
        Assert.Equal(0, hero.rigidbody2D.velocity.y);
        hero.inputallowed = false;
        Input.SetAxis("Horizontal", 1);
        Host.Step();
        // With input disabled, the horizontal axis is ignored.
        Assert.Equal(0, hero.rigidbody2D.velocity.x);
    }

    [Fact]
    public void SpinningLaserFriesTheHeroWhoLeavesACorpseAndIsBackAtHisStart()
    {
        RudeBear hero = Hero(0, 0);
        GameObject laser = Place("1", 10, 0);
        laser.AddComponent<Rigidbody2D>().isKinematic = true;
        Place("0", 10, 0).transform.parent = laser.transform;
        GameObject tip = Place("Tip", 11, 0);
        LineRenderer beam = tip.AddComponent<LineRenderer>();
        tip.transform.parent = laser.transform;
        SpinningDeathLaser spinner = laser.AddComponent<SpinningDeathLaser>();
        Host.Step();
        hero.transform.position = new Vector3(20, 0, 0);
        hero.rigidbody2D.velocity = new Vector2(0, 3);
        Host.Step();
        // The laser spins at -50 degrees a second while unlocked.
        Assert.Equal(-50, laser.rigidbody2D.angularVelocity);
        // The beam's end stops about half a unit before the hero's centre at x 20, where the ray
        // meets his collider.
        Assert.Equal(19.5f, beam.GetPosition(1).x, 1);
        GameObject corpse = Host.objects.Find(go => go.name == "Corpse(Clone)");
        Assert.Equal("Corpse", corpse.tag);
        Assert.Equal(20, corpse.transform.position.x);
        // The corpse is left at x 20, and the hero is back at x 0 with no speed.
        Assert.Equal(0, hero.transform.position.x);
        Assert.Equal(0, hero.rigidbody2D.velocity.magnitude);
        spinner.locked = true;
        Host.Run(3);
        Assert.Equal(0, laser.rigidbody2D.angularVelocity);
        // Once locked, the laser stops turning and comes to rest at 45 degrees about z.
        Assert.Equal(Quaternion.Euler(0, 0, 45).z, laser.transform.rotation.z, 3);
    }

    [Fact]
    public void VoiceTriggerHasTheHeroTypeHisLinesThenHidesTheText()
    {
        RudeBear hero = Hero(0, 0);
        TextMesh text = Text("Rudetext");
        text.gameObject.AddComponent<rudetext>();
        hero.Rudetext = text.gameObject;
        hero.lines = new[] { "Not this one.", "", "Where am I?", "What is this place?" };
        Trigger("Voice", 0, 0).AddComponent<voicetrigger>().id = 4;
        // For id 4 only the last two entries are typed; the text is then hidden and textsequence
        // is back at -1.
        Assert.Equal(new[] { "Where am I?", "What is this place?" }, Lines(text, 6));
        Assert.False(text.renderer.enabled);
        Assert.Equal(-1, hero.textsequence);
    }
}
