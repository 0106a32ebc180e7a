/*
 * Checks table loading: GameConfigData parsing tab-separated text, and GameConfig finding rows by
 * id in every table.
 */
using System.Linq;
using Xunit;

public class ConfigTests
{
    [Fact]
    public void GameConfigData_ReadsRowsAfterTheSkippedLineAndABlankWindowsLine_AndStopsAtAWrongColumnCount()
    {
        // Header row, a skipped second line, row 1, a blank CRLF line, row 2, then "3" with one
        // column, which ends reading so row 4 is never seen.
        string text = "ID\tname\r\n说明\t名字\r\n1\tfirst\r\n\r\n2\tsecond\r\n3\n4\tfourth\n";
        GameConfigData data = new GameConfigData(text, "t");

        Assert.Equal(new[] { "1", "2" }, data.getLines().Select(d => d["ID"]));
        Assert.Equal("second", data.getLines()[1]["name"]);
    }
}

public class GameConfigTests
{
    [Fact]
    public void GameConfig_LoadsEveryTable_AndFindsEachLookedUpRowByItsId()
    {
        GameConfig c = GameConfig.Instance;
        // Each table's lookup method paired with an id whose row must echo it in its ID column.
        var lookups = new (System.Func<int, System.Collections.Generic.Dictionary<string, string>> find, int id)[]
        {
            (c.getHero, 5), (c.getHeroSkill, 102), (c.getShengWu, 8), (c.getGuaiwu, 7), (c.getProp, 11),
            (c.getChengjiu, 14), (c.getVip, 5), (c.getRoleSkillbyId, 11007), (c.getJianglibyId, 6),
            (c.getHuodongByID, 2), (c.getSpecialPropById, 2), (c.getIntegralShopById, 5), (c.getTequanVipByID, 10),
            (c.getYuanhunbyId, 30), (c.getQiandaoById, 7), (c.getChoujiangbyId, 30),
        };
        foreach (var l in lookups)
            Assert.Equal(l.id.ToString(), l.find(l.id)["ID"]);
        // An id with no row yields null, not an exception.
        Assert.Null(c.getHero(999));
        Assert.Equal(11, c.getBiSaiData().Count);
    }
}
