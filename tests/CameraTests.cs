/*
 * Checks the camera's dead zone: with the hero close to its start at (5, 2) and size 20 it stays
 * put for a second. Once the hero jumps to (30, 10) it pans to within 1.5 units of him and its
 * size settles near 11.505. After that it stops, so a further 5-unit step leaves its x unchanged
 * for a second.
 */
using UnityEngine;
using Xunit;

public class CameraTests : SceneTest
{
    [Fact]
    public void CameraWaitsInItsDeadZoneThenPansToTheHeroAndStops()
    {
        RudeBear hero = Hero(0, 0);
        Camera camera = MainCamera(hero.gameObject, 5, 2);
        camera.orthographicSize = 20;
        Host.Run(1);
        Assert.Equal(new Vector2(5, 2), (Vector2)camera.transform.position);
        hero.transform.position = new Vector3(30, 10, 0);
        Host.Run(5);
        Vector3 stopped = camera.transform.position;
        Assert.True(Vector2.Distance(stopped, hero.transform.position) < 1.5f);
        Assert.Equal(11.505f, camera.orthographicSize, 3);
        hero.transform.position = new Vector3(35, 10, 0);
        Host.Run(1);
        Assert.Equal(stopped.x, camera.transform.position.x);
    }
}
