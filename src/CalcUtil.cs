/*
 * Computes a block scale from the orthographic camera's visible width, storing each size's value
 * in static fields after first use. GetBlockScalingFactor picks the size, calls
 * CalculateBlockScale once, then returns the stored value.
 */
using UnityEngine;

public class CalcUtil {

	public static Camera mainCamera;

	public enum BLOCK_SIZE_TYPE { UNDEFINED, STANDARD_8X8, STANDARD_5X5 }
	private static float scaleFactorStd8x8;
	private static float scaleFactorStd5x5;

	private static bool hasCalcScaleFactorStd8x8 = false;
	private static bool hasCalcScaleFactorStd5x5 = false; 

	private static int numberGetBlockScalingFactorCalled = 0;
	private static int numberScalingFactorCalculated = 0;

	public static float GetBlockScalingFactor(BLOCK_SIZE_TYPE blockSizeType) {
		switch (blockSizeType) {

		case BLOCK_SIZE_TYPE.STANDARD_8X8 :
			// Once computed, the value is never recomputed, even if the camera later changes size
			// or aspect.
			if(!hasCalcScaleFactorStd8x8) {
				scaleFactorStd8x8 = CalculateBlockScale(1f);
				hasCalcScaleFactorStd8x8 = true; 
			}
			return scaleFactorStd8x8;
		
		case BLOCK_SIZE_TYPE.STANDARD_5X5 :
			if(!hasCalcScaleFactorStd5x5) {
				scaleFactorStd5x5 = CalculateBlockScale(1.6f);
				hasCalcScaleFactorStd5x5 = true;
			}
			return scaleFactorStd5x5;

		default:
			Debug.LogWarning("CalcUtil.GetBlockScalingFactor - undefined block size type provided.");
			return 0f;
		}
	}

	private static float CalculateBlockScale(float scalingFactor) {
		// Falls back to Camera.main only when no camera was assigned.
		if(!mainCamera) {
			mainCamera = Camera.main;
		}

		float cameraHeight = 2 * mainCamera.orthographicSize;
		float cameraWidth = cameraHeight * mainCamera.aspect;

		// For example, orthographicSize 5 and aspect 0.5625 give width 5.625, so the scale is
		// about 0.678, or about 1.084 for 5x5.
		float blockScale = cameraWidth / 8.3f;
		blockScale *= scalingFactor;

		return blockScale;
	}



}
