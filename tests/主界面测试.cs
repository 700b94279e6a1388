/*
 * Drives the menu scene through Player.Do commands (clicks, typed text, drags and frame waits) and
 * checks its UI texts, which objects are active, panel heights and the PlayerPrefs strings it
 * writes. Each test stores data first, either directly or through 开始 from 游戏, then starts the
 * program. Restarting with Player.Start inside a test shows what survives a relaunch.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class 主界面测试 : 游戏
{
    [Fact]
    public void 首次启动清空数据并要名字_重启后记得名字()
    {
        // No 名字 is stored, so this is a first launch: the test expects the stored level text wiped
        // and the 输入界面 panel shown until a name is confirmed.
        PlayerPrefs.SetString("我的关卡数据", "\r" + 码("旧"));
        Player.Start();
        Assert.True(物("输入界面").activeSelf);
        Assert.Equal("", PlayerPrefs.GetString("我的关卡数据"));
        做("type 添加输入id 小红", "click 确认ID");
        Assert.False(物("输入界面").activeSelf);
        Assert.Equal("小红", 字("个人数据"));
        // The second start finds the saved name, so the panel stays hidden.
        Player.Start();
        Assert.False(物("输入界面").activeSelf);
        Assert.Equal("小红", 字("个人数据"));
    }

    [Fact]
    public void 清除数据清空列表并再要名字()
    {
        开始(new[] { 码("甲") }, new[] { 码("乙") });
        做("click 清除数据");
        Assert.Equal("我的创建：0", 字("我的关卡总数"));
        Assert.Equal("我的收藏：0", 字("收藏关卡总数"));
        Assert.Equal(0, 物("编辑我的创建栏").transform.childCount + 物("关卡收藏创建栏").transform.childCount);
        Assert.True(物("输入界面").activeSelf);
        Assert.Equal("", PlayerPrefs.GetString("名字"));
    }

    [Fact]
    public void 退出游戏结束程序()
    {
        开始();
        // 做 returns the result of the last command, and this click is expected to give false.
        Assert.False(做("click 退出游戏"));
    }

    [Fact]
    public void 列表从存储的分享码读出_重启后仍是已达关卡()
    {
        PlayerPrefs.SetInt("xt最大关卡", 2);
        开始(new[] { 码("甲"), 码("乙") }, new[] { 码("丙") });
        // The shown total is one less than the number of built-in level codes.
        Assert.Equal((Player.数据.BM_系统地图数据.Count - 1).ToString(), 字("系统关卡总数"));
        Assert.Equal("2", 字("系统当前关卡"));
        Assert.Equal("我的创建：2", 字("我的关卡总数"));
        Assert.Equal("我的收藏：1", 字("收藏关卡总数"));
        // Row 1 of this list already holds its index text "1" while still inactive.
        Assert.False(物("关卡我的创建栏/1").activeSelf);
        Assert.Equal("1", 字("关卡我的创建栏/1/0/0"));
        Assert.Equal("乙", 字("编辑我的创建栏/1/0/1"));
        Assert.Equal("丙", 字("关卡收藏创建栏/0/0/1"));
    }

    [Fact]
    public void 解码给出行大小原点作者_读取文本丢掉短段()
    {
        PlayerPrefs.SetString("名字", "小明");
        // The stored text splits on "\r" into an empty segment, "12345", a code and another empty
        // segment; only the code yields a level, so segments of five characters or fewer are
        // dropped.
        PlayerPrefs.SetString("我的关卡数据", "\r12345\r" + 码("甲", "111;131;141;111;", "3,4,1,", "-2,5,0,") + "\r");
        Player.Start();
        var 关 = Assert.Single(Player.数据.D_我的地图数据);
        // Rows come back bottom first, and the trailing ';' adds an empty fifth row.
        Assert.Equal(new[] { "111", "131", "141", "111", "" }, 关.xy.Select(r => string.Concat(r)));
        // The z of 1 in the size string "3,4,1," comes back as 0.
        Assert.Equal(new Vector3Int(3, 4, 0), 关.包围盒.size);
        Assert.Equal(new Vector3Int(-2, 5, 0), 关.包围盒.position);
        Assert.Equal("甲", 关.作者);
    }

    [Fact]
    public void 五个字以内的分享码输入错误()
    {
        开始();
        // A five-character code is rejected and the scene does not change.
        做("type 添加输入 abcde", "click 添加新地图");
        Assert.Equal("输入错误", 字("错误提示"));
        Assert.Equal("主界面", Engine.SceneName);
    }

    [Fact]
    public void 删除关卡后其余重新编号()
    {
        开始(new[] { 码("甲"), 码("乙"), 码("丙") }, new[] { 码("丁"), 码("戊") });
        // Removes the first own level and the second favourite.
        做("click 选择删除我的关卡 关卡我的创建栏/0/0/0", "click 选择删除收藏关卡 关卡收藏创建栏/1/0/0");
        Assert.Equal(new[] { "乙", "丙" }, Player.数据.D_我的地图数据.Select(d => d.作者));
        // The rows after the removed one shift down, so row 0 now shows index "0" and row 1 shows
        // 丙.
        Assert.Equal("0", 字("编辑我的创建栏/0/0/0"));
        Assert.Equal("丙", 字("编辑我的创建栏/1/0/1"));
        Assert.Equal(2, 物("关卡我的创建栏").transform.childCount);
        Assert.Equal("丁", 字("关卡收藏创建栏/0/0/1"));
        // Only one stored favourite segment is long enough to count as a code.
        Assert.Equal(1, PlayerPrefs.GetString("收藏关卡数据").Split('\r').Count(s => s.Length > 5));
    }

    [Fact]
    public void 面板随滑动伸缩()
    {
        开始(new[] { 码("甲"), 码("乙") });
        // Drags upward by 400 on 关卡; the panel grows over later frames, so its height is checked
        // as a range.
        做("drag 0 0 0 400 关卡");
        Assert.InRange(高("主面板"), 401, 1300);
        做("wait 25");
        Assert.InRange(高("主面板"), 1300, 1400);
        Assert.True(物("我的收藏").activeSelf && 物("子滑动").activeSelf);
        // List rows appear one at a time: one is shown after 25 frames and two after 50.
        Assert.Equal(1, 显示的行("编辑我的创建栏"));
        做("wait 25");
        Assert.Equal(2, 显示的行("编辑我的创建栏"));

        // While the sub-panel is expanded, 父滑动操作 is hidden; the quick collapse brings the panel
        // back to about 700 and shows it again.
        做("drag 0 0 0 400 子滑动", "wait 60");
        Assert.InRange(高("子面板"), 1140, 1200);
        Assert.False(物("父滑动操作").activeSelf);
        做("click 快速收起方法 子滑动", "wait 60");
        Assert.InRange(高("子面板"), 690, 720);
        Assert.True(物("父滑动操作").activeSelf);

        // A downward drag back to 0 returns the main panel to exactly 400.
        做("drag 0 400 0 0 关卡", "wait 100");
        Assert.Equal(400, 高("主面板"));
        做("drag 0 0 0 400 编辑", "wait 60");
        Assert.InRange(高("编辑面板"), 1300, 1400);
        做("click 快速收起方法 编辑", "wait 100");
        Assert.Equal(400, 高("编辑面板"));

        // 关卡过度 scales up to exactly 1 between 45 and 55 frames; closing it hides it again.
        做("click 关卡过度an", "wait 45");
        Assert.InRange(物("关卡过度").transform.localScale.x, 0.8f, 0.99f);
        做("wait 10");
        Assert.Equal(1, 物("关卡过度").transform.localScale.x);
        做("click 关卡过度an关闭", "wait 55");
        Assert.False(物("关卡过度").activeSelf);
    }
}
