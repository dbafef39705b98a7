/*
 * Fits this object to the screen by scaling its authored position and size from a 1024 by 768
 * layout, so x 512 becomes 1024 on a 2048-pixel-wide screen. With scale set, it uses unit size and
 * starts hidden.
 */
using UnityEngine;

public class ScaleBlinkDoor : MonoBehaviour
{

    public bool scale = false;
    // Use this for initialization
    void Start()
    {
        transform.position = new Vector3(transform.position.x * Screen.width / 1024f, transform.position.y * Screen.height / 768f, transform.position.z);
        if (!scale)
        {
            transform.localScale = new Vector3(10.24f * Screen.width / 1024f, 5.12f * Screen.height / 768f, 1);
        }
        else
        {
            transform.localScale = new Vector3(1f * Screen.width / 1024f, 1f * Screen.height / 768f, 1);
            this.gameObject.SetActive(false);
        }
    }
}
