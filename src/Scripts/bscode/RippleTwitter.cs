using UnityEngine;

public class RippleTwitter : MonoBehaviour
{

    Vector3[] verts;
    Vector3[] oVerts;
    Vector3[] norms;
    Mesh mesh;
    CanvasRenderer r;
    public float frequencey = 4;
    public float amplitude = 0.1f;
    public float speed = -3;
    public int xOffset;
    public int yOffset;
    [SerializeField]
    bool ripple = true;
    [SerializeField]
    bool yIs3d;
    [SerializeField]
    float specialOffsetX = -3f;
    [SerializeField]
    float specialOffsetY = 1f;
    bool rippleOff;
    public GameObject player;

    // Use this for initialization
    void Start()
    {
        mesh = GetComponent<MeshFilter>().mesh;
        verts = mesh.vertices;
        // mesh.vertices returns a copy, so oVerts keeps the undisturbed shape for restoring when
        // ripple is turned off.
        oVerts = mesh.vertices;
        norms = mesh.normals;
        
    }

    // Update is called once per frame
    void Update()
    {
        if (ripple == true)
        {
            if (rippleOff == true)
            {
                rippleOff = false;
            }
            ripples();
        }
        else if (ripple == false && rippleOff == false)
        {
            // rippleOff makes the restore happen once instead of every frame.
            rippleOff = true;
            mesh.vertices = oVerts;
        }
    }

    void ripples()
    {
        for (int i = 0, c = verts.Length; i < c; i++)
        {
            if (yIs3d == true)//if its 3d y will change the most
            {
                // Only y is overwritten while x and z keep their original values, so each frame
                // starts fresh and the height stays within plus or minus amplitude.
                verts[i].y = Mathf.Sin(Mathf.Pow((verts[i].x) * frequencey, 2) + Mathf.Pow((verts[i].z) * frequencey, 2) + Time.time * speed) * amplitude;
            }
            else if (yIs3d == false)//ifits false z will be the one that changes to make it appear as if its 3D
            {
                verts[i].z = Mathf.Sin(Mathf.Pow((verts[i].x + xOffset) * frequencey, 2) + Mathf.Pow((verts[i].y + yOffset) * frequencey, 2) + Time.time * speed) * amplitude;
            }

        }        

        mesh.vertices = verts;
    }

}
