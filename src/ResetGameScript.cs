/*
 * Holds a block reference and position fields; ResetGame has an empty body.
 */
using UnityEngine;

public class ResetGameScript : MonoBehaviour
{
    public GameObject block;

    private Vector3 newBlockPos;
    private int x;
    private int y;
    private float placeX;
    private float placeY;

    public void ResetGame()
    {
    }
}
