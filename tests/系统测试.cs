/*
 * Checks the built-in level scene 系统. Each test replaces the built-in list with three copies of 转弯
 * before entering. The tests cover how the map is built frame by frame, swipe movement, reaching
 * the goal, the stored reached level, refresh and the level list. 地图动画 reads flags of the map
 * animator to follow its state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class 系统测试 : 游戏
{
    /// <summary>The menu with three built-in levels of this layout, then 进入系统关卡 and N frames.</summary>
    private static void 进入(int 已达 = 0, int 帧 = 25)
    {
        PlayerPrefs.SetInt("xt最大关卡", 已达);
        开始();
        Player.数据.BM_系统地图数据.Clear();
        // Three levels let one test go through the last level and wrap back to 0.
        Player.数据.BM_系统地图数据.AddRange(new[] { 转弯, 转弯, 转弯 });
        // Start runs again here so the menu uses the replaced list.
        UI_按钮.UI_按钮_.Start();
        做("click 进入系统关卡", "wait " + 帧);
    }

    private static Vector3 棋子 => Engine.Components<操作>().Single().transform.position;
    private static bool 地图动画(string 参数) => 动画控制器.an控制器.an_地图_y.GetBool(参数);

    [Fact]
    public void 进入已达关卡逐格建出()
    {
        进入(1, 5);
        Assert.Equal("系统", Engine.SceneName);
        Assert.Equal("1", 字("关卡显示"));
        // 转弯 has 14 wall cells (5+2+2+5), so 2 to 12 # after five frames means the walls are only
        // partly built.
        Assert.InRange(Player.Show().Count(c => c == '#'), 2, 12);
        Assert.False(地图动画("yn"));
        做("wait 20");
        Assert.Contains("  #####\n  #..G#\n  #@..#\n  #####", Player.Show());
        Assert.True(地图动画("yn"));
        Assert.False(地图动画("刷新"));
    }

    [Fact]
    public void 滑动沿大轴滑到墙前_滑动中不再转向()
    {
        进入();
        Assert.Equal(new Vector3(1.5f, 1.5f, 0), 棋子);
        // In a 300 right, 100 up drag the larger axis wins; the up swipe sent mid-slide is ignored
        // and the piece stops at (3.5,1.5).
        做("drag 5 5 5 5", "wait 5", "drag 0 0 300 100");
        Assert.Equal(1.6f, 棋子.x, 3);
        做("drag 0 0 0 300", "wait 30");
        Assert.Equal(new Vector3(3.5f, 1.5f, 0), 棋子);
        Assert.Contains("#..@#", Player.Show());
    }

    [Fact]
    public void D键重建棋子_相等两轴算竖向()
    {
        进入();
        // Key D puts the piece back at the start; a drag of equal x and y then moves it up.
        做("drag 0 0 300 0", "wait 30", "key D", "wait 25");
        Assert.Equal(new Vector3(1.5f, 1.5f, 0), 棋子);
        做("drag 0 0 100 100", "wait 30");
        Assert.Equal(new Vector3(1.5f, 2.5f, 0), 棋子);
    }

    [Fact]
    public void 到终点进下一关并存下_末关后回到0不降存档()
    {
        进入(1);
        // Reaching the goal stores level 2 within 15 frames; the goal of the last level (index 2)
        // wraps the display to 0 but leaves the stored value at 2.
        做("drag 0 0 300 0", "wait 30", "drag 0 0 0 300", "wait 15");
        Assert.False(地图动画("yn"));
        Assert.Equal(2, PlayerPrefs.GetInt("xt最大关卡"));
        做("wait 25");
        Assert.Equal("2", 字("关卡显示"));
        Assert.Equal(new Vector3(1.5f, 1.5f, 0), 棋子);
        做("drag 0 0 300 0", "wait 30", "drag 0 0 0 300", "wait 40");
        Assert.Equal("0", 字("关卡显示"));
        Assert.Equal(2, PlayerPrefs.GetInt("xt最大关卡"));
        做("click 回到主界面");
        Assert.Equal("2", 字("系统当前关卡"));
        Player.Start();
        Assert.Equal("2", 字("系统当前关卡"));
        做("click 进入系统关卡");
        Assert.Equal("2", 字("关卡显示"));
    }

    [Fact]
    public void 刷新方法把棋子放回起点()
    {
        进入();
        // The 刷新 flag is set when refresh starts and cleared once the piece is back at (1.5,1.5).
        做("drag 0 0 300 0", "wait 30", "click 刷新方法");
        Assert.True(地图动画("刷新"));
        做("wait 25");
        Assert.Equal(new Vector3(1.5f, 1.5f, 0), 棋子);
        Assert.False(地图动画("刷新"));
    }

    [Fact]
    public void 关卡列表打开_选关_关闭()
    {
        进入();
        做("click AN_ui1_点击", "click 关卡列表生成");
        Assert.True(物("关卡列表obj").activeSelf);
        Assert.Equal("2", 字("列表/2/0"));
        // A level chosen 2 frames into a refresh leaves the display at 0; the same choice 25
        // frames later switches it to 2.
        做("click 刷新方法", "wait 2", "click 选择点击关卡 列表/2");
        Assert.Equal("0", 字("关卡显示"));
        做("wait 25", "click 选择点击关卡 列表/2", "click Play 关闭", "wait 2");
        Assert.Equal("2", 字("关卡显示"));
        Assert.False(物("关卡列表obj").activeSelf);
        Assert.False(动画控制器.an控制器.关卡列表.GetBool("bo1"));
    }

    [Fact]
    public void 回到主界面()
    {
        进入();
        做("click 回到主界面");
        Assert.Equal("主界面", Engine.SceneName);
    }
}
