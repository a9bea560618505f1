/*
 * On Awake, sets the main texture scale of every assigned material to one on both axes.
 */
using UnityEngine;

public class MaterialUVModifier : MonoBehaviour
{
    public Material[] materials;

    void Awake()
    {
        float scale = 1;

        foreach(var material in this.materials)
        {
            material.mainTextureScale  = Vector2.one * scale;
        }
    }

    void Update()
    {
    }
}
