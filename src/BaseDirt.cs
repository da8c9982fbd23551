/*
 * Stores a per-vertex dirt level in the red channel of a mesh's vertex colours. Awake takes the
 * MeshFilter's mesh, a copy owned by this object, and blacks out every vertex. Setting the public
 * dirt flag makes the next Update add one random dirt step and clear the flag.
 */
using UnityEngine;

public class BaseDirt : MonoBehaviour {

    private Mesh sourceMesh_;
    public bool dirt;

    void Awake()
    {
        sourceMesh_ = GetComponent<MeshFilter>().mesh;
        // Gives the mesh one colour per vertex, which Dirt and FullDirt need because they read
        // colors[i] for every vertex.
        Clean();
    }

    void Update()
    {
        if (dirt)
        {
            Dirt();
            dirt = false;
        }
    }

    public void FullDirt()
    {
        Vector3[] vertices = sourceMesh_.vertices;

        Color[] newColors = new Color[vertices.Length];

        for (int i = 0; i < vertices.Length; ++i)
        {
            float brightness = sourceMesh_.colors[i].r;
            brightness += 1;
            newColors[i] = new Color(brightness, 0f, 0f);
        }

        sourceMesh_.colors = newColors;
    }

    public void Dirt()
    {
        Vector3[] vertices = sourceMesh_.vertices;

        Color[] newColors = new Color[vertices.Length];

        for (int i = 0; i < vertices.Length; ++i)
        {
            float brightness = sourceMesh_.colors[i].r;
            brightness += Random.Range(0f, 1f);
            if (brightness > 1) brightness = 1;
            newColors[i] = new Color(brightness, 0f, 0f);
        }

        sourceMesh_.colors = newColors;
    }

    public void Clean()
    {
        Vector3[] vertices = sourceMesh_.vertices;
        Color[] newColors = new Color[vertices.Length];

        for (int i = 0; i < vertices.Length; ++i)
        {
            newColors[i] = new Color(0f, 0f, 0f);
        }

        sourceMesh_.colors = newColors;
    }
}
