using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Keeps the points, the shots and the basket streak, and shows them on the HUD.
/// </summary>
public class GameScore : MonoBehaviour
{
    public static int score;
    public static int ShotsComplete;
    public static int Baskets;
    public static int PreHighScores;
    public int EnergyLevel;
    public GameObject gameOverWindow;
    public GameObject ShotsLeftText;
    public GameObject pointsText;
    public GameObject BackButton;
    public GameObject netEfect_1;
    public GameObject optionsButton;
    public Text points;
    public Text MyPrevHighScore;
    public Text PopUpScoreOnScreen;
    private Vector3 popUpPos;

    // Use this for initialization
    void Start()
    {
        // Statics keep their values across scene loads, so a new game starts them again.
        score = 0;
        ShotsComplete = 0;
        Baskets = 0;
        PreHighScores = PlayerPrefs.GetInt("PreHighScores");
        points.text = score.ToString();
        popUpPos = PopUpScoreOnScreen.transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        ShotsLeftText.GetComponent<Text>().text = (20 - ShotsComplete).ToString();
    }

    /// <summary>
    /// One more basket in the streak; from level 3 the net effect shows.
    /// </summary>
    public void IncreaseEnergy()
    {
        EnergyLevel++;
        if (EnergyLevel >= 3)
        {
            NetEffect("Show");
        }
    }

    public void NetEffect(string state)
    {
        if (state == "Hide")
        {
            netEfect_1.SetActive(false);
        }
        if (state == "Show")
        {
            netEfect_1.SetActive(true);
        }
    }

    /// <summary>
    /// Moves the "+ N" pop-up to a random spot near its place.
    /// </summary>
    public void ChangePopUpscorePos()
    {
        PopUpScoreOnScreen.transform.localPosition = popUpPos + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0);
    }

    public void HidePopUpscore()
    {
        StartCoroutine(HideAtTime(1));
    }

    IEnumerator HideAtTime(float time)
    {
        yield return new WaitForSeconds(time);
        PopUpScoreOnScreen.gameObject.SetActive(false);
    }
}
