using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test runs the program as player/ does, with a PlayerPrefs file of its own.</summary>
public abstract class 游戏 : IDisposable
{
    private readonly string 文件 = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
    protected 游戏() => Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", 文件);
    public void Dispose() => File.Delete(文件);

    /// <summary>Starts the program for the player 小明 with these own levels and favourites stored.</summary>
    protected static void 开始(string[] 我的 = null, string[] 收藏 = null)
    {
        PlayerPrefs.SetString("名字", "小明");
        PlayerPrefs.SetString("我的关卡数据", string.Concat((我的 ?? new string[0]).Select(c => "\r" + c)));
        PlayerPrefs.SetString("收藏关卡数据", string.Concat((收藏 ?? new string[0]).Select(c => "\r" + c)));
        Player.Start();
    }

    protected static bool 做(params string[] 命令) => 命令.Select(Player.Do).ToArray().Last();
    protected static GameObject 物(string 路径) => Player.找(路径);
    protected static string 字(string 路径) => 物(路径).GetComponent<Text>().text;
    protected static int 显示的行(string 路径)
    {
        var t = 物(路径).transform;
        return Enumerable.Range(0, t.childCount).Count(i => t.GetChild(i).gameObject.activeSelf);
    }
    protected static float 高(string 路径) => ((RectTransform)物(路径).transform).sizeDelta.y;

    // From the bottom: the piece at (1,1), the goal at (3,2); right stops on (3,1), then up reaches the goal.
    protected static readonly string 转弯 = 码("甲", "11111;13001;10041;11111;", "5,4,1,");

    /// <summary>A share code made by the game's own encoder: rows from the bottom, size, origin, author.</summary>
    protected static string 码(string 作者, string 行 = "1111;1301;1041;1111;", string 大小 = "4,4,1,", string 原点 = "0,0,0,") =>
        new BJ_显示().CompressString($"{行}#{大小}#{原点}#{作者}#");
}
