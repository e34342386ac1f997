/*
 * Checks the editor-side data classes: Limit's wall colliders and the CircleRenderer outline,
 * ScriptableInfo tables, the InfoTest menu actions, GameData's level lookup and style restoring,
 * and the State timer. Private members are set and callbacks such as OnValidate are called through
 * Make, so each test triggers by hand what an inspector change would. OnEllipse is the shared
 * check for point rings.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class EditorDataTests
{
    /// <summary>
    /// A closed ring has segments + 1 points. Point i lies at angle 20° + i·360°/segments, with x =
    /// sin·x radius and z = cos·z radius, so for 16 segments point 4 sits at 110°.
    /// </summary>
    static void OnEllipse(Vector3[] points, int segments, float x, float z)
    {
        Assert.Equal(segments + 1, points.Length);
        for (int i = 0; i < points.Length; i++)
        {
            float a = (20f + i * 360f / segments) * Mathf.Deg2Rad;
            Assert.True(Vector3.Distance(new Vector3(Mathf.Sin(a) * x, 0f, Mathf.Cos(a) * z), points[i]) < 1e-3f);
        }
    }

    [Fact]
    public void LimitWallsSpanEachEdgeOfItsEllipseFacingTheCentroidAndCircleLaysOutItsEllipse()
    {
        Play.Level();
        Limit limit = Play.Find<Limit>("Limit");
        limit.CreateColliders();
        Vector3[] p = limit.GetPoints();
        // The limit is a 16-edge ellipse with radii 45 by 35. Each of its 16 walls sits on an
        // edge's midpoint, is as wide as that edge and faces the centroid.
        OnEllipse(p, 16, 45f, 35f);
        Assert.Equal(16, limit.childCount);
        // Take(16) drops the closing point, which lies at 380° and so repeats the first, so the
        // centroid counts each corner once.
        Vector3 center = p.Take(16).Aggregate(Vector3.zero, (a, b) => a + b) / 16f;
        for (int i = 0; i < 16; i++)
        {
            // The modulo wraps the last edge back to point 0.
            Vector3 next = p[(i + 1) % 16];
            Transform wall = limit.GetChild(i);
            Assert.True(Vector3.Distance((p[i] + next) / 2f, wall.position) < 1e-3f);
            Assert.Equal(Vector3.Distance(p[i], next), wall.GetComponent<BoxCollider>().size.x, 3);
            Assert.True(Vector3.Distance((center - wall.position).normalized, wall.forward) < 1e-3f);
        }
        LineRenderer line = Play.Find<LineRenderer>("Circle");
        // The Circle line starts as 32 segments of radius 3. After segments is set to 4 and x
        // radius to 2, OnValidate must rebuild 5 points while the z radius stays 3.
        OnEllipse(Enumerable.Range(0, line.positionCount).Select(line.GetPosition).ToArray(), 32, 3f, 3f);
        CircleRenderer circle = line.GetComponent<CircleRenderer>();
        circle.segments = 4;
        circle.xradius = 2f;
        Make.Call(circle, "OnValidate");
        OnEllipse(Enumerable.Range(0, line.positionCount).Select(line.GetPosition).ToArray(), 4, 2f, 3f);
    }

    [Fact]
    public void ScriptableInfoReadsItsTextAssetOrKeepsTheTypedTextWithoutOne()
    {
        Play.Fresh();
        // The shipped enemy table gives enemy 3 a health of 50.
        Assert.Equal(50f, Assets.enemies.GetObject("enemy", 3).Get<float>("health"));
        ScriptableInfo table = ScriptableObject.CreateInstance<ScriptableInfo>();
        // The text mixes CRLF and LF line ends and has a blank line between blocks, and OnValidate
        // must still find enemy 2's speed of 6.
        Make.Set(table, "_info", new Info { asset = new TextAsset("enemy:1\r\n-speed:5\n\nenemy:2\n-speed:6") });
        Make.Call(table, "OnValidate");
        Assert.Equal(6f, table.GetObject("enemy", 2).Get<float>("speed"));
        // With no asset, OnValidate keeps the typed text and reads x as 7.
        table.info.asset = null;
        table.info.text = "x:7";
        Make.Call(table, "OnValidate");
        Assert.Equal(7, table.Get<int>("x"));
    }

    [Fact]
    public void InfoTestMenuChecksLogWhatTheyReadFromTheirText()
    {
        Play.Fresh();
        InfoTest test = new GameObject("InfoTest").AddComponent<InfoTest>();
        // The object text opens with a line that is not a tag. The expected log holds only the two
        // enemy blocks, each headed in bold with a capitalised tag.
        Make.Set(test, "_title", "ship", "_properties", new[] { "speed", "lives" }, "_intTag", "lives", "_floatTag", "speed",
            "_boolTag", "boss", "_charTag", "rank", "_info", new Info { text = "ship:Falcon speed:2.5 lives:3 boss:true rank:A" },
            "_objectParent", new Info { text = "note\nenemy:1\n-speed:3\n-angularSpeed:90\n-weapon:2 fireRate:0.5 emit:3\nenemy:2\n-speed:4.5\n-angularSpeed:45\n-weapon:1 fireRate:1 emit:2" });
        string log = Play.Log(() =>
        {
            Make.Call(test, "Find");
            Make.Call(test, "FindDataTypes");
            Make.Call(test, "TestObjects");
        });
        Assert.Equal("Title: Falcon\nProperty: 2.5\nProperty: 3\nTitle: Falcon\nInt Value: 3\nFloat Value: 2.5\nBool Value: True\nChar Value: A\n"
            + "<b>Enemy:1</b>\nspeed:3\nangularSpeed:90\nweapon:2\nfireRate:0.5\nemit:3\n"
            + "<b>Enemy:2</b>\nspeed:4.5\nangularSpeed:45\nweapon:1\nfireRate:1\nemit:2\n", log);
    }

    [Fact]
    public void GameDataFindsLevelsByNameAndSceneStylesTheMenuAndRestoresPlayerColours()
    {
        Play.Fresh();
        GameData data = Game.data;
        Assert.Equal("Menu", data.activeLevel.name);
        // Get searches both menus and levels and GetMenu searches only menus, while GetLevelIndex
        // counts only levels, so Menu gives -1.
        Assert.Same(data.menus[1], data.Get("Credits"));
        Assert.Same(data.levels[0], data.Get("Level"));
        Assert.Null(data.GetMenu("Level"));
        Assert.Null(data.Get("Nowhere"));
        Assert.Equal(new[] { 0, 1, 2 }, data.menus.Select(l => l.index));
        Assert.Equal(0, data.GetLevelIndex("Level"));
        Assert.Equal(-1, data.GetLevelIndex("Menu"));
        GameData other = ScriptableObject.CreateInstance<GameData>();
        // This GameData has no menus, and its levels are the real levels followed by the menus.
        // GetNextLevel must give 1 for Level and -1 for both Mission Select and an unknown name.
        Make.Set(other, "_menus", new Level[0], "_levels", data.levels.Concat(data.menus).ToArray());
        Assert.Equal(new[] { 1, -1, -1 }, new[] { "Level", "Mission Select", "Nowhere" }.Select(other.GetNextLevel));
        Menu menu = Object.FindObjectOfType<Menu>();
        menu.title1.text = "X";
        menu.title2.color = Color.red;
        menu.button2.color = Color.red;
        menu.buttonShadow2.effectColor = Color.green;
        // UpdateMenuProperties must overwrite hand edits with the stored style, while
        // InitializeMenuProperties reads the current menu back into the private fields.
        data.UpdateMenuProperties();
        Assert.Equal("SPACE", menu.title1.text);
        Assert.Equal(Color.yellow, menu.title2.color);
        Assert.Equal(new Color(0.2f, 0.6f, 1f), menu.button2.color);
        Assert.Equal(Color.black, menu.buttonShadow2.effectColor);
        menu.title2.text = "SHIPS";
        Make.Call(other, "InitializeMenuProperties");
        Assert.Equal("SHIPS", Make.Get(other, "_titleText2"));
        Assert.Equal(Color.yellow, Make.Get(other, "_titleColor2"));
        Object.DestroyImmediate(other);
        // UpdatePlayerMats must restore the glass colour after it has been changed.
        Assets.playerGlass.color = Color.red;
        data.UpdatePlayerMats();
        Assert.Equal(new Color(0.6f, 0.9f, 1f, 0.5f), Assets.playerGlass.color);
        Play.Run("click PlayButton", "wait 0.2");
        Assert.Equal("Level", data.activeLevel.name);
    }

    [Fact]
    public void StateRunsStartOnceUpdatesUntilItsTimeOrExitThenExitsAndIsDone()
    {
        Play.Fresh();
        string log = "";
        UnityEvent start = new UnityEvent(), update = new UnityEvent(), exit = new UnityEvent();
        start.AddListener(() => log += "s");
        update.AddListener(() => log += "u");
        exit.AddListener(() => log += "x");
        State state = new State();
        // In a 0.04 s state the third update finishes it (done for i = 2 and 3), logging one
        // start, three updates and one exit, and the update after done adds nothing.
        Make.Set(state, "_time", 0.04f, "onStart", start, "onUpdate", update, "onExit", exit);
        state.Start();
        for (int i = 0; i < 4; i++)
        {
            Play.Run("");
            state.Update();
            Assert.Equal(i >= 2, state.done);
        }
        Assert.Equal("suuux", log);
        // Start clears an exit flag set beforehand, so the first update is not done. Setting exit
        // afterwards ends the state on the next update, which still logs u before x, adding suux.
        state.exit = true;
        state.Start();
        Play.Run("");
        state.Update();
        Assert.False(state.done);
        state.exit = true;
        state.Update();
        Assert.True(state.done);
        Assert.Equal("suuuxsuux", log);
    }
}
