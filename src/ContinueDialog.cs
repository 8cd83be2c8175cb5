using UnityEngine;

/// <summary>
/// Offers the player a continue when a brick reaches the floor.
/// </summary>
public class ContinueDialog : MonoSingleton<ContinueDialog>
{
    public GameObject panel;

    public static void Show()
    {
        Instance.panel.SetActive(true);
    }
}
