/*
 * Spawns a pooled destroy effect at a brick's position and tints it from ColorManager's colour
 * list.
 */
using UnityEngine;

public class EffectBrick : MonoBehaviour
{
    public static EffectBrick instance;

    /// <summary>
    /// Destroy effects by brick shape: 0 square, 1 circle, 2 triangle.
    /// </summary>
    public GameObject[] effectDestroyBricks;

    private void Awake()
    {
        instance = this;
    }

    public void PlayEffectDestroyBrick(GameObject brick, int numColor, int type)
    {
        GameObject effect = SmartPool.Instance.Spawn(effectDestroyBricks[type], brick.transform.position, Quaternion.identity);
        // numColor must be a valid index into listColorBrick, which holds three colours in
        // GameScene.
        effect.GetComponent<SpriteRenderer>().color = ColorManager.instance.listColorBrick[numColor];
    }
}
