using UnityEngine;

[System.Serializable]
public class VertexPaintObject : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Writes the serialized colors into the shared mesh, so every object using that mesh gets
        // them. The array length must match the vertex count.
        MeshFilter mf = transform.gameObject.GetComponent("MeshFilter") as MeshFilter;

        var mesh = mf.sharedMesh;
        mesh.colors = VertexColor;
    }

    // Update is called once per frame
    void Update()
    {

    }
    [SerializeField]
    public Color[] VertexColor;
}
