/*
 * Handles one ball after launch: it scores baskets, ends the shot when the ball lands, and spawns
 * the next ball or ends the game. BallDrag sets NextBall on release and calls ThrowBall at launch.
 * The first ground hit or OuterWalls trigger after that starts DestroyAtTime and clears NextBall,
 * so each shot ends once. Passing both net triggers scores by ball prefab and energy level and
 * sets ComingFromNet, and landing without it resets the energy streak. The score, shot and basket
 * counters are static on GameScore and shared by every ball.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class BallThrow : MonoBehaviour
{
    private BallDrag balldragScript;
    private GameScore gamescore;
    private RandamiseNetPos randomizenetpos;
    private bool ComingFromNet;
    public bool NextBall = false;
    private bool TrigredFirstCollider;
    private bool TrigredSecondCollider;
    [HideInInspector]
    private SoundSystem soundSystem;
    // Use this for initialization
    void Awake()
    {
        soundSystem = FindObjectOfType<SoundSystem>();
        randomizenetpos = FindObjectOfType<RandamiseNetPos>();
        balldragScript = FindObjectOfType<BallDrag>();
        gamescore = FindObjectOfType<GameScore>();
    }
    /// <summary>
    /// Detaching the ball from BallDrag stops its drag and launch tracking; the ball stays in play
    /// until it lands.
    /// </summary>
    public void ThrowBall()
    {
        balldragScript.BasketBall = null;
    }
    /// <summary>
    /// The wait uses scaled time, so with BallDrag's timeScale of 2 a delay of 1 lasts half a real
    /// second.
    /// </summary>
    IEnumerator DestroyAtTime(float time)
    {
        yield return new WaitForSeconds(time);
        // Destroy takes effect at the end of the frame, so the rest of this step still runs.
        Destroy(gameObject);
        // Sets the slingshot's z angle to 35 degrees, keeping its x and y angles.
        balldragScript.springpoint.transform.rotation = Quaternion.Euler(balldragScript.springpoint.transform.eulerAngles.x, balldragScript.springpoint.transform.eulerAngles.y, 35);
        GameScore.ShotsComplete++;
        // A scoring shot is decremented on the basket and incremented here, so only missed shots
        // move this count toward 20. Example: count 5, a basket makes it 4, and landing brings it
        // back to 5.
        if (GameScore.ShotsComplete == 20)
        {
            AddController.adds.interstitial.Show();
            FindObjectOfType<ballBuy>().resatAllButtons();
            // Clearing balltype makes the next game start with the default basketball.
            BallDrag.balltype = string.Empty;
            gamescore.gameOverWindow.SetActive(true);
            gamescore.ShotsLeftText.SetActive(false);
            gamescore.pointsText.SetActive(false);
            gamescore.points.gameObject.SetActive(false);
            gamescore.BackButton.SetActive(false);
            gamescore.EnergyLevel = 0;
            gamescore.netEfect_1.SetActive(false);
            gamescore.MyPrevHighScore.text = GameScore.PreHighScores.ToString();
            gamescore.optionsButton.SetActive(false);

            // The previous best is displayed before this check, and the new score is saved to
            // PlayerPrefs only when it beats it.
            if (GameScore.score > GameScore.PreHighScores)
            {
                GameScore.PreHighScores = GameScore.score;
                PlayerPrefs.SetInt("PreHighScores", GameScore.PreHighScores);
            }
        }
        else
        {
            balldragScript.instantiateBall();
            if (LoadScenes.Var_gameType == "random")
            {
                randomizenetpos.RandomizeNet();
            }
        }
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "ground")
        {
            soundSystem.bounceAudio.GetComponent<AndroidAudioBypass.BypassAudioSource>().Play();
            // NextBall stops later bounces from ending the shot again; only the first ground
            // contact after release counts.
            if (NextBall)
            {
                StartCoroutine(DestroyAtTime(1));
                // Landing without passing through the net breaks the streak: the net effect is
                // hidden and energy drops to 0.
                if (!ComingFromNet)
                {
                    gamescore.NetEffect("Hide");
                    gamescore.EnergyLevel = 0;
                }
                ComingFromNet = false;
                NextBall = false;
            }
        }
    }
    void OnTriggerEnter2D(Collider2D colider)
    {
        if (colider.gameObject.tag == "OuterWalls")
        {
            if (NextBall)
            {
                // Leaving through the outer walls ends the shot at once, with the same streak rule
                // as landing.
                StartCoroutine(DestroyAtTime(0));
                if (!ComingFromNet)
                {
                    gamescore.NetEffect("Hide");
                    gamescore.EnergyLevel = 0;
                }
                ComingFromNet = false;
                NextBall = false;
            }
        }

        // The two net triggers are told apart by their exact offset.y values; a basket needs both
        // flags, set in either order, and they reset after scoring.
        if (colider.offset.y == 0.7f && colider.gameObject.tag == "net")
        {
            TrigredFirstCollider = true;
        }
        if (colider.offset.y == -2.5f && colider.gameObject.tag == "net")
        {
            TrigredSecondCollider = true;
        }
        if (TrigredFirstCollider == true && TrigredSecondCollider == true)
        {
            // Points depend on EnergyLevel, read after IncreaseEnergy, and on the prefab name:
            // basketball 4, 8, 20; RedBall 40, 80, 200; FireBall 200, 400, 1000 for levels 1, 2,
            // and 3 or more. A level below 1 counts the basket but adds no points.
            GameScore.Baskets++;
            gamescore.IncreaseEnergy();
            ComingFromNet = true;

            if (gamescore.EnergyLevel == 1)
            {
                if (gameObject.name == "basketball(Clone)")
                {
                    GameScore.score += 4;
                    gamescore.PopUpScoreOnScreen.text = "+ 4";
                }
                if (gameObject.name == "RedBall(Clone)")
                {
                    GameScore.score += 40;
                    gamescore.PopUpScoreOnScreen.text = "+ 40";
                }
                if (gameObject.name == "FireBall(Clone)")
                {
                    GameScore.score += 200;
                    gamescore.PopUpScoreOnScreen.text = "+ 200";
                }
                // Refunds the shot, since DestroyAtTime adds it back when the ball lands.
                GameScore.ShotsComplete--;
                gamescore.PopUpScoreOnScreen.gameObject.SetActive(true);
                gamescore.ChangePopUpscorePos();
                gamescore.HidePopUpscore();
                gamescore.points.text = GameScore.score.ToString();
            }
            if (gamescore.EnergyLevel == 2)
            {
                if (gameObject.name == "basketball(Clone)")
                {
                    GameScore.score += 8;
                    gamescore.PopUpScoreOnScreen.text = "+ 8";
                }
                if (gameObject.name == "RedBall(Clone)")
                {
                    GameScore.score += 80;
                    gamescore.PopUpScoreOnScreen.text = "+ 80";
                }
                if (gameObject.name == "FireBall(Clone)")
                {
                    GameScore.score += 400;
                    gamescore.PopUpScoreOnScreen.text = "+ 400";
                }
                GameScore.ShotsComplete--;
                gamescore.PopUpScoreOnScreen.gameObject.SetActive(true);
                gamescore.ChangePopUpscorePos();
                gamescore.points.text = GameScore.score.ToString();
                gamescore.HidePopUpscore();
            }
            if (gamescore.EnergyLevel >= 3)
            {
                if (gameObject.name == "basketball(Clone)")
                {
                    GameScore.score += 20;
                    gamescore.PopUpScoreOnScreen.text = "+ 20";
                }
                if (gameObject.name == "RedBall(Clone)")
                {
                    GameScore.score += 200;
                    gamescore.PopUpScoreOnScreen.text = "+ 200";
                }
                if (gameObject.name == "FireBall(Clone)")
                {
                    GameScore.score += 1000;
                    gamescore.PopUpScoreOnScreen.text = "+ 1000";
                }
                GameScore.ShotsComplete--;
                gamescore.PopUpScoreOnScreen.gameObject.SetActive(true);
                gamescore.ChangePopUpscorePos();
                gamescore.points.text = GameScore.score.ToString();
                // The extra sound plays only at energy level 3 or more.
                soundSystem.wowAudio.GetComponent<AndroidAudioBypass.BypassAudioSource>().Play();
                gamescore.HidePopUpscore();
            }
            TrigredFirstCollider = false;
            TrigredSecondCollider = false;
        }
    }

}
