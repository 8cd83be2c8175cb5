/*
 * Keeps the gameplay HUD text up to date. Most of the labels it writes are held by GameManager,
 * and the ball counter belongs to this component. Start resets the survival level number and then
 * shows the saved best survival level and the star count from Storage.
 */
using TMPro;
using UnityEngine;

public class GamePlayHandler : MonoBehaviour
{
    public TextMeshPro txtBallNumber;
    public GameObject BallNumber;
    
    public static GamePlayHandler Instance;

    private void Awake()
    {
        // A second copy removes only this component, because Destroy(this) leaves its GameObject
        // in place, and Instance keeps pointing to the first copy.
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Debug.Log("Destroy");
            Destroy(this);
        }
    }

    void Start()
    {
        GamePlayController.Instance.SetText();
        GameManager.Instance.ResetNumberLevelSurvival();
        UpdateUIBestSurvival(GameManager.Instance.bestLevelSurvival);
        UpdateUINumberStar(Storage.GetStar());
    }
    
    public void UpdateUIBestSurvival(int bestSurvival)
    {
        GameManager.Instance.txtBestSurvival.text = bestSurvival.ToString();
    }

    public void UpdateUILevelSurvival(int numberLevel)
    {
        GameManager.Instance.txtNumberLevel.text = numberLevel.ToString();
    }

    public void UpdateUIBallNumber(int ballNumber)
    {
        txtBallNumber.text = ballNumber.ToString();
    }

    public void HideTxtNumberBall()
    {
        // Hides the whole ball-count object, not just its text.
        BallNumber.SetActive(false);
    }
    
    public void ShowTxtNumberBall()
    {
        BallNumber.SetActive(true);
    }

    public void UpdateUINumberStar(int numberStar)
    {
        GameManager.Instance.txtNumberStar.text = numberStar.ToString();
    }
}
