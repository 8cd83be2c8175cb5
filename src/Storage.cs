using UnityEngine;

/// <summary>
/// The player's stored values, kept in PlayerPrefs.
/// </summary>
public static class Storage
{
    public static int GetStar()
    {
        return PlayerPrefs.GetInt("Star");
    }

    public static void SetStar(int star)
    {
        PlayerPrefs.SetInt("Star", star);
    }
}
