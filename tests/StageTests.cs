/*
 * Drives the game through scripted play sessions and checks what each session logged and left in
 * the scene. PlayStage starts every run from a fresh save, opens the stage select and enters one
 * stage before playing the route's taps, drags and waits. Expect turns a short comma-separated
 * results string into checks on the logged lines. The two theories cover clearing routes and
 * losing routes for the listed stages, while the facts check single behaviours. Several facts read
 * GameObjects or send further Host commands after Play.Run has returned, so they rely on the scene
 * still being loaded then.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests
{
    //plays stage N from the stage select
    static List<string> PlayStage(int n, string route) =>
        Play.Run(Play.NewSave("FirstOpen 1"), "TapStartBtn, wait 1, TapSelectNo " + n + ", wait 2, " + route);

    //"cl1" / "go2": the result panel, its image and its buttons; "CLEAR 2": a saved value; "ITEM1": a find saved
    static void Expect(List<string> lines, string results)
    {
        // Each entry is trimmed, so spacing after the commas does not matter. StartsWith is
        // case-sensitive, so "CLEAR 1" skips the "cl" branch and, having a space, becomes a check
        // for "prefs CLEAR 1". An entry with no space, such as "ITEM3", becomes "prefs ITEM3 1",
        // and "scene End" is looked for as written.
        foreach (string r in results.Split(',').Select(s => s.Trim()))
        {
            // A clear or out result is checked as an ordered sequence rather than four loose
            // lines: the panel, its image in the shared "cl,go/" folder named by the token itself
            // (go2 gives "image outImage cl,go/go2"), then the panel's two buttons.
            if (r.StartsWith("cl")) Play.InOrder(lines, "show clearPanel", "image clearImage cl,go/" + r, "show retryBtn2", "show otherStageBtn2");
            else if (r.StartsWith("go")) Play.InOrder(lines, "show outPanel", "image outImage cl,go/" + r, "show retryBtn3", "show hintBtn_inResult");
            else if (r.Contains(' ')) Assert.Contains(r.StartsWith("scene") ? r : "prefs " + r, lines);
            else Assert.Contains("prefs " + r + " 1", lines);
        }
    }

    /// <summary>
    /// Each case plays one stage's solution and expects its clear image, its CLEAR key and any
    /// finds. Stage 24 instead ends by loading the End scene, so no clear panel is checked there.
    /// </summary>
    [Theory]
    [InlineData(1, "TapBucket1, wait 10", "cl1, CLEAR 1, PICTURE1")]
    [InlineData(2, "TapHyakuen, OK, drag Item1 store, OK, drag Item2 bench, wait 10", "cl1, CLEAR 2, ITEM1, ITEM2")]
    [InlineData(3, "TapTrashbox1, TapBook, OK, drag Item1 man1, TapBall, wait 15", "cl1, CLEAR 3, PICTURE3, PIC_NEW 1, ITEM_NEW 1, ITEM3")]
    [InlineData(4, "TapEventPoint2, wait 8", "cl1, CLEAR 4")]
    [InlineData(5, "TapPaint, OK, drag Item1 boss2, TapStatue2, wait 6", "cl2, CLEAR 5, PICTURE5, ITEM4")]
    [InlineData(6, "TapBanana_a, OK, TapBanana_b, OK, drag Item1 man4, wait 2, drag Item2 woman1, wait 2, TapTable1_L, wait 2, TapTable2_L, wait 10", "cl1, CLEAR 6, PICTURE6, ITEM5")]
    [InlineData(7, "TapUniform1, OK, drag Item1 boss2, TapToilet2, wait 5", "cl3, CLEAR 7, PICTURE7, PICTURE8, ITEM6")]
    [InlineData(10, "TapBear1, OK, drag Item1 boss2, TapEventPoint, wait 5", "cl5, CLEAR 10, PICTURE14, ITEM10")]
    [InlineData(11, "TapTrash_R, TapStick, OK, drag Item1 drum, wait 8", "cl6, CLEAR 11, PICTURE16, ITEM11")]
    [InlineData(12, "TapRod1, OK, drag Item1 okama, wait 2, OK, TapShelf1, TapApple, OK, TapDress, OK, wait 1, OK, drag Item5 boss2, TapEventPoint, wait 5", "cl7, CLEAR 12, PICTURE17, PICTURE18, ITEM12, ITEM13, ITEM14")]
    [InlineData(13, "TapFan, OK, drag Item1 okama, wait 3, TapHair2, OK, drag Item2 boss2, TapPeal1, TapPeal2, wait 8", "cl1, CLEAR 13, PICTURE19, ITEM15")]
    [InlineData(14, "TapBalloon1, wait 2, OK, TapBalloon2, wait 2, OK, TapBalloon3, wait 2, OK, drag Item1 boss2, drag Item2 boss2, drag Item3 boss2, wait 5", "cl8, CLEAR 14, PICTURE20, ITEM16")]
    [InlineData(15, "TapStand, OK, drag Item1 eventPoint, TapEventPoint2, wait 5", "cl9, CLEAR 15")]
    [InlineData(16, "TapShaver, OK, drag Item1 sheep_R, wait 2, drag Item1 sheep_L, wait 2, TapEventPoint, wait 8", "cl1, CLEAR 16, ITEM17")]
    [InlineData(17, "TapSign, OK, drag Item1 hole, TapDoll1, OK, drag Item2 boss2, TapEventPoint, wait 8", "cl1, CLEAR 17, ITEM18, ITEM19")]
    [InlineData(18, "TapHummer, OK, drag Item1 crack_L, wait 3, TapCrack2, wait 8", "cl1, CLEAR 18, PICTURE27, ITEM20")]
    [InlineData(19, "TapTrashBbox1, TapScoop, OK, drag Item2 crack_R, TapGrass1_L, OK, drag Item1 hole, TapBench, wait 10", "cl1, CLEAR 19, PICTURE28, ITEM9, ITEM21")]
    [InlineData(20, "TapBag2, OK, drag Item1 trap, wait 4, OK, drag Item2 spa, TapSpa, wait 5", "cl10, CLEAR 20, ITEM22, ITEM23")]
    [InlineData(21, "TapSand2, OK, drag Item1 eventPoint, TapSeaweed, OK, drag Item2 boss2, TapHole5_R, wait 5", "cl1, CLEAR 21")]
    [InlineData(22, "TapBoy5, wait 2, OK, drag Item1 okama, wait 2, OK, TapChair, OK, drag Item3 eventPoint, drag Item2 boss2, TapChair, wait 5", "cl1, CLEAR 22, PICTURE31, ITEM24")]
    [InlineData(23, "TapEventPoint, wait 6, TapHole7, wait 5", "cl11, CLEAR 23")]
    [InlineData(24, "TapMet, OK, drag Item1 eventPoint, TapOtsu, wait 20", "scene End, ITEM25")]
    public void ClearRoute(int stage, string route, string results) => Expect(PlayStage(stage, route), results);

    /// <summary>
    /// Each case makes one losing move. Stage 23 has two cases with different out results, and
    /// stages 16 and 18 lose only after an item is used on the wrong target.
    /// </summary>
    [Theory]
    [InlineData(2, "TapBench, wait 5", "go1, PICTURE2")]
    [InlineData(3, "TapBall, wait 8", "go1")]
    [InlineData(4, "TapCurtain1_R, wait 4", "go2, PICTURE4")]
    [InlineData(5, "TapStatue2, wait 5", "go1")]
    [InlineData(6, "TapTable1_R, wait 5", "go3")]
    [InlineData(7, "TapToilet2, wait 5", "go4, PICTURE9")]
    [InlineData(10, "TapToilet4, wait 4", "go2, PICTURE13")]
    [InlineData(11, "TapGirl1, wait 3", "go6, PICTURE15")]
    [InlineData(12, "TapOkama3, wait 4", "go7")]
    [InlineData(13, "TapPeal2, wait 5", "go1")]
    [InlineData(14, "TapBucket1, wait 5", "go3, PICTURE21")]
    [InlineData(15, "TapEventPoint1, wait 3", "go8, PICTURE22")]
    [InlineData(16, "TapShaver, OK, drag Item1 boss2, wait 3", "go10, PICTURE25")]
    [InlineData(17, "TapHole, wait 3", "go9")]
    [InlineData(18, "TapHummer, OK, drag Item1 crack_R, wait 5", "go1, PICTURE26")]
    [InlineData(19, "TapGrass1_U, wait 6", "go1, PICTURE29")]
    [InlineData(20, "TapSpa, wait 4", "go1")]
    [InlineData(21, "TapHole5_L, wait 5", "go9, PICTURE30")]
    [InlineData(22, "TapMark, wait 4", "go1")]
    [InlineData(23, "TapTrashbox1, TapGun, OK, wait 3", "go4")]
    [InlineData(23, "TapEventPoint, wait 6, TapKabu2, wait 6", "go1, PICTURE32")]
    public void OutRoute(int stage, string route, string results) => Expect(PlayStage(stage, route), results);

    [Fact]
    public void StageSixLeftTableBeforeTheBananasLeavesTheOutRouteAlone()
    {
        // The left table is tapped before the banana steps of the clear route, and this must not
        // change the right table's out result.
        var lines = PlayStage(6, "TapTable1_L, TapTable1_R, wait 5");
        Expect(lines, "go3");
        //nothing brings the boss back at the table's 1 s mark
        Assert.DoesNotContain("show boss2", lines);
    }

    [Fact]
    public void StageElevenDrumPlaysTheBandOnceAndNoMusicWhileTheSoundIsOff()
    {
        // The same route is replayed below with the sound off, so the two runs differ only by
        // TapSoundBtn.
        const string drum = "TapTrash_R, TapStick, OK, drag Item1 drum, wait 8";
        var lines = PlayStage(11, drum);
        // Assert.Single with a value fails on zero or on two matches, so the band music and its
        // sound effect must each be logged exactly once.
        Assert.Single(lines, "bgm BGM_no");
        Assert.Single(lines, "se band");

        // TapSoundBtn is pressed on the stage select, before entering the stage, so the setting
        // must carry into the stage. The clear is still expected while the music line is gone.
        lines = Play.Run(Play.NewSave("FirstOpen 1"), "TapStartBtn, wait 1, TapSoundBtn, TapSelectNo 11, wait 2, " + drum);
        Expect(lines, "cl6, CLEAR 11");
        Assert.DoesNotContain("bgm BGM_no", lines);
    }

    [Fact]
    public void StageEightDressesTheBossInTheRegent()
    {
        var lines = PlayStage(8, "tap NumberCheck 1, OK, drag Item1 boss2");
        Play.InOrder(lines, "text inStageNo 关卡8", "show Item1", "show boss25", "se clothe");
        // GameObject.Find returns only active objects, so Item1 must no longer be active once it
        // has been dragged onto the boss.
        Assert.Null(GameObject.Find("Item1"));
    }

    [Fact]
    public void StageNineLoadsWithTheCommonStageUiOnly()
    {
        // Pressing the right button swaps it for the left one, and the menu opens after that.
        var lines = PlayStage(9, "TapRightBtn, wait 1, TapMenuBtn");
        Play.InOrder(lines, "scene Stage9", "text inStageNo 关卡9", "show rightBtn", "hide rightBtn", "show leftBtn", "show menuPanel");
    }

    [Fact]
    public void ItemDialogFillsTheSlotsLeftToRightAndAUsedItemFreesItsSlot()
    {
        // Uses the same opening as stage 12's clear route, stopped before the last OK.
        var lines = PlayStage(12, "TapRod1, OK, drag Item1 okama, wait 2, OK, TapShelf1, TapApple, OK, TapDress, OK");
        Play.InOrder(lines, "show dialogPanel", "image itemImage Item/m52_rod1_pop", "hide dialogPanel", "show Item1",
            "show dialogPanel", "image itemImage Item/m54_hair_pop", "hide dialogPanel", "show Item2");
        //the rod stays after its use; the hair, the apple and the dress take the next slots
        Assert.Equal(new[] { "space1", "space2", "space3", "space4" }, new[] { "Item1", "Item2", "Item3", "Item4" }.Select(i => GameObject.Find(i).tag));
        // Item1 sits at -272 in space1 and Item5 later sits at -136 in space2, so with Item4 at
        // 136 in space4 the slots are 136 apart.
        Assert.Equal(136, GameObject.Find("Item4").transform.localPosition.x);
        // Host.Command carries on the session that Play.Run left loaded, so what follows is
        // checked through Play.Screen() rather than the lines already returned.
        Host.Command("wait 1");
        Host.Command("tap TapOKbtn");
        //the three make the dress set, which takes the first slot they freed; the used items leave the screen
        Play.InOrder(Play.Screen(), "image itemImage Item/m130_dressSet_pop", "hide Item2", "hide Item3", "hide Item4", "show Item5");
        // The dress set reuses space2, the first slot that Item2 freed, instead of taking a fifth
        // slot.
        Assert.Equal("space2", GameObject.Find("Item5").tag);
        Assert.Equal(-136, GameObject.Find("Item5").transform.localPosition.x);
        // Item2 must not be found once Item5 has replaced it.
        Assert.Null(GameObject.Find("Item2"));
    }

    [Fact]
    public void ADropOnNothingPutsTheItemBack()
    {
        // Both runs start from fresh saves. The second run adds only a drag of Item1 with no
        // target.
        var picked = PlayStage(2, "TapHyakuen, OK");
        var dropped = PlayStage(2, "TapHyakuen, OK, drag Item1");
        // Equal logs mean the drop on empty ground logs nothing of its own.
        Assert.Equal(picked, dropped);
        // The dropped item is back in its first slot at -272.
        Assert.Equal(-272, GameObject.Find("Item1").transform.localPosition.x);
        Assert.Equal("space1", GameObject.Find("Item1").tag);
    }
}
