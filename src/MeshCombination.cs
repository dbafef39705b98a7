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
        // One slot fewer than the filters found, since this object's own MeshFilter, the first
        // found, takes the result and is not combined.
        CombineInstance[] mCombine = new CombineInstance[mFilter.Length - 1];

        int i = 0;
        for (int j = 1; j < mFilter.Length; j++)
        {
            if (mFilter [j].sharedMesh == null)
                continue;

            mCombine [i].mesh = mFilter [j].sharedMesh;
            // Each child's placement relative to this object is baked into the single mesh.
            mCombine [i].transform = transform.worldToLocalMatrix * mFilter [j].transform.localToWorldMatrix;
            // Hidden so the piece is not drawn twice.
            mFilter [j].renderer.enabled = false;
            i++;
        }

        GetComponent <MeshFilter> ().mesh = new Mesh ();
        GetComponent <MeshFilter> ().mesh.CombineMeshes (mCombine);
        GetComponent <MeshFilter> ().mesh.Optimize ();
        if (mFilter.Length > 1)
            renderer.material = mFilter [1].renderer.sharedMaterial;
    }
}
