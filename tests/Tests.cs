/*
 * Drives the game only through Program's text commands and checks substrings of its status line.
 * The constructor calls Program.Start, so each test begins from a freshly built and woken game
 * scene. PlayerPrefs keep their values across tests because they live in a static dictionary, so
 * the currency tests read the total first and compare by difference.
 */
using System;
using UnityEngine;
using Xunit;

// One class, as the engine stand-in is static: the tests run one at a time.
public class Tests
{
    public Tests()
    {
        Program.Start();
    }

    static void Input(params string[] lines)
    {
        foreach (var line in lines)
            Program.Input(line);
    }

    static void Seen(string status) => Assert.Contains(status, Program.Status());

    [Fact]
    public void SwitchingWrapsAndEachStageStartsAtItsMinimum()
    {
        // The pistol sits at the minimum index 0, so SwitchLeft wraps to the shotgun at 2.
        Input("select SwitchLeft");
        Seen("stage 0 | selectContainer shotgun |");
        Input("select BtnNextStageOrStart", "select SwitchRight", "select SwitchRight");
        Seen("stage 1 | selectContainer disc |");
        // Going back and forward again shows disc, not bottle: the stage restarts at its minimum.
        Input("select SwitchRight", "select BtnMenuSelect", "select BtnNextStageOrStart");
        Seen("stage 1 | selectContainer disc |");
    }

    [Fact]
    public void StageButtonsGoForwardAndBack()
    {
        Input("select BtnNextStageOrStart", "select BtnNextStageOrStart");
        Seen("stage 1 | selectContainer controlContainer disc |");
        Input("select BtnMenuSelect");
        Seen("stage 0 |");
        // Going back from stage 0 loads the menu scene.
        Input("select BtnMenuSelect");
        Assert.Equal("scene menu", Program.Status());
    }

    [Fact]
    public void TouchStartsTheRound()
    {
        // The rifle, index 1, gets maxTargets 4 and maxAmmo 30.
        Input("select SwitchRight", "play touch");
        Seen("Starded stage 0 | gameContainer rifleModel | timer 02:59 score  targets 4 ammo 30");
        Input("wait 1");
        Seen("timer 02:58 score  targets 4");
    }

    [Fact]
    public void CardboardStartsAfterUnbrokenGaze()
    {
        // Each command runs one 0.1 s frame. The gaze restarted by the second EnebleTimer has had
        // 11 frames, 1.1 s, when checked, and 2.3 s after wait 1.2, which is past timeToStart 2.
        Input("play cardboard", "game EnebleTimer", "wait 1", "game DisableTimer", "game EnebleTimer", "wait 1");
        Seen("Selected stage 0 | gameContainer cardboardCanvas pistolModel |");
        Seen("banner False xr 'cardboard'");
        Input("wait 1.2");
        Seen("Starded stage 0 | gameContainer cardboardMoveButton pistolModel | timer 02:59");
    }

    [Fact]
    public void ShotsScoreHitsWhileAmmoLasts()
    {
        // Each press and release pair is one shot, so ammo 6 drops to 4.
        Input("play touch", "fire OnPress true", "fire OnPress false", "aim 0", "fire OnPress true", "fire OnPress false");
        Seen("score 20 targets 3 ammo 4");
        var target = GameObject.Find("disc");
        target.SendMessage("Damage", 1f);
        target.SendMessage("Damage", 1f);
        Input("wait 0.1");
        Seen("score 40 targets 3");
        // Five presses on 4 rounds leave 0, as a shot needs ammo.
        for (int i = 0; i < 5; i++)
            Input("fire OnPress true", "fire OnPress false");
        Seen("ammo 0 |");
        Input("range Reload");
        Seen("ammo 6 |");
    }

    [Fact]
    public void RoundEndShowsScoresAndKeepsTheBest()
    {
        Input("play cardboard", "game EnebleTimer", "wait 2.2", "aim 0", "fire OnPress true", "wait 180");
        Seen("Ended stage 0 | endGameContainer cardboardMoveButton | timer 00:00 score 20 targets 3 ammo 5 | end '' best 20 current 20");
        Seen("banner True xr 'None' music False time 0");
        // The second round scores nothing; best stays 20 because SaveRecords writes only a higher
        // score.
        Input("game BackToSelect", "wait 0.1", "play touch", "wait 180");
        Seen("best 20 current 0");
    }

    [Fact]
    public void AddScoreAddsCurrency()
    {
        var currency = PlayerPrefs.GetInt("Currency");
        Input("game AddScore 50");
        Seen("end 'You got: 50'");
        Seen($"currency {currency + 50} ");
    }

    [Fact]
    public void BackToSelectKeepsTheScoreAndReloads()
    {
        Input("play touch", "aim 0", "fire OnPress true");
        var currency = PlayerPrefs.GetInt("Currency");
        Input("game BackToSelect");
        // After one frame the scene has not changed yet: the label shows one dot, and Currency
        // already holds the 20 from the hit.
        Seen($"'Loading.' | currency {currency + 20} ");
        Input("wait 0.1");
        Seen("Select stage 0 | selectContainer pistol | timer  score  targets 0");
    }

    [Fact]
    public void TargetsStandUprightFacingThePlayer()
    {
        Input("select BtnNextStageOrStart", "select SwitchRight", "play touch");
        foreach (var stand in ShootingRangeController.Instance.targetParent.children)
        {
            var target = stand.children[1];
            var to = target.position;
            Assert.False(stand.children[0].gameObject.activeSelf);
            Assert.Equal(0, target.localEulerAngles.x);
            // The yaw points from the target back toward the origin, above which the camera
            // stands.
            Assert.Equal(MathF.Atan2(-to.x, -to.z), target.localEulerAngles.y / 180 * MathF.PI, 4);
        }
    }
}
