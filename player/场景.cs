// Unity's part (not Unity): the 数据储存 asset and the scenes as the Unity scenes held them, the
// objects that the scripts' public fields name, wired. Art is left out: no sprite is drawn.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public static partial class Player
{
    /// <summary>The one 数据储存 asset ("数据"), shared by all scenes.</summary>
    public static 数据储存 数据;

    /// <summary>
    /// Every list of the asset starts empty except BM_系统地图数据, which gets one entry for each
    /// non-empty line of 数据.txt beside the executable, kept in file order. If the file is missing,
    /// ReadAllLines throws, so Start fails before any scene is built.
    /// </summary>
    private static 数据储存 资产()
    {
        var d = ScriptableObject.CreateInstance<数据储存>();
        d.name = "数据";
        d.JS_数据_ = new JS_数据();
        d.D_系统地图数据 = new(); d.D_我的地图数据 = new(); d.D_收藏地图数据 = new(); d.数据库 = new();
        d.BM_我的地图数据 = new(); d.BM_收藏地图数据 = new();
        d.BM_系统地图数据 = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "数据.txt")).Where(l => l != "").ToList();
        // The piece and the goal are prefabs. They are never added to Engine.Scene, so no frame,
        // physics pass or Show sees them until a copy is placed under a scene root.
        var 棋子 = new GameObject("T_瓦片_js1") { tag = "Player" };
        棋子.AddComponent<操作>();
        // This is a solid box, so after the piece moves, Engine.Physics pushes it back out of any
        // wall tile it entered.
        棋子.AddComponent<BoxCollider2D>();
        var 终点 = new GameObject("T_瓦片_p1");
        终点.AddComponent<P>();
        // This is a trigger, so the piece is never pushed back from the goal, yet both objects
        // still get OnTriggerEnter2D when their boxes first overlap.
        终点.AddComponent<BoxCollider2D>().isTrigger = true;
        d.瓦片数据 = new 瓦片数据
        {
            T_瓦片_墙 = ScriptableObject.CreateInstance<Tile>(), T_瓦片_无 = ScriptableObject.CreateInstance<Tile>(),
            T_瓦片_js1 = 棋子, T_瓦片_p1 = 终点,
        };
        return d;
    }

    /// <summary>
    /// This is the only builder that adds to Engine.Scene. An object reaches Engine.Components,
    /// Awake, Start and Show only by hanging under a root made here.
    /// </summary>
    private static Transform 根(string 名)
    {
        var g = new GameObject(名);
        Engine.Scene.Add(g);
        return g.transform;
    }

    /// <summary>
    /// Passing 显示 false hides the whole subtree from Engine.Components and Awaken until it is
    /// activated, and Show skips it. 找 still finds it, because it walks inactive objects too.
    /// </summary>
    private static GameObject 物(string 名, Transform 父, bool 显示 = true)
    {
        var g = new GameObject(名);
        g.transform.SetParent(父);
        g.SetActive(显示);
        return g;
    }

    /// <summary>
    /// The panel is built with a RectTransform so that Show prints its height and scale; the width
    /// is fixed at 720 and only 高 varies.
    /// </summary>
    private static RectTransform 面板(string 名, Transform 父, float 高)
    {
        var g = new GameObject(名, typeof(RectTransform));
        g.transform.SetParent(父);
        var r = (RectTransform)g.transform;
        r.sizeDelta = new Vector2(720, 高);
        return r;
    }

    private static Text 字(string 名, Transform 父) => 物(名, 父).AddComponent<Text>();

    /// <summary>A list row template (an asset): child 0 holds Text 0 = index and Text 1 = author.</summary>
    private static GameObject 行(string 名)
    {
        // The template is left inactive and outside every scene root. Engine.Clone copies
        // activeSelf false, so a copied row stays hidden until something activates it.
        var g = new GameObject(名);
        var 内容 = 物("内容", g.transform);
        字("序号", 内容.transform);
        字("作者", 内容.transform);
        g.SetActive(false);
        return g;
    }

    private static void 主界面()
    {
        // All of this runs inside Engine.Load's build step, where Awaken returns at once. So no
        // behaviour gets Awake while its fields are still unset; Awake and Start come only after
        // the whole scene is wired.
        var 画布 = 根("Canvas");
        var 编辑器 = 物("编辑器", 画布).AddComponent<编辑器>();
        编辑器.数据储存_ = 数据;
        编辑器.个人数据 = 字("个人数据", 编辑器.transform);
        编辑器.设置界面 = 物("设置界面", 编辑器.transform);
        编辑器.输入界面 = 物("输入界面", 编辑器.transform, false);
        编辑器.添加输入id = 物("添加输入id", 编辑器.输入界面.transform).AddComponent<InputField>();

        var 按钮 = 物("UI_按钮", 画布).AddComponent<UI_按钮>();
        按钮.数据储存_ = 数据;
        按钮.系统关卡总数 = 字("系统关卡总数", 按钮.transform);
        按钮.系统当前关卡 = 字("系统当前关卡", 按钮.transform);
        按钮.我的关卡总数 = 字("我的关卡总数", 按钮.transform);
        按钮.收藏关卡总数 = 字("收藏关卡总数", 按钮.transform);
        按钮.错误提示 = 字("错误提示", 按钮.transform);
        按钮.dug提示 = 字("dug提示", 按钮.transform);
        按钮.添加地图界面 = 物("添加地图界面", 按钮.transform);
        按钮.添加输入 = 物("添加输入", 按钮.添加地图界面.transform).AddComponent<InputField>();
        按钮.我的编辑关卡obj = 行("我的关卡行");
        按钮.收藏编辑关卡obj = 行("收藏关卡行");
        按钮.编辑我的关卡obj = 行("编辑关卡行");

        // 关卡's main panel holds the lists; its sub panel, driven further by 列表滑动, holds the edit rows.
        var 关卡 = 物("关卡", 画布).AddComponent<关卡>();
        按钮.关卡_ = 关卡;
        关卡.数据储存_ = 数据;
        关卡.tra_主 = 面板("主面板", 关卡.transform, 400);
        关卡.关卡列表 = 物("关卡列表", 关卡.tra_主);
        按钮.关卡我的创建栏 = 物("关卡我的创建栏", 关卡.关卡列表.transform).transform;
        关卡.数据内容 = 物("数据内容", 关卡.tra_主);
        关卡.我的收藏 = 物("我的收藏", 关卡.tra_主, false);
        按钮.关卡收藏创建栏 = 物("关卡收藏创建栏", 关卡.我的收藏.transform).transform;
        关卡.子滑动 = 物("子滑动", 关卡.tra_主, false);
        var 列表滑动 = 关卡.子滑动.AddComponent<列表滑动>();
        关卡.tra_子 = 列表滑动.tra_主 = 面板("子面板", 关卡.子滑动.transform, 300);
        // The chained assignment makes one Transform shared by 关卡.编辑创建栏, 按钮.编辑我的创建栏 and
        // 列表滑动.内容tra, and its object is also 关卡.编辑关卡obj. A child added through any of them appears
        // under all four.
        关卡.编辑创建栏 = 按钮.编辑我的创建栏 = 列表滑动.内容tra = 物("编辑我的创建栏", 关卡.tra_子).transform;
        关卡.编辑关卡obj = 关卡.编辑创建栏.gameObject;
        列表滑动.数据内容obj = 关卡.数据内容;
        列表滑动.父滑动操作 = 物("父滑动操作", 关卡.transform);
        列表滑动.快速收起 = 物("快速收起", 关卡.子滑动.transform, false);
        关卡.关卡过度 = 面板("关卡过度", 关卡.transform, 1300);
        关卡.关卡过度.localScale = new Vector3(0, 0, 0);

        var 编辑 = 物("编辑", 画布).AddComponent<编辑>();
        编辑.tra_主 = 面板("编辑面板", 编辑.transform, 400);
        编辑.快速收起 = 物("快速收起", 编辑.transform, false);
    }

    /// <summary>Ti网格1 is drawn, Ti网格2 holds the wall collider tagged "墙", Ti网格1位置 is the parent of piece and goal.</summary>
    private static void 网格(Transform 父, out Tilemap 网格1, out Tilemap 网格2, out Transform 位置)
    {
        var grid = 物("Grid", 父).transform;
        网格1 = 物("Ti网格1", grid).AddComponent<Tilemap>();
        // Only Ti网格2 gets a collider, so tiles set on Ti网格1 never block the piece or answer a
        // raycast.
        网格2 = 墙网格("Ti网格2", grid);
        位置 = 物("Ti网格1位置", grid).transform;
    }

    /// <summary>A tilemap whose tiles are walls: a collider on each, tagged "墙".</summary>
    private static Tilemap 墙网格(string 名, Transform 父)
    {
        var g = 物(名, 父);
        g.tag = "墙";
        // The collider is added before the Tilemap, which works because Engine.Boxes looks up the
        // Tilemap on the collider's object each time and gives one unit box per tile.
        g.AddComponent<TilemapCollider2D>();
        return g.AddComponent<Tilemap>();
    }

    /// <summary>An animator with AN_方法 on its object, for its clips' events.</summary>
    private static Animator 动画(string 名, Transform 父, params AnimationClip[] clips)
    {
        var g = 物(名, 父);
        // AN_方法 must sit on the animator's own object, because Engine.Message sends a due clip's
        // event only to behaviours there.
        g.AddComponent<AN_方法>();
        var a = g.AddComponent<Animator>();
        a.clips.AddRange(clips);
        return a;
    }

    private static void 系统()
    {
        var 画布 = 根("Canvas");
        var ui = 物("UI_1", 画布).AddComponent<UI_1>();
        ui.数据储存 = 数据;
        网格(画布, out ui.Ti网格1, out ui.Ti网格2, out ui.Ti网格1位置);
        ui.关卡显示 = 字("关卡显示", ui.transform);
        ui.G_obj_关卡 = new GameObject("G_obj_关卡");
        字("Text", ui.G_obj_关卡.transform);

        var 控制 = 物("动画控制器", 画布).AddComponent<动画控制器>();
        // SetBool queues a clip only when the value changes, so setting 刷新 true twice in a row
        // queues AN_yn刷新 once. Each event fires on the frame after the call.
        控制.an_地图_y = 动画("地图", 画布,
            new AnimationClip { parameter = "yn", value = false, clipEvent = "AN_yn2" },
            new AnimationClip { parameter = "刷新", value = true, clipEvent = "AN_yn刷新" });
        // "bo1" turning true shows the list; its close button plays the clip "关闭".
        控制.关卡列表 = 动画("关卡列表", 画布, new AnimationClip { name = "关闭", clipEvent = "AN_ui2_关闭" });
        var 列表 = 控制.关卡列表obj = 物("关卡列表obj", 控制.关卡列表.transform, false);
        // This clip is added after 列表 exists because it refers to it. One frame after "bo1" turns
        // true, Engine.Frame activates 列表.
        控制.关卡列表.clips.Add(new AnimationClip { parameter = "bo1", value = true, activates = 列表 });
        ui.列表obj = 物("列表", 列表.transform).transform;
        物("关闭", 列表.transform);
    }

    private static void 单关卡()
    {
        var 画布 = 根("Canvas");
        var 生成 = 物("单关卡生成", 画布).AddComponent<单关卡生成>();
        生成.数据储存 = 数据;
        网格(画布, out 生成.Ti网格1, out 生成.Ti网格2, out 生成.Ti网格1位置);
        // Unlike in 编辑01, 编辑操作 starts active here, so it is awoken and started at load.
        物("编辑操作", 画布).AddComponent<编辑操作>();
    }

    /// <summary>The camera shows 100 screen pixels a world unit, screen (0,0) at world (0,0): a tap at (150, 250) is cell (1,2).</summary>
    private static void 编辑01()
    {
        var 相机 = 根("Main Camera");
        相机.gameObject.tag = "MainCamera";
        相机.gameObject.AddComponent<Camera>();
        // Traced with the Camera defaults (orthographicSize 5, 1000x1000 pixels): k = 2*5/1000 =
        // 0.01. Screen (150, 250) then maps to (5 + (150-500)*0.01, 5 + (250-500)*0.01), which is
        // world (1.5, 2.5).
        相机.position = new Vector3(5, 5, -10);

        var 画布 = 根("Canvas");
        var bj = 物("BJ_显示", 画布).AddComponent<BJ_显示>();
        bj.数据储存 = 数据;
        bj.data = new D_地图数据();
        bj.data2 = new D_地图数据();
        bj.ui操作 = 物("ui操作", 画布);
        bj.tra瓦片列表 = 物("tra瓦片列表", bj.ui操作.transform).transform;
        foreach (var 名 in new[] { "墙", "起点", "终点", "擦除" }) 物("高亮", 物(名, bj.tra瓦片列表).transform);
        bj.材料列表 = 物("材料列表", 画布);
        bj.控制台信息 = 字("控制台信息", 画布);
        bj.控制台二维信息 = 字("控制台二维信息", 画布);
        // Here Ti网格1 is a wall tilemap with a collider and the "墙" tag, unlike the drawn Ti网格1
        // that 网格 builds.
        bj.Ti网格1 = 墙网格("Ti网格1", 画布);
        bj.完成UI界面 = 物("完成UI界面", 画布, false);
        bj.地图编码显示 = 物("地图编码显示", bj.完成UI界面.transform).AddComponent<InputField>();
        bj.地图编码显示text = 字("地图编码显示text", bj.完成UI界面.transform);
        bj.最后退出 = 物("最后退出", bj.完成UI界面.transform);
        // 编辑操作 starts inactive, so it gets neither Awake nor Start, and is not among
        // Engine.Behaviours, until it is activated.
        bj.编辑操作_ = 物("编辑操作", 画布, false).AddComponent<编辑操作>();
    }
}
