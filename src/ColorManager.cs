/*
 * Publishes the brick colour list through a static instance set in Awake.
 */
using UnityEngine;

public class ColorManager : MonoBehaviour
{
    public static ColorManager instance;
    public Color[] listColorBrick;

    private void Awake()
    {
        instance = this;
    }
}
