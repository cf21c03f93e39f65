/*
 * Shared base for the scene tests: the constructor resets the static Host and seeds
 * UnityEngine.Random, the static builders create GameObjects carrying the components and public
 * fields each behaviour reads, and the helpers count objects by name, collect typed lines while
 * stepping the loop, and start a GameServer. xUnit makes a new instance for each test, so the
 * reset runs before every test. The assembly attribute keeps tests sequential because Host and its
 * object list are static and shared.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds the few objects it needs and wires their public fields as a scene would, then runs
/// the engine stand-in's loop.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.Reset();
        // A fixed seed makes every UnityEngine.Random draw repeat the same sequence on each run,
        // so assertions that depend on random values stay stable.
        UnityEngine.Random.seed = 7;
    }

    protected static GameObject Place(string name, float x, float y)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    protected static GameObject Body(string name, float x, float y)
    {
        GameObject go = Place(name, x, y);
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<Rigidbody2D>();
        return go;
    }

    protected static GameObject Trigger(string name, float x, float y)
    {
        GameObject go = Place(name, x, y);
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        return go;
    }

    /// <summary>
    /// The tag equals the name, so Prefab("Corpse") is tagged "Corpse"; it is left inactive as a
    /// template for copies.
    /// </summary>
    protected static GameObject Prefab(string name)
    {
        GameObject go = Body(name, 0, 0);
        go.tag = name;
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Body on layer 8 with a Corpse template already wired to its corpse field.
    /// </summary>
    protected static RudeBear Hero(float x, float y)
    {
        GameObject go = Body("RudeBear", x, y);
        go.layer = 8;
        RudeBear hero = go.AddComponent<RudeBear>();
        hero.corpse = Prefab("Corpse");
        return hero;
    }

    protected static TextMesh Text(string name)
    {
        GameObject go = Place(name, 0, 0);
        go.AddComponent<Renderer>();
        return go.AddComponent<TextMesh>();
    }

    protected static Camera MainCamera(GameObject hero, float x, float y)
    {
        GameObject go = Place("Main Camera", x, y);
        go.tag = "MainCamera";
        go.AddComponent<AudioSource>();
        // Camerapan gets the hero object through its RudeBear field; the camera object carries the
        // MainCamera tag and an AudioSource.
        go.AddComponent<Camerapan>().RudeBear = hero;
        return go.AddComponent<Camera>();
    }

    protected static Fairy MakeFairy(float x, float y)
    {
        GameObject go = Place("Fairy", x, y);
        go.layer = 9;
        go.AddComponent<SpriteRenderer>();
        Fairy fairy = go.AddComponent<Fairy>();
        fairy.leftones = new[] { new Sprite(), new Sprite() };
        fairy.rightones = new[] { new Sprite(), new Sprite() };
        // The Hotspot is a separate object parented to the fairy, so it moves with it; Psychofairy
        // starts disabled but has both sprites set.
        fairy.Hotspot = Place("Hotspot", x, y);
        fairy.Hotspot.AddComponent<LineRenderer>();
        fairy.Hotspot.transform.parent = go.transform;
        Psychofairy psycho = go.AddComponent<Psychofairy>();
        psycho.enabled = false;
        psycho.transformed = new Sprite();
        psycho.supertransformed = new Sprite();
        return fairy;
    }

    protected static Wizard MakeWizard(float x, float y)
    {
        // The Wiztext object is created alongside, since WizardTests finds it with
        // FindObjectOfType to read the wizard's lines.
        Text("Wiztext").gameObject.AddComponent<Wiztext>();
        GameObject go = Place("Wizard", x, y);
        go.AddComponent<SpriteRenderer>();
        Wizard wizard = go.AddComponent<Wizard>();
        wizard.floating = new[] { new Sprite() };
        wizard.floatingleft = new[] { new Sprite() };
        wizard.Hotspot = Place("Hotspot", x, y);
        wizard.Hotspot.AddComponent<LineRenderer>();
        wizard.Hotspot.transform.parent = go.transform;
        return wizard;
    }

    protected static int Count(string name)
    {
        return Host.objects.FindAll(go => go.name == name).Count;
    }

    /// <summary>Runs the loop and returns each new text that stood for 10 steps: the lines typed in turn.</summary>
    protected static List<string> Lines(TextMesh text, float seconds)
    {
        List<string> lines = new List<string>();
        string last = text.text, seen = text.text;
        int held = 0;
        // Runs seconds / Time.deltaTime steps, and held counts consecutive steps with unchanged
        // text, so text still being typed keeps resetting it. Example: the text turns to "A" on
        // step 5 and stays; held reaches 10 on step 15 and "A" is added once, because last then
        // equals it. The starting text is never added.
        for (int i = 0; i < seconds / Time.deltaTime; i++)
        {
            Host.Step();
            held = text.text == seen ? held + 1 : 0;
            seen = text.text;
            if (held == 10 && seen != last)
            {
                lines.Add(seen);
                last = seen;
            }
        }
        return lines;
    }

    /// <summary>The game server stand-in on a free loopback port, serving the given corpses.</summary>
    protected static GameServer Server(string corpses, out string url)
    {
        // Port 0 makes the OS pick a free port; the listener is stopped so GameServer can bind
        // that port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        // The corpse text goes into a temp file whose path GameServer receives.
        string file = Path.GetTempFileName();
        File.WriteAllText(file, corpses);
        GameServer server = new GameServer(port, file);
        server.Start();
        url = "http://127.0.0.1:" + port + "/";
        return server;
    }
}
