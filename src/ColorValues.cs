/*
 * Empty class with only a parameterless constructor; it holds no state.
 */
using UnityEngine;

public class ColorValues
{
    public ColorValues()
    {
    }
}
