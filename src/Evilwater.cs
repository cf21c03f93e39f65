/*
 * Simulates a strip of water as a row of spring-connected surface nodes, draws the surface with a
 * line renderer and fills below it with one quad mesh per gap between nodes. Start builds
 * everything through SpawnWater, which sizes the node arrays that Splash, Splish, FixedUpdate and
 * the mesh rebuild all index together. FixedUpdate advances each node's spring, spreads waves to
 * neighbours and, after Rise, lifts the rest height. Update then rebuilds every quad from the
 * current node heights. OnTriggerStay2D pushes bodies inside the trigger upward in proportion to
 * how deep they sit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Evilwater : MonoBehaviour {
    LineRenderer Body;
    /// <summary>
    /// Parallel per-node arrays of length edgecount + 1, all allocated in SpawnWater; index i in
    /// each refers to the same surface node.
    /// </summary>
    float[] xpositions;
    float[] ypositions;
    float[] velocities;
    float[] accelerations;
    /// <summary>
    /// One quad object and one mesh per gap between nodes, so these hold one entry fewer than the
    /// node arrays.
    /// </summary>
    GameObject[] meshobjects;
    Mesh[] meshes;
    public GameObject kludge;
    public GameObject splash;
    public Material mat;
    public GameObject watermesh;
    /// <summary>
    /// Spring tuning set in Start: springconstant pulls each node toward baseheight, damping
    /// opposes its velocity, and spread sets how much height difference passes to each neighbour
    /// per pass.
    /// </summary>
    float springconstant;
    /// <summary>
    /// Rest height of the surface; nodes spring toward it, and it climbs while rise is set.
    /// </summary>
    float baseheight;
    float damping;
    float spread;
    float left;
    float bottom;
    /// <summary>
    /// Multiplier on the rise rate: 5 from Start, and 20 from three seconds after Rise.
    /// </summary>
    float speedmod;
    public bool rise;
    GameObject colliderz;
    void Start () {
        speedmod = 5f;
        springconstant = 0.02f;
        damping = 0.04f;
        spread = 0.05f;
        float top = 341.3f;
        // Top sits one unit above Bottom. Width 34.85 rounds to 35, giving 175 segments and 176
        // nodes about 0.199 apart.
        SpawnWater(219,  34.85f, top + 1, top);
        rise = false;
    }
    void OnTriggerStay2D(Collider2D Hit) {
        // Only bodies with a Rigidbody2D are pushed; anything else inside the trigger is ignored.
        if (Hit.rigidbody2D != null) {
            float adjust = 1.3f;
            if (Hit.gameObject == RudeBear.Bear) {
                adjust = 2.0f;
            }
            // Force applies only below baseheight + 1 and grows linearly with depth plus adjust,
            // scaled by mass so every body gets the same acceleration. Example: 0.5 below the
            // surface with adjust 1.3 gives 0.08 * 1.8 = 0.144, times 800 is about 115 per unit of
            // mass; the bear's larger adjust holds it higher.
            if (Hit.transform.position.y < baseheight + 1) {
                float forceamount = .08f * (baseheight + adjust - Hit.transform.position.y);
                Hit.rigidbody2D.AddForce(new Vector2(0, 800 * forceamount * Hit.rigidbody2D.mass));
            }
        }
    }
    /// <summary>
    /// Sets the velocity of the node nearest xpos outright, replacing its current motion, and tunes
    /// the splash particles; positions outside the first and last node do nothing.
    /// </summary>
    public void Splash (float xpos, float velocity) {
        if (xpos >= xpositions[0] && xpos <= xpositions[xpositions.Length - 1]) {
            xpos -= xpositions[0];
            // Maps xpos linearly onto node indices: with 176 nodes starting at 219 and spanning
            // 34.85, xpos 225.97 is 0.2 of the way, and 175 * 0.2 gives index 35.
            int index = Mathf.RoundToInt((xpositions.Length - 1) * (xpos / (xpositions[xpositions.Length - 1] - xpositions[0])));
            velocities [index] = velocity;
            // Faster impacts give longer-lived, faster particles: lifetime grows linearly with the
            // absolute velocity and start speed with its square root.
            float lifetime = 0.93f + Mathf.Abs(velocity) * 0.07f;
            splash.GetComponent<ParticleSystem>().startSpeed = 9 + 2 * Mathf.Pow(Mathf.Abs(velocity), 1 / 2f);
            splash.GetComponent<ParticleSystem>().startLifetime = lifetime;
        }
    }
    public void Splish(float xpos, float velocity) {
        // The incoming velocity is converted before use. Example: 2 becomes -0.004 - 0.2 = -0.204,
        // giving a lifetime of about 0.944 and a start speed of about 9 + 2 * 0.452 = 9.90.
        velocity = -0.004f - velocity / 10f;
        if (xpos >= xpositions[0] && xpos <= xpositions[xpositions.Length - 1]) {
            xpos -= xpositions[0];
            int index = Mathf.RoundToInt((xpositions.Length - 1) * (xpos / (xpositions[xpositions.Length - 1] - xpositions[0])));
            velocities[index] = velocity;
            float lifetime = 0.93f + Mathf.Abs(velocity) * 0.07f;
            splash.GetComponent<ParticleSystem>().startSpeed = 9 + 2 * Mathf.Pow(Mathf.Abs(velocity), 1 / 2f);
            splash.GetComponent<ParticleSystem>().startLifetime = lifetime;
        }
    }
    /// <summary>
    /// Builds the trigger, the line renderer, the node arrays, the quad meshes and the child
    /// detector; it must run before any other method here touches the arrays.
    /// </summary>
    public void SpawnWater (float Left, float Width, float Top, float Bottom) {
        gameObject.AddComponent<BoxCollider2D>();
        // The trigger spans vertically from Bottom up to 403.2856 and horizontally over the
        // water's width.
        gameObject.GetComponent<BoxCollider2D>().center = new Vector2(Left + Width / 2, (403.2856f + Bottom) / 2);
        gameObject.GetComponent<BoxCollider2D>().size = new Vector2(Width, 403.2856f - Bottom);
        gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
        left = Left;
        // Five segments per rounded unit of width.
        int edgecount = Mathf.RoundToInt(Width) * 5;
        Body = gameObject.AddComponent<LineRenderer>();
        Body.material = mat;
        Body.SetVertexCount(edgecount + 1);
        Body.SetWidth(0.05f, 0.05f);
        xpositions = new float[edgecount + 1];
        ypositions = new float[edgecount + 1];
        velocities = new float[edgecount + 1];
        accelerations = new float[edgecount + 1];
        baseheight = Top;
        bottom = Bottom;
        meshobjects = new GameObject[edgecount];
        meshes = new Mesh[edgecount];
        for (int i = 0; i < edgecount; i++) {
            meshes[i] = new Mesh();
            Vector3[] verts = new Vector3[4];
            // Each quad's vertices go top-left, top-right, bottom-left, bottom-right; triangles
            // 0,1,3 and 3,2,0 cover that rectangle.
            verts[0] = new Vector3(Left + Width * i / edgecount, Top , 0);
            verts[1] = new Vector3(Left + Width * (i + 1) / edgecount, Top , 0);
            verts[2] = new Vector3(Left + Width * i / edgecount, Bottom , 0);
            verts[3] = new Vector3(Left + Width * (i + 1) / edgecount, Bottom , 0);
            Vector2[] uvs = new Vector2[4];
            uvs[0] = new Vector2(0, 0);
            uvs[1] = new Vector2(1, 0);
            uvs[2] = new Vector2(0, 1);
            uvs[3] = new Vector2(1, 1);
            int[] tris = new int[6] { 0, 1, 3, 3, 2, 0 };
            meshes[i].vertices = verts;
            meshes[i].uv = uvs;
            meshes[i].triangles = tris;
            meshobjects[i] = Instantiate(watermesh, Vector3.zero, Quaternion.identity) as GameObject;
            meshobjects[i].GetComponent<MeshFilter>().mesh = meshes[i];
            meshobjects[i].transform.parent = transform;
        }
        // All nodes start at rest on Top.
        for (int i = 0; i < edgecount + 1; i++) {
            ypositions[i] = Top;
            xpositions[i] = Left + Width * i / edgecount;
            Body.SetPosition(i, new Vector3(xpositions[i], Top, 0.1f));
            accelerations[i] = 0;
            velocities[i] = 0;
        }
        // A child trigger one unit tall, centred 1.5 below Top across the full width, carries the
        // WaterDetector and is raised along with the surface during a rise.
        colliderz = new GameObject();
        colliderz.AddComponent<BoxCollider2D>();
        colliderz.transform.parent = transform;
        colliderz.transform.position = new Vector3(Left + Width / 2f, Top -1.5f, 0);
        colliderz.transform.localScale = new Vector3(Width, 1, 1);
        colliderz.GetComponent<BoxCollider2D>().isTrigger = true;
        colliderz.AddComponent<WaterDetector>();
    }
    void UpdateMeshez() {
        for (int i = 0; i < meshes.Length; i++) {
            Vector3[] verts = new Vector3[4];
            verts[0] = new Vector3(xpositions[i], ypositions[i], 0);
            verts[1] = new Vector3(xpositions[i + 1], ypositions[i + 1], 0);
            verts[2] = new Vector3(xpositions[i], 341.3f, 0);
            verts[3] = new Vector3(xpositions[i + 1], 341.3f, 0);
            meshes[i].vertices = verts;
            Transform watertrans = meshobjects[i].transform;
            watertrans.position += new Vector3(meshobjects[i].transform.position.x, meshobjects[i].transform.position.y + 1/10000f, meshobjects[i].transform.position.z);

        }
    }
    /// <summary>
    /// Destroys and recreates every quad mesh and mesh object, one per gap between nodes, so the
    /// filled area follows the current node heights; each quad's bottom edge is fixed at 341.3.
    /// </summary>
    void UpdateMeshes() {
        foreach (Mesh m in meshes) {
            Destroy(m);
        }
        foreach (GameObject o in meshobjects) {
            Destroy(o);
        }
        int edgecount = xpositions.Length - 1;
        meshobjects = new GameObject[edgecount];
        meshes = new Mesh[edgecount];
        for (int i = 0; i < edgecount; i++) {
            meshes[i] = new Mesh();
            Vector3[] verts = new Vector3[4];
            verts[0] = new Vector3(xpositions[i], ypositions[i], 0);
            verts[1] = new Vector3(xpositions[i + 1], ypositions[i + 1], 0);
            verts[2] = new Vector3(xpositions[i], 341.3f, 0);
            verts[3] = new Vector3(xpositions[i + 1], 341.3f, 0);
            Vector2[] uvs = new Vector2[4];
            uvs[0] = new Vector2(0, 0);
            uvs[1] = new Vector2(1, 0);
            uvs[2] = new Vector2(0, 1);
            uvs[3] = new Vector2(1, 1);
            int[] tris = new int[6] { 0, 1, 3, 3, 2, 0 };
            meshes[i].vertices = verts;
            meshes[i].uv = uvs;
            meshes[i].triangles = tris;
            meshobjects[i] = Instantiate(watermesh, Vector3.zero, Quaternion.identity) as GameObject;
            meshobjects[i].GetComponent<MeshFilter>().mesh = meshes[i];
            meshobjects[i].transform.parent = transform;
        }
    }
    /// <summary>
    /// The fill is rebuilt every rendered frame from the heights FixedUpdate last produced.
    /// </summary>
    void Update (){
        UpdateMeshes();
    }
    /// <summary>
    /// Starts the rise at speedmod 5; the coroutine switches to the faster rate three seconds
    /// later.
    /// </summary>
    public void Rise() {
        rise = true;
        StartCoroutine(risefast());
    }
    IEnumerator risefast() {
        yield return new WaitForSeconds(3f);
        speedmod = 20;
    }
    void FixedUpdate () {
        if (rise) {
            // Each node is lifted 0.1 directly, while baseheight and the child trigger rise by
            // vlevel once per node. So per fixed step the rest height climbs 176 * 0.00002 * 5 =
            // 0.0176, or 0.0704 once speedmod is 20.
            for (int i = 0; i < xpositions.Length; i++) {
                ypositions[i] += .1f;
                float vlevel = .00002f;
                vlevel *= speedmod;
                baseheight += vlevel;
                colliderz.transform.position += new Vector3(0, vlevel, 0);
            }
            // The rise ends once the rest height reaches 440.
            if (baseheight >= 440) {
                rise = false;
            }
        }
        // Damped spring per node: acceleration is -(springconstant * displacement + damping *
        // velocity), and position advances with the old velocity before velocity is updated.
        // Example: a still node 1 above rest gets acceleration -0.02, keeps its height this step
        // and drops 0.02 the next.
        for (int i = 0; i < xpositions.Length; i++) {
            float xforce = springconstant * (ypositions[i] - baseheight) + velocities[i] * damping;
            accelerations[i] = -xforce;
            ypositions[i] += velocities[i];
            velocities[i] += accelerations[i];
            Body.SetPosition(i, new Vector3(xpositions[i], ypositions[i], 0.1f));
        }
        float[] leftdeltas = new float[xpositions.Length];
        float[] rightdeltas = new float[xpositions.Length];
        // Eight passes spread height differences to both neighbours. Each pass adds the deltas to
        // neighbour velocities at once but applies them to heights only after the whole row is
        // measured, so all of one pass's deltas come from the same heights. Example: a node 1
        // above two flat neighbours sends 0.05 to each.
        for (int j = 0; j < 8; j++) {
            for (int i = 0; i < xpositions.Length; i++) {
                if (i > 0) {
                    leftdeltas[i] = spread * (ypositions[i] - (ypositions[i - 1]));
                    velocities[i - 1] += leftdeltas[i];
                }
                if (i < xpositions.Length - 1) {
                    rightdeltas[i] = spread * (ypositions[i] - (ypositions[i + 1]));
                    velocities[i + 1] += rightdeltas[i];
                }
            }
            for (int i = 0; i < xpositions.Length; i++) {
                if (i > 0)
                    ypositions[i - 1] += leftdeltas[i];
                if (i < xpositions.Length - 1)
                    ypositions[i + 1] += rightdeltas[i];
            }
        }
    }
}
