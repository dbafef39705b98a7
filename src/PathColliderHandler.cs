/*
 * Keeps the MeshCollider and this component off until the object's renderer becomes visible to a
 * camera, and turns both off again when it is hidden.
 */
using UnityEngine;

public class PathColliderHandler : MonoBehaviour
{
    Collider mMeshCollider;

    void Start ()
    {
        mMeshCollider = GetComponent <MeshCollider> ();
        mMeshCollider.enabled = false;
    }
    void OnBecameVisible ()
    {
        mMeshCollider.enabled = true;
        enabled = true;
    }
    void OnBecameInvisible ()
    {
        mMeshCollider.enabled = false;
        enabled = false;
    }
}
