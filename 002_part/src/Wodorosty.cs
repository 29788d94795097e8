/*
 * Animates a grid mesh every frame. Each vertex's z is set from Perlin noise sampled at its
 * world-shifted x and y, scrolling over time, and each row is then lowered by its row index.
 */
using UnityEngine;

public class Wodorosty : MonoBehaviour
{
    private Mesh myMesh;
    private Vector3[] vertices;

    [Range(0.1f, 20f)]
    public float heightScale = 5f;

    [Range(0.1f, 40f)]
    public float detailScale = 5f;

    public float wavesSpeed = 5f;

    // Use this for initialization
    void Start()
    {
        // Each instance gets its own offsets so neighbours do not move in step: height grows by 0
        // to 3, detail shifts by up to 3 either way, and speed grows by 0 to 1.
        heightScale = heightScale + Random.Range(0f, 3f);
        detailScale = detailScale + Random.Range(-3f, 3f);
        wavesSpeed = wavesSpeed + Random.Range(0f, 1f);
    }

    // Update is called once per frame
    void Update()
    {
        GenerateWave();
    }

    void GenerateWave()
    {
        myMesh = GetComponent<MeshFilter>().mesh;
        // Changes to this array reach the mesh only when it is assigned back below.
        vertices = myMesh.vertices;

        int vertexIndex = 0;
        int row = 0;
        // Walks the first 121 vertices as an 11×11 grid, so the mesh must have at least that many.
        for (int i = 0; i < 11; i++)
        {
            for (int j = 0; j < 11; j++)
            {
                CalculationMethod(vertexIndex, row);
                vertexIndex++;
            }
            row++;
        }

        myMesh.vertices = vertices;
        myMesh.RecalculateBounds();
        myMesh.RecalculateNormals();
    }

    void CalculationMethod(int vertexIndex, int row)
    {
        float myheightScale = heightScale;

        // The first seven vertices get zero noise height, so only the row offset moves them.
        if (vertexIndex < 7)
        {
            myheightScale = 0f;
        }

        // A larger wavesSpeed divides time more, so the noise scrolls more slowly.
        vertices[vertexIndex].z = Mathf.PerlinNoise(Time.time / wavesSpeed + (vertices[vertexIndex].x + transform.position.x) / detailScale, Time.time / wavesSpeed + (vertices[vertexIndex].y + transform.position.y) / detailScale) * myheightScale;
        // Each row of 11 sits one unit lower in z; vertex 30 is in row 2, so its z is its noise
        // value minus 2.
        vertices[vertexIndex].z -= row;
    }
}
