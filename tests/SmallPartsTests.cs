/*
 * Checks small behaviours one at a time: Darkness sets light intensity from the hero's height,
 * Bricks scales its texture from the object's size, CorpseCollider chooses a collider by height,
 * and smallhit plays its sound.
 */
using UnityEngine;
using Xunit;

public class SmallPartsTests : SceneTest
{
    [Fact]
    public void DarknessFollowsTheHerosHeightAndFlickersHighUp()
    {
        RudeBear hero = Hero(0, 100);
        Light light = Place("Light", 0, 0).AddComponent<Light>();
        light.gameObject.AddComponent<Darkness>();
        Host.Run(0.1f);
        Assert.Equal(0.36f, light.intensity);
        hero.transform.position = new Vector3(0, 231, 0);
        Host.Run(0.1f);
        Assert.Equal(0.21f, light.intensity, 4);
        hero.transform.position = new Vector3(0, 300, 0);
        // At height 300 the intensity changes between steps, so each of 100 steps is sampled, and
        // both 0.06 and 0.36 must appear among the values.
        var seen = new System.Collections.Generic.HashSet<float>();
        for (int i = 0; i < 100; i++)
        {
            Host.Step();
            seen.Add(light.intensity);
        }
        Assert.Contains(0.06f, seen);
        Assert.Contains(0.36f, seen);
    }

    [Fact]
    public void BricksTileTheirTextureOncePerFourUnits()
    {
        GameObject wall = Place("Bricks", 0, 0);
        wall.transform.localScale = new Vector3(13, 7, 1);
        wall.AddComponent<Renderer>();
        wall.AddComponent<Bricks>();
        Host.Step();
        // The expected (3, 2) is 13 / 4 = 3.25 and 7 / 4 = 1.75, each rounded to the nearest whole
        // number.
        Assert.Equal(new Vector2(3, 2), wall.renderer.material.mainTextureScale);
    }

    [Fact]
    public void CorpsesBelowMinusOneUseTheBoxColliderAndOthersThePolygon()
    {
        GameObject corpse = Prefab("Corpse");
        corpse.AddComponent<PolygonCollider2D>();
        corpse.AddComponent<CorpseCollider>();
        // Two copies of one template sit on either side of -1, at y -5 and y 3, and a single Step
        // lets CorpseCollider choose for each.
        GameObject low = (GameObject)Object.Instantiate(corpse, new Vector3(0, -5, 0), Quaternion.identity);
        GameObject high = (GameObject)Object.Instantiate(corpse, new Vector3(0, 3, 0), Quaternion.identity);
        Host.Step();
        Assert.True(low.GetComponent<BoxCollider2D>().enabled);
        Assert.False(low.GetComponent<PolygonCollider2D>().enabled);
        Assert.False(high.GetComponent<BoxCollider2D>().enabled);
        Assert.True(high.GetComponent<PolygonCollider2D>().enabled);
    }

    [Fact]
    public void SmallHitPlaysItsSound()
    {
        GameObject go = Place("Hit", 0, 0);
        AudioSource audio = go.AddComponent<AudioSource>();
        // Asserted right after Go with no Step, so Go has to start playback itself.
        go.AddComponent<smallhit>().Go();
        Assert.True(audio.isPlaying);
    }
}
