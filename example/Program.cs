// The start: Unity is the host that loads a scene and calls the scripts; it does not run here, so this
// program plays its part. It builds the game's opening in code, walks the hero right through the input
// stand-in once the fairy's intro is over, runs the loop for a fixed time, and prints each line that a
// TextMesh shows and the corpses loaded from the game server stand-in at the address in its argument.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.WriteLine("usage: dotnet run --project example -- SERVER_URL (the game server stand-in's address)");
            return;
        }
        Host.Reset();
        GameObject corpse = new GameObject("Corpse");
        corpse.tag = "Corpse";
        corpse.AddComponent<BoxCollider2D>();
        corpse.AddComponent<PolygonCollider2D>();
        corpse.AddComponent<Rigidbody2D>();
        corpse.AddComponent<CorpseCollider>();
        corpse.SetActive(false);

        GameObject bear = Place(new GameObject("RudeBear"), 0, 0);
        bear.layer = 8;
        bear.AddComponent<BoxCollider2D>();
        bear.AddComponent<Rigidbody2D>();
        RudeBear rude = bear.AddComponent<RudeBear>();
        rude.corpse = corpse;
        rude.lines = new string[0];
        rude.Rudetext = Text("Rudetext", 0, 2);
        rude.Rudetext.AddComponent<rudetext>();

        GameObject camera = Place(new GameObject("Main Camera"), 0, 0);
        camera.transform.position += new Vector3(0, 0, -10);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<Camerapan>().RudeBear = bear;

        GameObject fairytext = Text("Fairytext", -3, 4);
        fairytext.AddComponent<Fairytext>();
        GameObject fairyobject = Place(new GameObject("Fairy"), -3, 2);
        fairyobject.layer = 9;
        fairyobject.AddComponent<SpriteRenderer>();
        Fairy fairy = fairyobject.AddComponent<Fairy>();
        fairy.leftones = new Sprite[] { new Sprite() };
        fairy.rightones = new Sprite[] { new Sprite() };
        fairy.Hotspot = Place(new GameObject("Hotspot"), -3, 2);
        fairy.Hotspot.AddComponent<LineRenderer>();
        fairy.Hotspot.transform.parent = fairyobject.transform;
        Psychofairy psycho = fairyobject.AddComponent<Psychofairy>();
        psycho.Text = fairytext;
        psycho.enabled = false;

        GameObject crypt = Place(new GameObject("Crypt"), 0, 0);
        crypt.transform.localScale = new Vector3(4, 4, 1);
        crypt.AddComponent<BoxCollider2D>().isTrigger = true;
        crypt.AddComponent<Firsttrigger>().Crypttext = Text("Crypttext", 0, 4);

        GameObject guard = Place(new GameObject("GateGuard"), 40, 0);
        DisplayText display = guard.AddComponent<DisplayText>();
        display.Text = Text("Guardtext", 40, 3);
        display.Gate = Place(new GameObject("Gate"), 45, -6);

        Manager manager = new GameObject("Manager").AddComponent<Manager>();
        manager.url = args[0];
        manager.corpse = corpse;

        Dictionary<TextMesh, string> shown = new Dictionary<TextMesh, string>();
        Dictionary<TextMesh, int> held = new Dictionary<TextMesh, int>();
        for (int step = 0; step < 2500; step++)
        {
            Input.SetAxis("Horizontal", fairy.start || bear.transform.position.x >= 38 ? 0 : 1);
            Host.Step();
            foreach (GameObject go in Host.objects)
            {
                TextMesh text = go.GetComponent<TextMesh>();
                if (text == null) continue;
                held[text] = shown.ContainsKey(text) && shown[text] == text.text ? held[text] + 1 : 0;
                shown[text] = text.text;
                // A line is whole once it has stood for 10 steps.
                if (held[text] == 10 && text.text != "") Console.WriteLine(go.name + ": " + text.text.Replace("\n", " "));
            }
        }
        List<GameObject> corpses = Host.objects.FindAll(go => go.name == "Corpse(Clone)");
        Console.WriteLine("Corpses loaded: " + corpses.Count);
        foreach (GameObject go in corpses) Console.WriteLine("Corpse at " + go.transform.position);
    }

    static GameObject Place(GameObject go, float x, float y)
    {
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Text(string name, float x, float y)
    {
        GameObject go = Place(new GameObject(name), x, y);
        go.AddComponent<TextMesh>();
        go.AddComponent<Renderer>();
        return go;
    }
}
