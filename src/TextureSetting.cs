/*
 * Sets a filter mode on the main texture of every listed material, then anisotropy and mip bias on
 * entries 25 to 28 only.
 */
using UnityEngine;

public class TextureSetting : MonoBehaviour
{
    public Material[] _gameMaterial;
    // Use this for initialization
    void Start()
    {
    }

    void ChangeFilterMode(FilterMode mode, int anisoVal = 0)
    {
        foreach (Material m in _gameMaterial)
        {
            m.mainTexture.filterMode = mode;
        }

        // This loop needs at least 29 materials, each with a main texture, or it throws.
        for (int i = 25; i <= 28; i++)
        {
            _gameMaterial[i].mainTexture.anisoLevel = anisoVal;
            _gameMaterial[i].mainTexture.mipMapBias = 5;
        }
    }
}
