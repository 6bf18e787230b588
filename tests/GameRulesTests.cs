using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameRulesTests : GameTest
{
    [Fact]
    public void SowingFromBlacksLastPitSkipsWhitesStoreAndWraps()
    {
        Game("Single", "Black");
        Board(4, 4, 4, 4, 4, 4, 0, 4, 4, 4, 4, 4, 10, 0);
        Tap("Black6Button");
        Run(4);
        Assert.Equal(new[] { 5, 5, 5, 5, 5, 5, 0, 5, 5, 5, 4, 4, 0, 1 }, Counts());
    }
}
