using UnityEngine;

/// <summary>
/// GameBoard script.
/// This script is used to scale the gameboard (which is a quadragle with the board image) 
/// so that the main gameboard image fills the width of the screen. 
/// </summary>
public class GameBoardScript : MonoBehaviour {

	public Camera mainCamera;

	void Start () {

		//Get the transform of the gameboard quad
		Transform boardQuadTransform = GetComponent<Transform> ();

		//Get the renderer of the gameboard quad
		SpriteRenderer boardQuadRenderer = GetComponentInChildren<SpriteRenderer> ();

		//Calculate the camera view width and height
		float camHeight = 2 * mainCamera.orthographicSize;
		// Requires an orthographic camera, since orthographicSize is half the view height.
		float camWidth = camHeight * mainCamera.aspect;

		//Get the width and height of the gameboard image sprite 
		float boardSpriteWidth, boardSpriteHeight;
		boardSpriteWidth = boardQuadRenderer.sprite.bounds.size.x;
		boardSpriteHeight = boardQuadRenderer.sprite.bounds.size.y;
		
		// Calculates the scaling required to fit the camera width for x and y 
		float scaleToFitX = camWidth / (1.01f * boardSpriteWidth);
		// Both axes are divided by the camera width, so the board's height matches the screen
		// width, not the screen height.
		float scaleToFitY = camWidth / (1.01f * boardSpriteHeight);

		//Assign the scale as 1.01x correct in both axes
		boardQuadTransform.localScale = new Vector3 (scaleToFitX, scaleToFitY, 1);
	}

}
