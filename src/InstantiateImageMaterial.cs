/*
 * Gives this Image its own copy of its material on Awake, so later material changes don't reach
 * other Images.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstantiateImageMaterial : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        Image image = GetComponent<Image>();

        Material imageMat = Instantiate(image.material);

        image.material = imageMat;
    }
}
