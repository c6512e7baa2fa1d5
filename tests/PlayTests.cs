/*
 * Plays hunt and infinite rounds through Player and the host, and checks what a player sees: taps
 * move the glove and take pieces out of play, the boss loses health per tap, spawning speeds up,
 * the countdown and waves advance, and the won and lost panels lead back to the menu. Timings are
 * counted from the host's wait commands, including those inside Player.Defend.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayTests
{
    // The fall speed of the newest piece, over half a second
    static float NewestSpeed()
    {
        while (!Engine.Components<ZodiacPieceController>().Any())
        {
            Host.Run("wait 0.1");
        }
        // The highest piece stands for the newest, as older ones have fallen further.
        var piece = Engine.Components<ZodiacPieceController>().OrderBy(p => p.transform.position.y).Last().transform;
        float y = piece.position.y;
        Host.Run("wait 0.5");
        // For example, falling from y 3 to y 2 in the half second gives 2 units a second, the
        // starting speed asserted below.
        return (y - piece.position.y) / 0.5f;
    }

    // A point of the boss that no piece covers, so that a tap there reaches the boss
    static Vector3 ClearSpot(Component boss)
    {
        var offsets = new[] { -0.4f, 0, 0.4f };
        var spots = offsets.SelectMany(x => offsets.Select(y => boss.transform.position + new Vector3(x, y, 0)));
        // Nine spots on a grid 0.4 apart around the centre are tried; OverlapPoint returns the
        // newest collider holding a point, so a spot under a piece yields the piece instead of the
        // boss.
        return spots.First(spot => Physics2D.OverlapPoint(spot) == boss.GetComponent<Collider2D>());
    }

    // The panel is not up yet, shows within 0.3 s, and its button loads the menu
    static void ShowsNextAndLeadsToTheMenu(string panel, string button)
    {
        Assert.Null(GameObject.Find(panel));
        Host.Run("wait 0.3");
        Host.Run("click " + button);
        Host.Run("wait 0.1");
        Assert.Equal(SceneTags.menuScene, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void TapMovesTheGloveToThePieceAndTakesItOutOfPlay()
    {
        Player.Start("HuntMode_btn");
        var piece = Player.Falling().Single();
        var glove = GameObject.Find("GloveBox").transform;
        Player.Tap(piece.transform.position);
        // The piece leaves play at once and the glove jumps to its height; the glove is back at y
        // -4 somewhere between 0.4 and 0.6 s later.
        Assert.False(piece.gameObject.activeInHierarchy);
        Assert.Equal(piece.transform.position.y, glove.position.y, 3);
        Host.Run("wait 0.4");
        Assert.NotEqual(-4, glove.position.y, 3);
        Host.Run("wait 0.2");
        Assert.Equal(-4, glove.position.y, 3);
    }

    [Fact]
    public void TapOnEmptySpaceTurnsTheGloveAndHitsNothing()
    {
        Player.Start("HuntMode_btn");
        Player.Tap(new Vector3(2, 2, 0));
        var glove = GameObject.Find("GloveBox").transform;
        Assert.Equal(2, glove.position.x, 3);
        Assert.Equal(-45, glove.rotation.eulerAngles.z, 3);
        Assert.Single(Player.Falling());
    }

    [Fact]
    public void BossLosesOneHealthATapAndEachHitScores()
    {
        Player.Start("InfiniteMode_btn");
        Player.Defend(30, () => Engine.Components<ZodiacBossPieceController>().Any());
        Host.Run("wait 1");
        var boss = Engine.Components<ZodiacBossPieceController>().Single();
        var bar = boss.transform.Find("HealthBar/Bar");
        int score = HighscoreManager.instance.currentScore;
        Player.Tap(ClearSpot(boss));
        // Each tap takes a third off the bar's x scale, from 1 to 2/3 to 1/3; the third tap
        // removes the boss, and the score rises by 3, one per hit.
        Assert.Equal(2 / 3f, bar.localScale.x, 3);
        Player.Tap(ClearSpot(boss));
        Assert.Equal(1 / 3f, bar.localScale.x, 3);
        Player.Tap(ClearSpot(boss));
        Host.Run("wait 0.1");
        Assert.Empty(Engine.Components<ZodiacBossPieceController>());
        Assert.Equal(score + 3, HighscoreManager.instance.currentScore);
    }

    [Fact]
    public void PiecesSpawnEverySecondThenEveryHalfSecondAndFallFaster()
    {
        Player.Start("HuntMode_btn");
        Assert.Single(Player.Falling());
        Assert.Equal(2, NewestSpeed(), 2);
        Player.Defend(10.5f);
        Assert.Equal(2.2f, NewestSpeed(), 2);
        int before = Player.seen.Count;
        // At one spawn a second, 8.5 s brings 8 to 10 new pieces; at one every half second, the
        // next 10 s brings 18 to 21.
        Player.Defend(8.5f);
        Assert.InRange(Player.seen.Count - before, 8, 10);
        before = Player.seen.Count;
        Player.Defend(10);
        Assert.InRange(Player.seen.Select(s => s.piece).OfType<ZodiacPieceController>().Count() - before, 18, 21);
        // Tapped pieces go back to their sign's pool and come out again, at most two of a sign
        Assert.InRange(Player.seen.Select(s => s.piece).Distinct().Count(), 1, 24);
    }

    [Fact]
    public void HuntShowsTheWonPanelFourSecondsAfterTheCountdownEnds()
    {
        Player.Start("HuntMode_btn");
        Player.Defend(10);
        // Reading "20" after 10 s and "0" after 30 s means a 30 s countdown; 3.8 s plus the
        // helper's 0.3 s wait puts the click just past four seconds.
        Assert.Equal("20", Player.Text("CountDownTimer_text"));
        Player.Defend(20);
        Assert.Equal("0", Player.Text("CountDownTimer_text"));
        Host.Run("wait 3.8");
        ShowsNextAndLeadsToTheMenu("GameWon_panel", "GotoMenu_btn1");
    }

    [Theory]
    [InlineData("HuntMode_btn")]
    [InlineData("InfiniteMode_btn")]
    public void EscapedPieceLosesTheRoundAndTheLostPanelLeadsToTheMenu(string mode)
    {
        Player.Start(mode);
        Host.Run("wait 5.5");
        var piece = Player.Falling().Last();
        Player.Tap(piece.transform.position);
        // By 5.5 s this piece has escaped, so the tap leaves it in play; the lost panel must be up
        // 3.5 s plus the helper's 0.3 s later.
        Assert.True(piece.gameObject.activeInHierarchy);
        Host.Run("wait 3.5");
        ShowsNextAndLeadsToTheMenu("GameLost_panel", "GotoMenu_btn2");
    }

    [Fact]
    public void WavesLastThirtySecondsAndEachRaisesTheSpeed()
    {
        Player.Start("InfiniteMode_btn");
        Player.Defend(10);
        Assert.Equal("20", Player.Text("CountDownTimer_text"));
        Assert.Equal("1", Player.Text("WaveCounter_txt"));
        // A wave lasts 30 s: at 31 s the counter reads 2 and the newest piece falls at 2.2.
        Player.Defend(21);
        Assert.Equal("2", Player.Text("WaveCounter_txt"));
        Assert.Equal(2.2f, NewestSpeed(), 2);
    }

    [Theory]
    [InlineData(0, "1")]
    [InlineData(5, "5")]
    public void LostPanelShowsTheScoreAndTheStoredHighScore(int stored, string highScore)
    {
        Scenes.Boot();
        PlayerPrefs.SetInt(PlayerPrefsName.highScore, stored);
        Host.Run("click InfiniteMode_btn");
        Host.Run("wait 0.1");
        Player.Tap(Player.Falling().Single().transform.position);
        Host.Run("wait 0.1");
        Assert.Equal("1", Player.Text("CurrentScore_txt"));
        Host.Run("wait 11");
        Assert.Equal("1", Player.Text("CurrentScore_panelTxt"));
        // A stored 0 is replaced by the round's score of 1, while a stored 5 is kept; the 11 s
        // without taps lets a piece escape so the lost panel shows.
        Assert.Equal(highScore, Player.Text(GameObjectName.highScorePanelTxt));
    }

    [Fact]
    public void SpawnPointsAreNotRepeatedWithinARound()
    {
        Player.Start("HuntMode_btn");
        Player.Defend(14.5f);
        var xs = Player.seen.Select(s => s.x).ToList();
        for (int round = 0; round < 3; round++)
        {
            // seen holds spawn x positions oldest first; each run of five must have five different
            // values.
            Assert.Equal(5, xs.Skip(round * 5).Take(5).Distinct().Count());
        }
    }

    [Theory]
    [InlineData("HuntMode_btn", 40, 1)]
    [InlineData("InfiniteMode_btn", 60, 2)]
    public void OneBossARoundInHuntAndOneAWaveInInfinite(string mode, float seconds, int bosses)
    {
        Player.Start(mode);
        Player.Defend(seconds);
        // Hunt's single 40 s round has one boss; infinite mode's 60 s spans two 30 s waves, one
        // boss each.
        Assert.Equal(bosses, Player.seen.Select(s => s.piece).OfType<ZodiacBossPieceController>().Count());
    }
}
