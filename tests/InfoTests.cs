/*
 * Parses Info text through Read, which sets the text and calls Initialize before any lookup, then
 * checks property, object and line access.
 */
using Xunit;

public class InfoTests
{
    private static Info Read(string text)
    {
        Info info = new Info { text = text };
        info.Initialize();
        return info;
    }

    [Fact]
    public void GetReadsPropertiesAndGetObjectsReadTaggedBlocks()
    {
        // Lines may end with CRLF. Lines starting with - belong to the enemy block above and are
        // stored without the dash, and a line can carry extra key:value pairs that Get reads with
        // two names.
        Info info = Read("name:test\nweapon:2 fireRate:0.5 tilt:-1.5\r\nenemy:1\n-speed:5\n-health:20\n\nenemy:2\n-speed:-6\n-health:30\nboss:7\n");
        Info[] enemies = info.GetObjects("enemy");
        Assert.Equal(2, enemies.Length);
        Assert.Equal(-6, enemies[1].Get<int>("speed"));
        Assert.Equal(30f, enemies[1].Get<float>("health"));
        Assert.Equal(0.5f, info.Get<float>("weapon", "fireRate"));
        Assert.Equal(-1.5f, info.Get<float>("weapon", "tilt"));
        Assert.Equal(2, info.Get<int>("weapon"));
        Assert.Equal("test", info.Get<string>("name"));
        Info first = info.GetObject("enemy");
        Assert.Equal(new[] { "enemy:1", "speed:5", "health:20" }, first.lines);
        Assert.Equal(-6, info.GetObject("enemy", "2").Get<int>("speed"));
        Assert.Null(info.GetObject("enemy", "3"));
    }

    [Fact]
    public void GetLineClampsAtTheLastLineOrLoopsToTheFirst()
    {
        Info info = Read("a\nb\nc");
        // Four reads of three lines: clamping repeats c while looping returns to a, and Initialize
        // resets the cursor between the two runs.
        Assert.Equal("abcc", string.Concat(Next(info, LineOption.IncrementClamp)));
        info.Initialize();
        Assert.Equal("abca", string.Concat(Next(info, LineOption.IncrementLoop)));
    }

    private static string[] Next(Info info, LineOption option)
    {
        return new[] { info.GetLine(option), info.GetLine(option), info.GetLine(option), info.GetLine(option) };
    }
}
