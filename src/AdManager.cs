/*
 * A MonoBehaviour whose Start and Update hooks are empty, so it adds no behaviour.
 */
using UnityEngine;

public class AdManager : MonoBehaviour 
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
