using System.Linq;
using Xunit;

public class ConfigTests
{
    [Fact]
    public void GameConfigData_ReadsRowsAfterTheSkippedLine_AndStopsAtAWrongColumnCount()
    {
        string text = "ID\tname\r\n说明\t名字\r\n1\tfirst\r\n2\tsecond\r\n3\n4\tfourth\n";
        GameConfigData data = new GameConfigData(text, "t");

        Assert.Equal(new[] { "1", "2" }, data.getLines().Select(d => d["ID"]));
        Assert.Equal("second", data.getLines()[1]["name"]);
    }
}
