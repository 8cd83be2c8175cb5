/*
 * Holds game-wide counters and the game-over flag. The star total lives in PlayerPrefs through
 * Storage, while the per-round count is a plain field, and labels are redrawn through
 * GamePlayHandler.
 */
using TMPro;
using UnityEngine;

public class GameManager : MonoSingleton<GameManager>
{
    /// <summary>
    /// CLASSIC (0) offers a continue when a brick reaches the floor; SURVIVAL ends the game.
    /// </summary>
    public enum MODE_GAME
    {
        CLASSIC = 0,
        SURVIVAL = 1
    }

    public MODE_GAME modeGame;
    public float radiusBallSelecting;
    public int bestLevelSurvival;
    public int numberLevelSurvival;
    public int numberStarOneRound;
    public bool isGameOver;

    public TextMeshPro txtBestSurvival;
    public TextMeshPro txtNumberLevel;
    public TextMeshPro txtNumberStar;
    public GameObject gameOverPanel;

    public void AddNumberStar()
    {
        // The total is read, incremented and stored, then read back for the label, so the label
        // shows what Storage holds.
        Storage.SetStar(Storage.GetStar() + 1);
        GamePlayHandler.Instance.UpdateUINumberStar(Storage.GetStar());
    }

    public void AddNumberStarOneRound()
    {
        numberStarOneRound++;
    }

    public void ResetNumberLevelSurvival()
    {
        numberLevelSurvival = 1;
        GamePlayHandler.Instance.UpdateUILevelSurvival(numberLevelSurvival);
    }

    public void MakeGameOver()
    {
        isGameOver = true;
        gameOverPanel.SetActive(true);
    }
}
