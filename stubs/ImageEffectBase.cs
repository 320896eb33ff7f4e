// Stand-in of the engine maker's standard-assets ImageEffectBase, written from its two callers
// (EdgeDetectEffect, SepiaToneEffect): the shader to draw with and the material made from it once.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
    public Shader shader;
    Material madeMaterial;

    protected Material material
    {
        get
        {
            if (madeMaterial == null)
            {
                madeMaterial = new Material(shader);
            }
            return madeMaterial;
        }
    }
}
