/*
 * Checks the level editor: taps paint wall, start and goal tiles on the Tilemap Ti网格1, and start
 * and goal markers become children of it, which 标记 lists by name. Saving and running a test first
 * checks that there is exactly one start and one goal. Reaching the goal encodes the map as a
 * share code, which is shown, copied and stored as an own level. The menu later decodes the same
 * code into the same rows, size, origin and author.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Xunit;

public class 编辑测试 : 游戏
{
    // The piece stops on the cell before the right wall, then a swipe up reaches the goal.
    private static readonly string[] 转弯画 = { "#####", "#..G#", "#...#", "#@..#", "#####" };

    /// <summary>Paints rows (from the top: # wall, @ start, G goal) with taps, the bottom-left cell at (1,2).</summary>
    private static void 画(params string[] 行)
    {
        // Walls are tapped first, while the default wall tool is chosen; each start or goal is
        // queued with its tool click and done afterwards.
        var 标记 = new List<string>();
        for (int i = 0; i < 行.Length; i++)
            for (int x = 0; x < 行[i].Length; x++)
            {
                // Cells are 100 px apart: bottom-left character (0,0) taps (150,250), which lands
                // on cell (1,2), just as tap 50 150 paints cell (0,1).
                var 点 = $"tap {x * 100 + 150} {(行.Length - 1 - i) * 100 + 250}";
                if (行[i][x] == '#') 做(点);
                else if (行[i][x] != '.') 标记.AddRange(new[] { "click 选择瓦片类型 " + (行[i][x] == '@' ? "起点" : "终点"), 点 });
            }
        做(标记.ToArray());
    }

    private static Tilemap 网格 => 物("Ti网格1").GetComponent<Tilemap>();
    private static string[] 标记 => Enumerable.Range(0, 网格.transform.childCount).Select(i => 网格.transform.GetChild(i).name).ToArray();
    private static void 运行() => 做("click 单储存", "click 运行判断");

    [Fact]
    public void 工具画墙_放起点终点一格一个_擦除()
    {
        开始();
        做("click 创建新编辑");
        Assert.Equal("墙", 字("控制台信息"));
        Assert.True(物("tra瓦片列表/0/0").activeSelf);
        做("tap 50 150");
        Assert.NotNull(网格.GetTile(new Vector3Int(0, 1, 0)));
        Assert.Equal("0,1,0", 字("控制台二维信息"));
        // Tapping a cell twice and then placing a goal there leaves a single marker, so one cell
        // holds one marker.
        做("click 选择瓦片类型 起点", "tap 150 150", "tap 150 150");
        Assert.Equal(new[] { "起点" }, 标记);
        做("click 选择瓦片类型 终点", "tap 150 150");
        Assert.Equal(new[] { "终点" }, 标记);
        做("click 选择瓦片类型 擦除", "tap 50 150", "tap 150 150");
        Assert.Equal("擦除", 字("控制台信息"));
        Assert.Null(网格.GetTile(new Vector3Int(0, 1, 0)));
        Assert.Empty(标记);
    }

    [Fact]
    public void 全部清除瓦片后点击不再画()
    {
        开始();
        做("click 创建新编辑");
        画(转弯画);
        做("click 全部清除瓦片", "tap 50 50");
        Assert.Equal("全部清除", 字("控制台信息"));
        // After clearing, the grid size is 0 and the later tap paints nothing.
        Assert.Equal(0, 网格.size.x);
        Assert.Empty(标记);
    }

    [Fact]
    public void 一个起点一个终点才开始测试()
    {
        开始();
        做("click 创建新编辑");
        画(转弯画);
        运行();
        Assert.Equal("运行检测", 字("控制台信息"));
        Assert.True(物("编辑操作").activeSelf);
    }

    [Fact]
    public void 运行判断报出第一个不对之处并重开面板()
    {
        开始();
        做("click 创建新编辑");
        // The cases are listed in the order the checks report them: a missing goal, two goals, a
        // missing start, then two starts.
        foreach (var (行, 信息) in new[] { ("#@.#", "没有检测到终点"), ("#GG#", "终点必须只有一个"), ("#.G#", "没有检测到起点"), ("@@G#", "起点必须只有一个") })
        {
            做("click 全部清除瓦片", "click 选择瓦片类型 墙");
            画(行);
            // Hiding both panels first shows that a failed run opens them again.
            物("ui操作").SetActive(false);
            物("材料列表").SetActive(false);
            运行();
            Assert.Equal(信息, 字("控制台信息"));
            Assert.True(物("ui操作").activeSelf && 物("材料列表").activeSelf);
            Assert.False(物("编辑操作").activeSelf);
        }
    }

    [Fact]
    public void 测试到终点打包分享码并存为我的关卡_菜单解出同一关()
    {
        开始();
        做("click 创建新编辑");
        画(转弯画);
        运行();
        做("drag 0 0 300 0", "wait 30");
        // The painted start is cell (2,3); the right swipe stops at (4,3), just left of the wall
        // at x 5.
        Assert.Equal(new Vector3(4.5f, 3.5f, 0), Engine.Components<操作>().Single().transform.position);
        Assert.False(物("完成UI界面").activeSelf);
        做("drag 0 0 0 300", "wait 20");
        Assert.True(物("完成UI界面").activeSelf);
        var 码 = 字("地图编码显示text");
        Assert.Equal(码, 物("地图编码显示").GetComponent<InputField>().text);
        Assert.Equal(码, GUIUtility.systemCopyBuffer);
        // The new code is the only own level, stored with the "\r" prefix.
        Assert.Equal("\r" + 码, PlayerPrefs.GetString("我的关卡数据"));

        做("click 返回主界面");
        Assert.Equal("我的创建：1", 字("我的关卡总数"));
        var 关 = Player.数据.D_我的地图数据.Single();
        // The rows are read from the bottom, and the origin (1,2) is the painted bottom-left cell.
        Assert.Equal(new[] { "11111", "13001", "10001", "10041", "11111", "" }, 关.xy.Select(r => string.Concat(r)));
        Assert.Equal(new Vector3Int(5, 5, 0), 关.包围盒.size);
        Assert.Equal(new Vector3Int(1, 2, 0), 关.包围盒.position);
        Assert.Equal("小明", 关.作者);
        做("type 添加输入 " + 码, "click 添加新地图", "wait 25");
        Assert.Contains(string.Join("\n  ", 转弯画), Player.Show());
    }

    [Fact]
    public void 编辑我的关卡画出原关_测试后覆盖原条目()
    {
        // The second level has the same layout, size and origin as the painted map, so editing row
        // 1 redraws it exactly.
        开始(new[] { 码("甲"), 码("乙", "11111;13001;10001;10041;11111;", "5,5,1,", "1,2,0,") });
        做("click 编辑关卡 编辑我的创建栏/1/0/0");
        Assert.Contains(string.Join("\n  ", 转弯画), Player.Show());
        Assert.Equal(new[] { "终点", "起点" }, 标记.OrderBy(n => n, System.StringComparer.Ordinal));
        运行();
        做("drag 0 0 300 0", "wait 30", "drag 0 0 0 300", "wait 20");
        // Passing the test replaces entry 1 rather than adding a third entry, and its author
        // becomes the current player.
        Assert.Equal(2, Player.数据.BM_我的地图数据.Count);
        Assert.Equal(字("地图编码显示text"), Player.数据.BM_我的地图数据[1]);
        做("click 返回主界面");
        Assert.Equal(new[] { "甲", "小明" }, Player.数据.D_我的地图数据.Select(d => d.作者));
    }
}
