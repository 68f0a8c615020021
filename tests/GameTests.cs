/*
 * Plays the game through Play's scene and touch helpers and checks what the scripts leave behind:
 * HUD text, component state, sounds and ads as log lines, static fields and the saved best score.
 * Each test calls NewGame, which clears the bought ball type, routes Console output into this
 * test's StringWriter so Debug.Log lines can be searched, and lays out a fresh scene whose
 * LoadGame step destroys the previous test's objects. PlayerPrefs is kept in a static dictionary
 * and carries over between tests, so a test that needs a stored best sets it before NewGame.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The game keeps state in statics: the tests run one at a time, each on a new scene.
public class GameTests
{
    StringWriter log = new StringWriter();
    BallDrag ballDrag;
    GameScore gameScore;

    void NewGame(string mode)
    {
        // Buy sets this static, so an earlier test's purchase would otherwise make this game's
        // later balls red or fire.
        BallDrag.balltype = string.Empty;
        // Redirected before the scene is built, so the ad log lines written during Awake and the
        // first frame are captured too.
        Console.SetOut(log);
        Play.Scene(mode);
        ballDrag = Object.FindObjectOfType<BallDrag>();
        gameScore = Object.FindObjectOfType<GameScore>();
    }

    /// <summary>
    /// Began then Moved with no Ended, so the ball is left held where the drag put it.
    /// </summary>
    void Pull(Vector3 from, Vector3 to)
    {
        Play.TouchAt(TouchPhase.Began, from);
        Play.TouchAt(TouchPhase.Moved, to);
    }

    [Fact]
    public void ModeButtonSetsTheTypeAndOnlyMovingPlaysTheNet()
    {
        foreach (string mode in new[] { "fix", "random", "moving" })
        {
            NewGame(mode);
            Assert.Equal(mode, LoadScenes.Var_gameType);
            // LoadGame's scene load destroyed the menu object along with everything before it.
            Assert.Null(Object.FindObjectOfType<LoadScenes>());
            // The net's Animation reports playing from the start, so false for fix and random
            // means the scene's scripts stopped it.
            Assert.Equal(mode == "moving", Object.FindObjectOfType<C_NetCollider>().GetComponent<Animation>().isPlaying);
        }
    }

    [Fact]
    public void GameSceneRequestsBottomSmartBannerAndInterstitial()
    {
        NewGame("fix");
        Assert.Contains("BANNER_AD_UNIT_ID: SmartBanner banner at Bottom", log.ToString());
        Assert.Contains("BANNER_AD_UNIT_ID: load banner", log.ToString());
        Assert.Contains("INTERSTITIAL_AD_UNIT_ID: load interstitial", log.ToString());
    }

    [Fact]
    public void AdButtonsDestroyAndRequestAgain()
    {
        NewGame("fix");
        Ad_Destroy_Start buttons = Object.FindObjectOfType<Ad_Destroy_Start>();
        // Kept to show that RequestInterstitial puts a new interstitial object in its place.
        var first = AddController.adds.interstitial;
        buttons.DestroyInterstitial();
        buttons.DestroyBanner();
        buttons.RequestInterstitial();
        Assert.Contains("destroy interstitial", log.ToString());
        Assert.Contains("destroy banner", log.ToString());
        Assert.NotSame(first, AddController.adds.interstitial);
    }

    [Fact]
    public void DragPlacesBallAlongTheDragCappedAtMaxStretch()
    {
        NewGame("fix");
        // The drag moves (-3, -4), length 5; the ball sits 3 units along it from the spring point
        // (-4, -2), at (-5.8, -4.4), so the stretch is capped at 3.
        Pull(new Vector3(-4, -4, 0), new Vector3(-7, -8, 0));
        Vector3 ball = ballDrag.BasketBall.transform.position;
        Assert.Equal(-4 - 1.8f, ball.x, 3);
        Assert.Equal(-2 - 2.4f, ball.y, 3);
        Assert.False(ballDrag.BasketBall.GetComponent<SpringJoint2D>().enabled);
        // A drag of (0, -2) is under the cap, so the ball moves the full 2 units, to y -4.
        Pull(new Vector3(-4, -4, 0), new Vector3(-4, -6, 0));
        Assert.Equal(-4, ballDrag.BasketBall.transform.position.y, 3);
    }

    [Fact]
    public void TouchOffTheAreaLeavesTheBallAsItIs()
    {
        NewGame("fix");
        Vector3 before = ballDrag.BasketBall.transform.position;
        // y 5 lies above the touch area, which reaches only to y -2.
        Pull(new Vector3(-4, 5, 0), new Vector3(-7, 1, 0));
        Assert.Equal(before.y, ballDrag.BasketBall.transform.position.y);
        Assert.True(ballDrag.BasketBall.GetComponent<SpringJoint2D>().enabled);
        Pull(new Vector3(-4, -4, 0), new Vector3(-7, -8, 0));
        // Letting go off the area leaves the joint off and plays no launch sound.
        Play.TouchAt(TouchPhase.Ended, new Vector3(-7, 5, 0));
        Assert.False(ballDrag.BasketBall.GetComponent<SpringJoint2D>().enabled);
        Assert.DoesNotContain("boing", log.ToString());
    }

    [Fact]
    public void LettingGoOnTheAreaShootsAtPeakSpeed()
    {
        NewGame("fix");
        GameObject ball = ballDrag.BasketBall;
        Rigidbody2D body = ball.GetComponent<Rigidbody2D>();
        Pull(new Vector3(-4, -4, 0), new Vector3(-7, -8, 0));
        Play.TouchAt(TouchPhase.Ended, new Vector3(-7, -8, 0));
        Assert.Contains("Sound: boing", log.ToString());
        Assert.True(ball.GetComponent<SpringJoint2D>().enabled);
        // Speed 10, then 5: the frame that sees the drop removes the joint and restores the peak
        // speed, a squared magnitude of 100, and the launcher lets go of the ball.
        body.velocity = new Vector2(6, 8);
        PlayerLoop.Frame();
        Assert.NotNull(ball.GetComponent<SpringJoint2D>());
        body.velocity = new Vector2(3, 4);
        PlayerLoop.Frame();
        Assert.Null(ball.GetComponent<SpringJoint2D>());
        Assert.Equal(100, body.velocity.sqrMagnitude, 3);
        Assert.True(ballDrag.BasketBall == null);
    }

    [Fact]
    public void BandFollowsHeldBallThenSpringPoint()
    {
        NewGame("fix");
        LineRenderer band = Object.FindObjectOfType<Ball_LineRender>().lineRender;
        Pull(new Vector3(-4, -4, 0), new Vector3(-7, -8, 0));
        Assert.Equal(ballDrag.BasketBall.transform.position.x, band.GetPosition(1).x);
        Play.TouchAt(TouchPhase.Ended, new Vector3(-7, -8, 0));
        Rigidbody2D body = ballDrag.BasketBall.GetComponent<Rigidbody2D>();
        body.velocity = new Vector2(6, 8);
        PlayerLoop.Frame();
        body.velocity = new Vector2(3, 4);
        PlayerLoop.Frame();
        // A further frame after the release, by which time the band's free end is back at the
        // spring point.
        PlayerLoop.Frame();
        Assert.Equal(ballDrag.springpoint.transform.position.x, band.GetPosition(1).x);
        Assert.Equal(ballDrag.transform.position.x, band.GetPosition(0).x);
    }

    [Fact]
    public void BasketsScoreByEnergyLevelAndGiveTheShotBack()
    {
        NewGame("fix");
        // A basket uses no shot: the streak scores 4, 8, then 20, for totals of 4, 12 and 32 with
        // 20 shots left, and the third basket brings the wow sound and the net effect.
        Assert.Equal("in: + 4, points 4, shots left 20", Play.Shot("in"));
        Assert.False(gameScore.PopUpScoreOnScreen.gameObject.activeSelf);
        Assert.Equal("in: + 8, points 12, shots left 20", Play.Shot("in"));
        Assert.DoesNotContain("wow", log.ToString());
        Assert.False(gameScore.netEfect_1.activeSelf);
        Assert.Equal("in: + 20, points 32, shots left 20", Play.Shot("in"));
        Assert.Contains("Sound: wow", log.ToString());
        Assert.True(gameScore.netEfect_1.activeSelf);
        Assert.Equal(3, GameScore.Baskets);
    }

    [Fact]
    public void BasketsScoreByBallType()
    {
        NewGame("fix");
        Play.Shot("RedBall");
        Play.Shot("miss");
        Play.Shot("FireBall");
        // The miss loads the red ball, which scores 40; the fire ball loaded after it scores 400,
        // against 4 and 8 for the basketball.
        Assert.Equal("in: + 40, points 40, shots left 19", Play.Shot("in"));
        Assert.Equal("in: + 400, points 440, shots left 19", Play.Shot("in"));
    }

    [Fact]
    public void TurnEndsOnTheGroundAfterASecondOrAtOnceThroughTheWalls()
    {
        NewGame("random");
        Transform net = Object.FindObjectOfType<RandamiseNetPos>().transform;
        Vector3 netBefore = net.position;
        float start = Time.time;
        Assert.Equal("miss: points 0, shots left 19", Play.Shot("miss"));
        // A ground contact ends the turn only after more than a second of game time, that is, over
        // 50 frames.
        Assert.True(Time.time - start > 1);
        Assert.Contains("Sound: bounce", log.ToString());
        // The launcher keeps its aim's tilt (53.13, 270) and turns back to 35 about z.
        Vector3 launcher = ballDrag.springpoint.transform.eulerAngles;
        Assert.Equal((53.1, 270.0, 35.0), (Math.Round(launcher.x, 1), Math.Round(launcher.y, 1), Math.Round(launcher.z, 1)));
        Assert.Equal("basketball(Clone)", ballDrag.BasketBall.name);
        Assert.NotEqual(netBefore.x, net.position.x);
        start = Time.time;
        Assert.Equal("out: points 0, shots left 18", Play.Shot("out"));
        // Through the walls, the turn ends in under a second.
        Assert.True(Time.time - start < 1);
    }

    [Fact]
    public void NetStaysInFixMode()
    {
        NewGame("fix");
        Transform net = Object.FindObjectOfType<RandamiseNetPos>().transform;
        Vector3 netBefore = net.position;
        Play.Shot("miss");
        Assert.Equal(netBefore.x, net.position.x);
    }

    [Fact]
    public void AMissEndsTheStreak()
    {
        NewGame("fix");
        Play.Shot("in");
        Play.Shot("in");
        Play.Shot("in");
        Play.Shot("out");
        // The out shot drops the energy level to 0 and hides the net effect, so the next basket is
        // worth 4 again: 32 + 4 = 36, with 19 shots left because the out counted.
        Assert.Equal(0, gameScore.EnergyLevel);
        Assert.False(gameScore.netEfect_1.activeSelf);
        Assert.Equal("in: + 4, points 36, shots left 19", Play.Shot("in"));
    }

    [Fact]
    public void GameOverShowsPreviousBestThenSavesTheNewOne()
    {
        // Stored before NewGame because GameScore.Start reads it when the scene's first frame
        // runs.
        PlayerPrefs.SetInt("PreHighScores", 10);
        NewGame("fix");
        Play.Shot("in");
        Play.Shot("in");
        Play.Shot("RedBall");
        // The two baskets make 12 points and use no shots, so only the 20th miss ends the game.
        for (int i = 0; i < 20; i++)
        {
            Assert.False(gameScore.gameOverWindow.activeSelf);
            Play.Shot("miss");
        }
        Assert.True(gameScore.gameOverWindow.activeSelf);
        Assert.Contains("show interstitial", log.ToString());
        // The end of the game re-enables the store buttons and clears the bought type; the old
        // best of 10 is shown and the new 12 is saved.
        Assert.True(Object.FindObjectOfType<ballBuy>().buttons[0].interactable);
        Assert.Equal(string.Empty, BallDrag.balltype);
        Assert.Equal("10", gameScore.MyPrevHighScore.text);
        Assert.False(gameScore.ShotsLeftText.activeSelf);
        Assert.False(gameScore.points.gameObject.activeSelf);
        Assert.Equal(12, PlayerPrefs.GetInt("PreHighScores"));
    }

    [Fact]
    public void ShotCountMustLandOn20AndALowScoreKeepsTheBest()
    {
        PlayerPrefs.SetInt("PreHighScores", 10);
        NewGame("fix");
        // 19 misses and a basket use 19 shots, so the game goes on until the 20th miss; the 4
        // points stay under the stored 10, which is kept.
        for (int i = 0; i < 19; i++)
        {
            Play.Shot("miss");
        }
        Play.Shot("in");
        Assert.False(gameScore.gameOverWindow.activeSelf);
        Play.Shot("miss");
        Assert.True(gameScore.gameOverWindow.activeSelf);
        Assert.Equal(10, PlayerPrefs.GetInt("PreHighScores"));
    }

    [Fact]
    public void StoreBuysLaterBallsAndArrowsSnapTheList()
    {
        NewGame("fix");
        Assert.Equal("RedBall bought", Play.Shot("RedBall"));
        Assert.False(Play.redBall.interactable);
        // A purchase changes only balls loaded later; the one on the launcher stays a basketball
        // until the next turn.
        Assert.Equal("basketball(Clone)", ballDrag.BasketBall.name);
        Play.Shot("miss");
        Assert.Equal("RedBall(Clone)", ballDrag.BasketBall.name);
        BuyingStoreArrows arrows = Object.FindObjectOfType<BuyingStoreArrows>();
        arrows.M_GoUp();
        Assert.Equal(-10, arrows.ScrollBar.GetComponent<RectTransform>().localPosition.y);
        arrows.M_GoDown();
        Assert.Equal(225, arrows.ScrollBar.GetComponent<RectTransform>().localPosition.y);
    }
}
