/* 
 * CameraWindowScript.cs
 * 
 * An optional script for a Unity camera that will adjust the camera rect
 * and shake the camera on request.
 */

using UnityEngine;
using System.Collections;

public class CameraWindowScript : MonoBehaviour
{
	public Camera mainCamera;

	/// <summary>
	/// Height is derived from width, e.g. 1080 pixels wide at aspect 1.5 gives 720. Needs
	/// mainCamera assigned.
	/// </summary>
	void Start(){
		Rect rect = new Rect();
		rect.width = Screen.width;
		rect.height = Screen.width / mainCamera.aspect;
		mainCamera.pixelRect = rect;
	}

	/// Transform of the camera to shake. Grabs the gameObject's transform
	/// if null.
	public Transform cameraTransform;
	
	Vector3 originalPosition;
	
	/// <summary>
	/// Awake runs before OnEnable, so the transform is resolved before OnEnable reads its position.
	/// </summary>
	void Awake() {
		if (cameraTransform == null) {
			cameraTransform = GetComponent(typeof(Transform)) as Transform;
		}
	}
	
	void OnEnable() {
		// Every shake returns here, and the rest position is re-captured only when the component
		// is enabled.
		originalPosition = cameraTransform.localPosition;
	}
	
public void ShakeCamera(float amount) {
    ShakeCamera(amount, 0.2f); // Default duration to 0.2 seconds
}

/// <summary>
/// Each call starts its own coroutine, so overlapping shakes all write the same transform.
/// </summary>
public void ShakeCamera(float amount, float duration) {
    StartCoroutine(ShakeCameraCoroutine(amount, duration));
}

private IEnumerator ShakeCameraCoroutine(float amount, float duration) {
    // Amount lost per second, e.g. 0.5 over 0.2 seconds gives 2.5.
    float dampeningFactor = amount / duration; // Dampening factor based on amount and duration
    while (duration > 0) {
        Vector2 randomCirclePosition = UnityEngine.Random.insideUnitCircle.normalized;
        Vector3 randomSlide = new Vector3(randomCirclePosition.x, randomCirclePosition.y, 0);
        
        // The direction is normalized, so the offset has length amount rather than a random
        // length. Alternate frames put the camera back at rest.
        cameraTransform.localPosition = originalPosition + randomSlide * amount;

        // Wait for the next frame to check again
        yield return new WaitForSeconds(Time.deltaTime);
        duration -= Time.deltaTime;

        // Dampen the shake effect over time
        amount -= dampeningFactor * Time.deltaTime;

        // Reset the camera position
        cameraTransform.localPosition = originalPosition;

        // Wait for the next frame to allow movement
        yield return new WaitForSeconds(Time.deltaTime);
        duration -= Time.deltaTime;
    }
}
}
