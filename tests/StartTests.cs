using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstLaunchPlaysStageOneToItsClear()
    {
        var lines = Play.Run(Play.NewSave(), "tap TapStartBtn, wait 1, tap TapReturnBtn, wait 1, TapBucket1, wait 10");
        Play.InOrder(lines, "scene Title", "scene Opening", "scene Stage1", "show clearPanel", "image clearImage cl,go/cl1");
        Assert.Equal(1, PlayerPrefs.GetInt("CLEAR"));
        Assert.Equal(1, PlayerPrefs.GetInt("PICTURE1"));
    }
}
