/*
 * Plays routes from the title to the ending and checks the printed lines in order and the saved
 * prefs. A test that runs twice on one save has the second Host.Start reopen that file, so the
 * first run's progress steers the second. A wait follows each scene-changing tap, as the load
 * happens at the next frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests
{
    [Fact]
    public void FirstLaunchGoesThroughTheOpeningToStageOneAndLaterLaunchesToTheStageSelect()
    {
        string save = Play.NewSave();
        // An empty save: the start goes to the Opening, whose return leads to Stage1; wait 10 lets
        // the clear panel show after TapBucket1.
        var first = Play.Run(save, "TapStartBtn, wait 1, TapReturnBtn, wait 1, TapBucket1, wait 10");
        Play.InOrder(first, "scene Title", "scene Opening", "prefs FirstOpen 1", "scene Stage1", "show clearPanel", "image clearImage cl,go/cl1");
        Assert.Equal(1, PlayerPrefs.GetInt("CLEAR"));
        Assert.Equal(1, PlayerPrefs.GetInt("PICTURE1"));

        // The same file, now holding FirstOpen 1, skips the Opening.
        var later = Play.Run(save, "TapStartBtn, wait 1");
        Play.InOrder(later, "scene Title", "scene StageSelect");
        Assert.DoesNotContain("scene Opening", later);
    }

    [Fact]
    public void OpeningShowsItsReturnAfterItPlaysOnlyTheFirstTime()
    {
        //the first time, the return button comes once the boss has run off
        var lines = Play.Run(Play.NewSave(), "TapStartBtn, wait 1, wait 15");
        Play.InOrder(lines, "scene Opening", "se opEnd", "show returnBtn");
        Assert.Single(lines, "show returnBtn");

        lines = Play.Run(Play.NewSave("FirstOpen 1"), "TapStartBtn, wait 1, TapOpeningBtn, wait 1, TapReturnBtn, wait 1");
        Play.InOrder(lines, "scene StageSelect", "scene Opening", "show returnBtn", "scene StageSelect");
    }

    [Fact]
    public void StageSelectOpensStagesUpToTheNextOneAndPages()
    {
        var lines = Play.Run(Play.NewSave("FirstOpen 1", "CLEAR 7"), "TapStartBtn, wait 1, TapRightBtn, wait 1, TapLeftBtn, wait 1, TapSelectNo 3, wait 1");
        for (int i = 0; i < 24; i++)
        {
            // With CLEAR 7, buttons 0 to 7 open (the seven cleared stages and the next one) and
            // only 0 to 6 carry the OK mark.
            Assert.Equal(i >= 8, lines.Contains("disable stageBtns[" + i + "]"));
            Assert.Equal(i < 7, lines.Contains("show stageBtns[" + i + "]/OK"));
        }
        Play.InOrder(lines, "text pageNoText 2 / 4", "text pageNoText 3 / 4", "text pageNoText 2 / 4", "scene Stage3");
    }

    [Fact]
    public void FooterSettingsSoundInfoAndAlbumsWithTheirNewMarks()
    {
        string save = Play.NewSave("FirstOpen 1", "PIC_NEW 1", "ITEM_NEW 1");
        var lines = Play.Run(save, "TapStartBtn, wait 1, TapSettingBtn, TapFooterCancelBtn, TapSoundBtn, TapSettingBtn, TapSoundBtn, TapInfoBtn, TapPictureLibraryBtn, wait 1");
        Play.InOrder(lines, "show picNew", "show itemNew", "show settingPanel", "hide settingPanel", "bgm stop", "image soundBtn soundOff",
            "show settingPanel", "bgm BGM", "image soundBtn soundOn", "url https://studio.example/", "prefs PIC_NEW 0", "hide picNew", "scene PictureLibrary");
        // Between muting and unmuting, no sound effect line may appear, even for the taps made in
        // that span.
        int off = lines.IndexOf("image soundBtn soundOff");
        Assert.DoesNotContain(lines.Skip(off).TakeWhile(l => l != "image soundBtn soundOn"), l => l.StartsWith("se "));

        // PIC_NEW was saved as 0 by the first run, so only the item mark shows.
        lines = Play.Run(save, "TapStartBtn, wait 1, TapItemLibraryBtn, wait 1");
        Assert.DoesNotContain("show picNew", lines);
        Play.InOrder(lines, "show itemNew", "prefs ITEM_NEW 0", "hide itemNew", "scene ItemLibrary");
    }

    [Fact]
    public void InStageSlidesMenuRetryAndEveryFourthOtherStageShowsAnAd()
    {
        // Enumerable.Repeat adds three more rounds, so the route leaves Stage4 by TapOtherStageBtn
        // four times; Host.Start had reset UIManager.adCount to 0.
        var lines = Play.Run(Play.NewSave("FirstOpen 1"), "TapStartBtn, wait 1, TapSelectNo 4, wait 2, TapRightBtn, wait 1, TapLeftBtn, wait 1, " +
            "TapMenuBtn, TapCancelBtn, TapRetryBtn, wait 2, TapOtherStageBtn, wait 1" +
            string.Concat(Enumerable.Repeat(", TapSelectNo 4, wait 2, TapOtherStageBtn, wait 1", 3)));
        Play.InOrder(lines, "scene Stage4", "text inStageNo 关卡4", "show rightBtn", "hide rightBtn", "show leftBtn", "show rightBtn", "hide leftBtn",
            "show menuPanel", "hide menuPanel", "scene Stage4", "scene StageSelect", "scene Stage4", "scene StageSelect", "scene Stage4", "scene StageSelect",
            "scene Stage4", "ad interVideoID", "scene StageSelect");
        // Only the fourth leave shows the interstitial; the retry and the first three show none.
        Assert.Single(lines, "ad interVideoID");
    }

    [Fact]
    public void EndingPlaysThenSavesTheLastStageAndGoesBack()
    {
        // OK becomes tap TapOKbtn; the drag drops Item1 on an object tagged eventPoint, made by
        // Host.Drag when absent.
        var lines = Play.Run(Play.NewSave("FirstOpen 1"), "TapStartBtn, wait 1, TapSelectNo 24, wait 2, TapMet, OK, drag Item1 eventPoint, TapOtsu, wait 20, wait 25, TapToBeBtn, wait 1");
        Play.InOrder(lines, "scene End", "bgm BGM_end", "show bossSerif", "hide bossSerif", "show toBeBtn",
            "prefs CLEAR 24", "prefs ITEM26 1", "bgm BGM", "scene StageSelect");
    }
}
