/*
 * Plain brick data holding an id and health, built from numbers or from strings.
 */
using UnityEngine;
public class BrickModel
{
    public int id;
    public int health;

    /// <summary>
    /// int.Parse throws on non-numeric text; omitted health becomes 0 here but -1 in the int
    /// constructor.
    /// </summary>
    public BrickModel(string id, string health = "0")
    {
        this.id = int.Parse(id);
        this.health = int.Parse(health);
    }

    public BrickModel(int id, int health = -1)
    {
        this.id = id;
        this.health = health;
    }

    public void Show()
    {

        Debug.Log(id + "_" + health);
    }
}
