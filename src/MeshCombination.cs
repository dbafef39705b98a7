using UnityEngine;

[RequireComponent (typeof(MeshFilter))]
[RequireComponent (typeof(MeshRenderer))]
public class MeshCombination : MonoBehaviour
{
    void Start ()
    {
        CombineMesh ();
    }

    void CombineMesh ()
    {
        MeshFilter[] mFilter = GetComponentsInChildren <MeshFilter> ();
        // One slot fewer than the filters found, since the result includes this object's own
        // MeshFilter.
        CombineInstance[] mCombine = new CombineInstance[mFilter.Length - 1];

        int i = 0;
        for (int j = 0; j < mFilter.Length; j++)
        {
            if (mFilter [j].sharedMesh == null)
                continue;

            mCombine [i].mesh = mFilter [j].sharedMesh;
            // World matrices bake each child's placement into the single mesh.
            mCombine [i].transform = mFilter [j].transform.localToWorldMatrix;
            // Hidden so the piece is not drawn twice.
            mFilter [j].renderer.enabled = false;
            i++;
        }

        GetComponent <MeshFilter> ().mesh = new Mesh ();
        GetComponent <MeshFilter> ().mesh.CombineMeshes (mCombine);
        GetComponent <MeshFilter> ().mesh.Optimize ();
        renderer.material = mFilter [1].renderer.sharedMaterial;
    }
}
