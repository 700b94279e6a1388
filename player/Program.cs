// The start: a console program doing Unity's part (not Unity). It creates the 数据储存 asset, builds
// the scenes (场景.cs), runs the frames of the engine stand-in, takes typed commands and prints the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public static partial class Player
{
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null && Do(line)) { }
    }

    /// <summary>A new run of the program: the asset as Unity loads it, then the menu scene.</summary>
    public static void Start()
    {
        Engine.Reset();
        数据 = 资产();
        Engine.Scenes["主界面"] = 主界面;
        Engine.Scenes["系统"] = 系统;
        Engine.Scenes["单关卡"] = 单关卡;
        Engine.Scenes["01_编辑"] = 编辑01;
        Engine.Load("主界面");
    }

    /// <summary>One command, then one frame (wait N: N frames); false once the program ends.</summary>
    public static bool Do(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        if (w[0] == "quit") return false;
        int frames = 1;
        try { frames = 命令(w); }
        catch (Exception e) { Engine.Log(e); }
        for (int i = 0; i < frames && !Application.quitting; i++) Engine.Frame();
        return !Application.quitting;
    }

    private static int 命令(string[] w)
    {
        float F(int i) => float.Parse(w[i]);
        string 路径 = w[^1];
        switch (w[0])
        {
            case "show": Console.Write(Show()); break;
            case "wait": return int.Parse(w[1]);
            case "key": Input.keysDown.Add(Enum.Parse<KeyCode>(w[1])); break;
            case "click": 点击(w[1], w.Length > 2 ? 路径 : null); break;
            case "type": 找(w[1]).GetComponent<InputField>().text = string.Join(' ', w.Skip(2)); break;
            case "tap":
                Input.mousePosition = new Vector3(F(1), F(2), 0);
                点击("编辑显示", null);
                break;
            case "drag":
                Input.mousePosition = new Vector3(F(1), F(2), 0);
                var 面板 = w.Length > 5 ? 行为(找(路径)) : null;
                if (面板 == null) foreach (var h in Engine.Behaviours().OfType<IBeginDragHandler>()) h.OnBeginDrag(new PointerEventData());
                else 面板.ForEach(b => Engine.Send(b, "OnBeginDrag"));
                Input.mousePosition = new Vector3(F(3), F(4), 0);
                if (面板 == null)
                {
                    foreach (var h in Engine.Behaviours().OfType<IDragHandler>()) h.OnDrag(new PointerEventData());
                    foreach (var h in Engine.Behaviours().OfType<IEndDragHandler>()) h.OnEndDrag(new PointerEventData());
                }
                else 面板.ForEach(b => { Engine.Send(b, "OnDrag"); Engine.Send(b, "抬起"); });
                break;
            default: Console.Error.WriteLine("unknown command: " + string.Join(' ', w)); return 0;
        }
        return 1;
    }

    private static List<MonoBehaviour> 行为(GameObject g) =>
        Engine.Behaviours().Where(b => b.gameObject == g).ToList();

    /// <summary>
    /// A button: the public method of that name on the active behaviour of the object at 路径 or its
    /// nearest parent that has it, else on the first one in the scene; a Text or GameObject parameter
    /// is the object at 路径, a string one is 路径 itself (the close button plays Animator.Play("关闭")).
    /// </summary>
    private static void 点击(string 方法, string 路径)
    {
        var 上 = new List<GameObject>();
        for (var t = 路径 == null ? null : 找(路径)?.transform; t is not null; t = t.parent) 上.Add(t.gameObject);
        foreach (var b in Engine.Components<Behaviour>().OrderBy(b => 上.Contains(b.gameObject) ? 上.IndexOf(b.gameObject) : 上.Count))
        {
            var m = b.GetType().GetMethod(方法, BindingFlags.Public | BindingFlags.Instance);
            if (m == null) continue;
            var args = m.GetParameters().Select(p =>
                p.ParameterType == typeof(GameObject) ? 找(路径)
                : p.ParameterType == typeof(Text) ? 找(路径).GetComponent<Text>()
                : Convert.ChangeType(路径, p.ParameterType)).ToArray();
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { Engine.Log(e.InnerException); }
            return;
        }
        Console.Error.WriteLine("no active behaviour has " + 方法);
    }

    /// <summary>Names joined by '/', a number is a child index; the first name is found anywhere in the scene (null if not).</summary>
    public static GameObject 找(string 路径)
    {
        var names = 路径.Split('/');
        var g = 全部().FirstOrDefault(o => o.name == names[0]);
        if (g is null) return null;
        foreach (var n in names.Skip(1))
            g = int.TryParse(n, out int i) ? g.transform.GetChild(i).gameObject
                : Enumerable.Range(0, g.transform.childCount).Select(k => g.transform.GetChild(k).gameObject).First(c => c.name == n);
        return g;
    }

    private static IEnumerable<GameObject> 全部()
    {
        IEnumerable<GameObject> Walk(GameObject g) =>
            new[] { g }.Concat(Enumerable.Range(0, g.transform.childCount).SelectMany(i => Walk(g.transform.GetChild(i).gameObject)));
        return Engine.Scene.ToArray().SelectMany(Walk);
    }

    /// <summary>The screen: active texts and input texts, panel sizes and scales, the tilemaps as rows, the clipboard.</summary>
    public static string Show()
    {
        var sb = new StringBuilder($"== {Engine.SceneName} (frame {Engine.FrameCount}) ==\n");
        void Walk(GameObject g, string 路径)
        {
            if (!g.activeSelf) return;
            if (g.GetComponent<Text>() is Text t && t) sb.AppendLine($"{路径}: {t.text}");
            if (g.GetComponent<InputField>() is InputField f && f) sb.AppendLine($"{路径}: [{f.text}]");
            if (g.transform is RectTransform r) sb.AppendLine($"{路径}: {r.sizeDelta.y:0.#} high, scale {r.localScale.x:0.##}");
            if (g.GetComponent<Tilemap>() is Tilemap map && map) 画(sb, 路径, map);
            for (int i = 0; i < g.transform.childCount; i++)
            {
                var c = g.transform.GetChild(i).gameObject;
                Walk(c, 路径 + "/" + c.name);
            }
        }
        foreach (var root in Engine.Scene.ToArray()) Walk(root, root.name);
        foreach (var 棋 in Engine.Components<操作>()) sb.AppendLine($"piece at {棋.transform.position}");
        if (GUIUtility.systemCopyBuffer != "") sb.AppendLine("clipboard: " + GUIUtility.systemCopyBuffer);
        return sb.ToString();
    }

    /// <summary>Rows from the top: # wall, . empty, @ the piece, G the goal.</summary>
    private static void 画(StringBuilder sb, string 名, Tilemap map)
    {
        var 棋 = Engine.Components<操作>().Select(o => map.WorldToCell(o.transform.position)).ToList();
        var 终 = Engine.Components<P>().Select(o => map.WorldToCell(o.transform.position)).ToList();
        var cells = 棋.Concat(终).ToList();
        if (map.size.x > 0) cells.AddRange(new[] { map.origin, new Vector3Int(map.origin.x + map.size.x - 1, map.origin.y + map.size.y - 1, 0) });
        if (cells.Count == 0) { sb.AppendLine($"{名}: empty"); return; }
        int x0 = cells.Min(c => c.x), x1 = cells.Max(c => c.x), y0 = cells.Min(c => c.y), y1 = cells.Max(c => c.y);
        sb.AppendLine($"{名}: x {x0}..{x1}, y {y1}..{y0}");
        for (int y = y1; y >= y0; y--)
        {
            var row = new StringBuilder("  ");
            for (int x = x0; x <= x1; x++)
            {
                var c = new Vector3Int(x, y, 0);
                row.Append(棋.Contains(c) ? '@' : 终.Contains(c) ? 'G' : map.GetTile(c) is null ? '.' : '#');
            }
            sb.AppendLine(row.ToString());
        }
    }
}
