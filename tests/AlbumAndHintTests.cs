/*
 * Plays album and hint routes on fresh save files through Play.Run and checks the printed screen
 * lines: thumbnails locked until their key is saved, hints and answers bought with a rewarded ad
 * and then saved, and the error panel instead of an ad when the network is off.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AlbumAndHintTests
{
    [Fact]
    public void PictureAlbumLocksUnseenPicturesAndSellsHintsForAnAd()
    {
        // With PICTURE1 saved, thumbnails[1] stays unlocked and shows no HintKey mark;
        // TapThumbnail 1 becomes tap TapThumbnail 1, which passes 1 to the handler.
        var lines = Play.Run(Play.NewSave("FirstOpen 1", "PICTURE1 1"),
            "TapStartBtn, wait 1, TapPictureLibraryBtn, wait 1, TapThumbnail 1, TapOkBtn, TapHintKey 2, TapViewHintBtn, wait 2, TapCancelBtn");
        Assert.DoesNotContain("image thumbnails[1] noGet", lines);
        Assert.DoesNotContain("show thumbnails[1]/HintKey", lines);
        // Indexes 2 to 32 have no PICTURE key in this save, so each must be disabled, drawn as
        // noGet and marked, in that order.
        for (int i = 2; i <= 32; i++)
            Play.InOrder(lines, "disable thumbnails[" + i + "]", "image thumbnails[" + i + "] noGet", "show thumbnails[" + i + "]/HintKey");
        Play.InOrder(lines, "show dialogPanel", "text pictureStatusText 关卡1：老板被水桶扣住，逃脱成功。", "image pictureImage Picture/p01",
            "hide dialogPanel", "show hintPanel", "show viewHintBtn", "text hintLogText 关卡4：点击右边的帘子。",
            "ad rewardID", "hide viewHintBtn", "analytics viewReward Album=OpenHint", "hide hintPanel");
    }

    [Fact]
    public void PictureAlbumOfflineShowsTheErrorPanelAndNoAd()
    {
        // net off is typed just before TapViewHintBtn, so that tap finds no connection.
        var lines = Play.Run(Play.NewSave("FirstOpen 1"),
            "TapStartBtn, wait 1, TapPictureLibraryBtn, wait 1, TapHintKey 0, net off, TapViewHintBtn, wait 2, TapErrorPanelOK");
        Play.InOrder(lines, "show errorPanel", "analytics viewReward Album=NetworkError", "hide errorPanel");
        Assert.DoesNotContain("ad rewardID", lines);
        Assert.Contains("show viewHintBtn", lines);
        Assert.DoesNotContain("hide viewHintBtn", lines);
    }

    [Fact]
    public void ItemAlbumShowsAnItemOnlyOnceItIsFound()
    {
        var lines = Play.Run(Play.NewSave("FirstOpen 1", "ITEM1 1"),
            "TapStartBtn, wait 1, TapItemLibraryBtn, wait 1, TapThumbnail 1, TapOkBtn, TapReturnBtn, wait 1");
        Assert.DoesNotContain("image thumbnails[1] noGet", lines);
        for (int i = 2; i <= 26; i++)
            Play.InOrder(lines, "disable thumbnails[" + i + "]", "image thumbnails[" + i + "] noGet");
        Play.InOrder(lines, "show dialogPanel", "text itemNameText 100日元", "text itemStatusText 关卡2地上捡到的硬币。",
            "image itemImage Item/m06_100yen_pop", "hide dialogPanel", "scene StageSelect");
    }

    [Fact]
    public void HintsAreBoughtOnceThenShownAgainWithoutAnAd()
    {
        // Step names keep the handlers' own spelling, since Host.Tap looks methods up by exact
        // name; TapRetryBtn reloads Stage5 with the saved VIEW_HINT5 and VIEW_ANSWER5.
        var lines = Play.Run(Play.NewSave("FirstOpen 1"), "TapStartBtn, wait 1, TapSelectNo 5, wait 2, TapHintBtn, TapViweHintBtn, wait 2, " +
            "TapViweAnswerBtn, wait 2, TapHintCanselBtn, TapRetryBtn, wait 1, TapHintBtn");
        string hint = "text HintPanel/HintLog/HintTextBox 油漆可以给老板变个样。";
        string answer = "text HintPanel/AnswerLog/AnswerTextBox 拾取油漆，拖到老板身上，再点击右边的雕像。";
        Play.InOrder(lines, "scene Stage5", "show HintPanel", "ad rewardID", hint, "show viewAnswerBtn", "prefs VIEW_HINT5 1",
            "ad rewardID", answer, "prefs VIEW_ANSWER5 1", "hide HintPanel", "scene Stage5", "show HintPanel", hint, answer);
        // Two ads, one per purchase: the hint and answer shown again after the retry cost none.
        Assert.Equal(2, lines.Count(l => l == "ad rewardID"));
    }

    [Fact]
    public void HintOfflineShowsTheErrorPanelAndSavesNothing()
    {
        var lines = Play.Run(Play.NewSave("FirstOpen 1"), "TapStartBtn, wait 1, TapSelectNo 2, wait 2, TapHintBtn, net off, TapViweHintBtn, wait 2, TapErrorPanelOK");
        Play.InOrder(lines, "show errorPanel", "analytics viewReward Result=NetworkError", "hide errorPanel");
        // GetInt reads the values Host.Start opened for this save; an unset key gives 0.
        Assert.Equal(0, PlayerPrefs.GetInt("VIEW_HINT2"));
    }
}
