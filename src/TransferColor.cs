/*
 * Gives each Image its own copy of its material, with the image color set in _Color1, and destroys
 * that copy along with the component.
 */
using UnityEngine;
using UnityEngine.UI;

public class TransferColor : MonoBehaviour {

    Material material;
    Image image;

    void Start() {
        image = GetComponent<Image>();
        material = Instantiate(image.material);
        material.SetColor("_Color1", image.color);
        image.material = material;
    }

    void OnDestroy() {
        Destroy(material);
    }
}
