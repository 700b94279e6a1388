/*
 * Checks the single-level scene, which is entered from the menu's own, edit and favourite lists or
 * from a typed share code. Player.Show draws the built map as text, with walls as #, the piece as
 * @ and the goal as G. A built map is checked only after enough frames have passed.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class 单关卡测试 : 游戏
{
    /// <summary>
    /// Rows from the bottom: start at (1,1), goal at (1,3), in a column 3 wide and 5 tall.
    /// </summary>
    private static readonly string 竖 = 码("乙", "111;131;101;141;111;", "3,5,1,");

    private static Vector3 棋子 => Engine.Components<操作>().Single().transform.position;

    [Fact]
    public void 我的和收藏关卡在单关卡逐格建出()
    {
        开始(new[] { 转弯, 竖 }, new[] { 转弯 });
        做("click 进入我的关卡 关卡我的创建栏/1/0/0", "wait 3");
        Assert.Equal("单关卡", Engine.SceneName);
        // Three frames after entering, no P component exists yet, but 15 frames later the whole
        // map shows.
        Assert.Empty(Engine.Components<P>());
        做("wait 15");
        Assert.Contains("  ###\n  #G#\n  #.#\n  #@#\n  ###", Player.Show());
        做("click 返回主界面", "click 进入编辑收藏关卡 编辑我的创建栏/0/0/0", "wait 25");
        Assert.Contains("  #####\n  #..G#\n  #@..#\n  #####", Player.Show());
        做("click 返回主界面", "click 进入收藏关卡 关卡收藏创建栏/0/0/0", "wait 25");
        Assert.Contains("  #####\n  #..G#\n  #@..#\n  #####", Player.Show());
    }

    [Fact]
    public void 滑动停在墙前和终点上_返回主界面()
    {
        开始(new[] { 转弯 });
        // The zero-length drag moves nothing; the right swipe stops at cell (3,1), whose centre is
        // (3.5,1.5), and the up swipe then reaches the goal row at y 2.5.
        做("click 进入我的关卡 关卡我的创建栏/0/0/0", "wait 25", "drag 5 5 5 5", "drag 0 0 300 0", "wait 30");
        Assert.Equal(new Vector3(3.5f, 1.5f, 0), 棋子);
        做("drag 0 0 0 300", "wait 30");
        Assert.Equal(2.5f, 棋子.y, 3);
        Assert.False(编辑操作.编辑操作_.移动);
        做("click 返回主界面");
        Assert.Equal("主界面", Engine.SceneName);
    }

    [Fact]
    public void 好分享码加入收藏并打开()
    {
        开始(null, new[] { 转弯 });
        做("type 添加输入 " + 竖, "click 添加新地图", "wait 20");
        Assert.Equal("单关卡", Engine.SceneName);
        Assert.Contains("  ###\n  #G#\n  #.#\n  #@#\n  ###", Player.Show());
        // After a restart the favourites count is 2, so the added code was stored.
        Player.Start();
        Assert.Equal("我的收藏：2", 字("收藏关卡总数"));
        Assert.Equal("乙", 字("关卡收藏创建栏/1/0/1"));
    }

    [Fact]
    public void 坏分享码输入错误_留在主界面()
    {
        开始();
        // Each bad code gives its own error text: random bytes, a compressed text with too few
        // segments, and a size that is not numeric.
        做("type 添加输入 " + Convert.ToBase64String(new byte[] { 1, 2, 3, 4, 5, 6 }), "click 添加新地图");
        Assert.Equal("输入错误:J", 字("错误提示"));
        做("type 添加输入 " + new BJ_显示().CompressString("1111;#4,1,1,#0,0,0,"), "click 添加新地图");
        Assert.Equal("输入错误3", 字("错误提示"));
        做("type 添加输入 " + 码("甲", 大小: "a,b,1,"), "click 添加新地图");
        Assert.Equal("输入错误", 字("错误提示"));
        Assert.Equal("主界面", Engine.SceneName);
        Assert.Equal("", PlayerPrefs.GetString("收藏关卡数据"));
        Assert.Equal("我的收藏：0", 字("收藏关卡总数"));
    }
}
