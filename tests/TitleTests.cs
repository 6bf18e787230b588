using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests : GameTest
{
    [Fact]
    public void FirstStartShowsFullStaminaTheGuideAndTheTitleButtons()
    {
        Title(guided: false);
        Assert.Equal("72/72", TextOf("TiLiText"));
        Assert.Matches(@"^00:(09:5\d|10:00)$", TextOf("TiLiCountdown"));
        Assert.NotNull(Find("GuideButton"));
        Assert.Contains("棋士", TextOf("LevelText"));
        Assert.Equal(1, Singleton.Instance.playerLevel);
        foreach (var name in new[] { "Arrow", "SoundButton", "RoleButton", "PersonButton", "SingleButton", "DoubleButton" })
            Assert.True(Get<Button>(name).interactable, name);
    }
}
