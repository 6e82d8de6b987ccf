/*
 * Fades an Image's shader colour alpha up and down on a private copy of its material, leaving
 * other Images that share the material unchanged. Awake makes the copy and OnEnable restarts from
 * transparent. Update then ramps alpha by blinkRate per second, reversing once it passes 1 or
 * drops below 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageBlinkerScript : MonoBehaviour
{
    public Color color;
    private Image image;
    public float blinkRate;
    private float currentAlpha;

    private int toggleFactor;


    #region Unity Lifecycle Methods

    private void Awake()
    {
        image = GetComponent<Image>();

        Material imageMat = Instantiate(image.material);

        image.material = imageMat;
        image.material.SetColor("_Color1", color);
    }

    private void OnEnable()
    {
        currentAlpha = 0.0f;
        toggleFactor = 1;
        image.material.SetColor("_Color1", new Color(color.r, color.g, color.b, 0));
    }

    private void Update()
    {
        if (gameObject.activeSelf)
        {
            UpdateAlpha();
        }
    }

    #endregion


    private void UpdateAlpha()
    {
        currentAlpha += toggleFactor * Time.deltaTime * blinkRate;

        image.material.SetColor("_Color1", new Color(color.r, color.g, color.b, currentAlpha));

        // The direction flips only after overshooting, so alpha briefly leaves 0 to 1; for
        // example, 0.98 plus 0.05 gives 1.03 before it falls.
        if (currentAlpha > 1)
        {
            toggleFactor = -1;
        }
        else if (currentAlpha < 0)
        {
            toggleFactor = 1;
        }
    }
}
