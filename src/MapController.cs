using System.Collections.Generic;
using UnityEngine;

public class MapController : MonoBehaviour
{
    public static MapController Instance;

    /// <summary>
    /// Health thresholds and their colours, pairwise; colorHealths is built from them in Awake.
    /// </summary>
    public int[] healthThresholds;
    public Color[] healthColors;
    public SortedDictionary<int, Color> colorHealths = new SortedDictionary<int, Color>();

    public int brickNumber;

    private void Awake()
    {
        Instance = this;
        for (int i = 0; i < healthThresholds.Length; i++)
        {
            colorHealths[healthThresholds[i]] = healthColors[i];
        }
    }

    /// <summary>
    /// The map is won when its last brick is destroyed.
    /// </summary>
    public void DecreaseBrickNumber()
    {
        brickNumber--;
        if (brickNumber == 0)
        {
            EventManager.Instance.TriggerEvent(new MapEvent(MapEvent.MAP_STATE.VICTORY));
        }
    }
}
