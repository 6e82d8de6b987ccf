/*
 * Holds an open flag that the two end-of-animation methods flip, each setting the Normal trigger
 * only when the flag matches. EndGearAnimation acts only while closed and EndGearAnimationClose
 * only while open.
 */
using UnityEngine;

public class GearMenuOpenScripts : MonoBehaviour
{
    public Animator ani;
    public GameObject gear;
    private bool isGearOpen;

    // Use this for initialization
    void Awake()
    {
        isGearOpen = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void EndGearAnimation()
    {
        if (!isGearOpen)
        {
            ani.SetTrigger("Normal");
            ToggleGearState();
        }
    }

    public void EndGearAnimationClose()
    {
        if (isGearOpen)
        {
            ani.SetTrigger("Normal");
            ToggleGearState();
        }
    }

    /// <summary>
    /// Calling this directly also flips the flag, which changes which end method acts next.
    /// </summary>
    public void ToggleGearState()
    {
        if (isGearOpen)
        {
            isGearOpen = false;

        }
        else
        {
            isGearOpen = true;
        }
    }
}
