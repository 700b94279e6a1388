/*
 * Drives a tile-based level editor: mouse input paints walls or places start and end marker
 * objects on one Tilemap, and the grid is converted to and from a row list of integer codes (0
 * empty, 1 wall, 3 start, 4 end) held in D_地图数据. Start loads the selected stored level through
 * 继续编辑, 单储存 snapshots the current tilemap into data2, and 运行测试 rebuilds the tilemap from data2 and
 * re-reads it. 运行测试 then serializes the grid, bounds and author name into a '#'-separated string
 * that is gzip-compressed, Base64-encoded, shown, copied to the clipboard and saved through 数据储存.
 * 运行判断 allows the test run only with exactly one start and one end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public class BJ_显示 : MonoBehaviour
{
    /// <summary>
    /// Static handle to the first instance that runs Awake; later instances do not replace it.
    /// </summary>
    public static BJ_显示 BJ_显示_;
    public Tilemap Ti网格1;
    public 数据储存 数据储存;
    /// <summary>
    /// Grid that 运行测试 encodes; 继续编辑 makes it the same object as data2, and 运行测试 makes its xy list
    /// the same list as data2.xy.
    /// </summary>
    public D_地图数据 data;
    /// <summary>
    /// Level loaded from 数据储存.数据库 in Start and overwritten from the tilemap by 单储存; it is the
    /// source that 运行测试 redraws from.
    /// </summary>
    public D_地图数据 data2;
    /// <summary>
    /// Cell bounds that map grid rows and columns to tilemap cells: the row index is y minus yMin
    /// and the column index is x minus xMin.
    /// </summary>
    public BoundsInt 包围盒;
    public 编辑操作 编辑操作_;
    /// <summary>
    /// Tool name compared by 编辑显示; an empty string, set by 全部清除瓦片, matches no branch, so clicks
    /// then change nothing.
    /// </summary>
    public string 当前工具;
    public Transform tra瓦片列表;
    public GameObject 完成UI界面;
    public Text 控制台信息;
    public Text 控制台二维信息;
    public GameObject ui操作;
    public GameObject 材料列表;

    public InputField 地图编码显示;
    public Text 地图编码显示text;
    public GameObject 最后退出;
    private void Awake()
    {
        if(BJ_显示_ == null)
        {
            BJ_显示_ = this;
        }
    }
    void Start()
    {
        // With a stored level list, the entry at 选择进入关卡序列 is redrawn on the tilemap with the wall
        // tool selected; otherwise the palette is reset for a blank map.
        if (数据储存.数据库 != null) {
            编辑操作_.gameObject.SetActive(true);
            data2 = 数据储存.数据库[数据储存.选择进入关卡序列];

            包围盒 = data2.包围盒;

            继续编辑();//生成瓦片地图
            当前工具 = "墙";
            控制台信息.text = 当前工具;
            控制台二维信息.text = "";
        }
        else
        {
            编辑瓦片();
            控制台二维信息.text = "";
        }
        // The test-run controller ends up hidden in both branches; 运行判断 shows it again once the
        // markers pass its check.
        编辑操作_.gameObject.SetActive(false);
    }

    public void 编辑显示()
    {
        // A zero-length ray at the pointer returns whatever collider sits there; only marker
        // objects named 起点 or 终点 are destroyed, so a new wall or marker replaces the marker in
        // that cell.
        void 射线检测()
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.collider != null)
            {
                if (hit.collider.transform.name == "起点")
                {
                    Destroy(hit.collider.transform.gameObject);
                }
                if (hit.collider.transform.name == "终点")
                {
                    Destroy(hit.collider.transform.gameObject);
                }
            }
        }
        Vector3 v3 = Input.mousePosition;
        // Finds the cell under the pointer, e.g. a world point with x 2.3 and y -0.6 on a unit
        // grid at the origin falls in cell x 2, y -1, and echoes it to the second console text.
        Vector3 v3_2 = Camera.main.ScreenToWorldPoint(new Vector3(v3.x, v3.y, 1.0f));
        Vector3Int v33 = Ti网格1.WorldToCell(v3_2);
        控制台二维信息.text = v33.x.ToString() + "," + v33.y.ToString() + "," + v33.z.ToString();

        // Wall: removes any marker in the cell, then sets the wall tile.
        if (当前工具 == "墙")
        {
            射线检测();
            Ti网格1.SetTile(v33, 数据储存.瓦片数据.T_瓦片_墙);
        }
        else if (当前工具 == "起点")
        {
            Ti网格1.SetTile(v33, null);
            射线检测();
            // Start markers elsewhere are left in place; 运行判断 later rejects more than one. The new
            // marker is registered with the test controller and flagged 测试, so its wall collisions
            // stop the editor run instead of normal play.
            GameObject g1 = Instantiate(数据储存.瓦片数据.T_瓦片_js1, Ti网格1.transform);
            g1.transform.position = Ti网格1.GetCellCenterWorld(v33);
            编辑操作_.操作_ = g1.GetComponent<操作>();
            编辑操作_.操作_.测试 = true;
            g1.name = "起点";

        }
        else  if (当前工具 == "终点")
        {
            Ti网格1.SetTile(v33, null);
            射线检测();

            GameObject g2 = Instantiate(数据储存.瓦片数据.T_瓦片_p1, Ti网格1.transform);
            g2.transform.position = Ti网格1.GetCellCenterWorld(v33);
            // The end marker's P.测试 is set to 1, the same value 继续编辑 gives loaded end markers.
            g2.GetComponent<P>().测试 = 1;
            g2.name = "终点";
        }
        else if (当前工具 == "擦除")
        {
            射线检测();
            Ti网格1.SetTile(v33, null);
        }
    }
    public void 选择瓦片类型(GameObject obj)
    {

        // Turns off the first child of every palette entry; each entry must have at least one
        // child or GetChild(0) throws.
        for (int i = 0; i < tra瓦片列表.childCount; i++)
        {
            if (tra瓦片列表.childCount == 0)
            {
                break;
            }
            tra瓦片列表.GetChild(i).transform.GetChild(0).gameObject.SetActive(false);
        }
        // A button name matching none of the four tools leaves 当前工具 unchanged.
        if (obj.name == "墙")
        {
            当前工具 = "墙";
        }
        else if (obj.name == "起点")
        {
            当前工具 = "起点";
        }
        else if (obj.name == "终点")
        {
            当前工具 = "终点";
        }
        else if (obj.name == "擦除")
        {
            当前工具 = "擦除";
        }
        控制台信息.text = 当前工具;
    }
    public void 全部清除瓦片()
    {
        控制台信息.text = "全部清除";
        for (int i = 0; i < tra瓦片列表.childCount; i++)
        {
            if (tra瓦片列表.childCount == 0)
            {
                break;
            }
            tra瓦片列表.GetChild(i).transform.GetChild(0).gameObject.SetActive(false);
        }
        当前工具 = "";
        Ti网格1.ClearAllTiles();

        // Destroy takes effect at the end of the frame, so childCount and the indices stay stable
        // while this loop reaches every marker.
        for (int i = 0; i < Ti网格1.transform.childCount; i++)
        {
            if (Ti网格1.transform.childCount == 0)
            {
                break;
            }

            Destroy(Ti网格1.transform.GetChild(i).gameObject);

        }
    }
    public void 编辑瓦片()
    {
        for (int i = 0; i < tra瓦片列表.childCount; i++)
        {
            if (tra瓦片列表.childCount == 0)
            {
                break;
            }
            tra瓦片列表.GetChild(i).transform.GetChild(0).gameObject.SetActive(false);
        }
        // Turns the first palette entry's first child back on while the tool becomes 墙; tra瓦片列表
        // must have at least one child.
        tra瓦片列表.GetChild(0).transform.GetChild(0).gameObject.SetActive(true);
        当前工具 = "墙";
        控制台信息.text = 当前工具;
    }
    public void 运行判断()
    {
        int 终点数量 = 0;
        int 起点数量 = 0;

        // Markers are recognized only by object name, here and in the encoders, so a renamed
        // instance is not counted.
        for (int i = 0; i < Ti网格1.gameObject.transform.childCount; i++)
        {
            if (Ti网格1.gameObject.transform.childCount == 0)
            {
                break;
            }
            string str = Ti网格1.gameObject.transform.GetChild(i).name;
            if (str == "终点") { 终点数量++; }
            if (str == "起点") 
            { 起点数量++;
                // With several starts, the last one in child order is the one left registered.
                编辑操作_.操作_ = Ti网格1.transform.GetChild(i).GetComponent<操作>();
            }
        }
        // Exactly one of each activates the test controller and returns without touching ui操作 or
        // 材料列表.
        if (终点数量 == 1 && 起点数量 == 1)
        {

            编辑操作_.gameObject.SetActive(true);
            控制台信息.text = "运行检测";
            return;
        }
        // Errors are reported end marker first: a map with no end and two starts reports the
        // missing end.
        if (终点数量 == 0)
        {
            控制台信息.text = "没有检测到终点";
        }
        else if (终点数量 > 1)
        {
            控制台信息.text = "终点必须只有一个";
        }
        else if (起点数量 == 0)
        {
            控制台信息.text = "没有检测到起点";
        }
        else if (起点数量 > 1)
        {
            控制台信息.text = "起点必须只有一个";
        }
        else
        {
            控制台信息.text = "起点和终点错误";
        }
        // Any failed check shows the ui操作 and 材料列表 panels again.
        ui操作.SetActive(true);
        材料列表.SetActive(true);
    }
    public void 运行测试完成()
    {
        完成UI界面.SetActive(true);
    }

    public void 运行测试()
    {
        string 编码 = "";
        void 生成地图数据()
        {

            // Bounds come from the tilemap's current size and origin, so the grid covers whatever
            // area it reports.
            包围盒.size = Ti网格1.size;//包围盒大小
            包围盒.position = Ti网格1.origin;

            data.xy.Clear();
            // Rows run bottom to top from yMin and columns left to right from xMin; any non-null
            // tile counts as 1. E.g. a size of 3 by 2 gives two lists of three entries.
            for (int y = 包围盒.yMin; y < 包围盒.yMax; y++)
            {
                List<int> li = new List<int>();
                for (int x = 包围盒.xMin; x < 包围盒.xMax; x++)
                {
                    if (Ti网格1.GetTile(new Vector3Int(x, y, 0)) == null)
                    {
                        li.Add(0);

                    }
                    else
                    {
                        li.Add(1);
                    }
                }
                data.xy.Add(li);

            }
        }
        void 关卡资源()
        {
            for (int i = 0; i < Ti网格1.gameObject.transform.childCount; i++)
            {
                if (Ti网格1.gameObject.transform.childCount == 0)
                {
                    break;
                }
                string name = Ti网格1.gameObject.transform.GetChild(i).name;
                Vector3 v3 = Ti网格1.gameObject.transform.GetChild(i).position;
                Vector3Int vint = Ti网格1.WorldToCell(v3);
                print(name);
                if (name == "终点")
                {
                    资源插入(vint, 4);
                }
                else if (name == "起点")
                {
                    资源插入(vint, 3);
                }
            }
        }

        // Converts a cell to row and column indices by walking the bounds; e.g. with xMin -2 and
        // yMin -1, cell (0, 0, 0) lands in row 1, column 2. A cell outside the bounds, or with a
        // nonzero z, writes nothing.
        void 资源插入(Vector3Int v3int, int 赋值)
        {
            int y1 = 0;
            int x1 = 0;
            for (int y = 包围盒.yMin; y < 包围盒.yMax; y++)
            {
                for (int x = 包围盒.xMin; x < 包围盒.xMax; x++)
                {

                    if (new Vector3Int(x, y, 0) == v3int)
                    {
                        data.xy[y1][x1] = 赋值;
                        // Break leaves only the column loop; later rows are still walked but
                        // cannot match again.
                        break;
                    }
                    x1++;
                }
                y1++;
                x1 = 0;
            }
        }

        // Clears tiles and markers, then redraws from data.xy over 包围盒; data.xy needs at least as
        // many rows and columns as 包围盒 is tall and wide.
        void 地图生成_()
        {
            //关卡开始
            Ti网格1.ClearAllTiles();
            int y1 = 0;
            for (int i = 0; i < Ti网格1.transform.childCount; i++)
            {
                if (Ti网格1.transform.childCount == 0)
                {
                    break;
                }

                Destroy(Ti网格1.transform.GetChild(i).gameObject);

            }
            for (int y = 包围盒.yMin; y < 包围盒.yMax; y++)
            {
                int x1 = 0;
                for (int x = 包围盒.xMin; x < 包围盒.xMax; x++)
                {
                    Vector3Int v33 = new Vector3Int(x, y, 0);
                    // Code 0 leaves the cell empty, 3 and 4 spawn marker objects instead of tiles,
                    // and any other value becomes a wall.
                    if (data.xy[y1][x1] == 0)
                    {
                        Ti网格1.SetTile(v33, null);
                    }
                    else if (data.xy[y1][x1] == 3)
                    {
                        GameObject g1 = Instantiate(数据储存.瓦片数据.T_瓦片_js1, Ti网格1.transform);
                        g1.transform.position = Ti网格1.GetCellCenterWorld(v33);
                        g1.name = "起点";


                    }
                    else if (data.xy[y1][x1] == 4)
                    {
                        GameObject g2 = Instantiate(数据储存.瓦片数据.T_瓦片_p1, Ti网格1.transform);
                        g2.transform.position = Ti网格1.GetCellCenterWorld(v33);
                        g2.name = "终点";
                    }
                    else
                    {
                        Ti网格1.SetTile(v33, 数据储存.瓦片数据.T_瓦片_墙);

                    }

                    x1++;
                }
                y1++;
            }
        }
        void 地图重绘()
        {

            // Each row becomes its digits followed by ';', e.g. rows [1,0,3] and [0,4,1] give
            // "103;041;". Codes are single digits, so no separator is needed inside a row.
            for (int y = 0; y < data.xy.Count; y++)
            {
                for (int x = 0; x < data.xy[y].Count; x++)
                {

                    编码 += data.xy[y][x].ToString();

                }
                编码 += ';';
            }

        }

        print("ok2");
        // After this assignment data.xy and data2.xy are one list, so the Clear and Add in 生成地图数据
        // also rewrite data2's grid.
        data.xy = data2.xy;

        // Order matters: the tilemap is redrawn from data2 first, then re-read into new bounds and
        // a 0/1 grid, then marker codes are stamped over it, and only then is the grid flattened
        // to text.
        地图生成_();
        生成地图数据();
        关卡资源();
        地图重绘();

        控制台信息.text = "检测完成";


        // Full layout: grid rows, '#', size x,y,z followed by ',#', origin x,y,z followed by ',#',
        // author name and a closing '#'; e.g. "10;03;#2,2,1,#-1,-1,0,#name#".
        编码 += "#";
        编码 += 包围盒.size.x.ToString() + "," + 包围盒.size.y.ToString() + "," + 包围盒.size.z.ToString() + ",#";
        编码 += 包围盒.position.x.ToString() + "," + 包围盒.position.y.ToString() + "," + 包围盒.position.z.ToString() + ",#";
        编码 += 数据储存.JS_数据_.名字 + "#";//必须放最后

        // Compressed and Base64-encoded so the code is plain text for the input field and the
        // clipboard.
        string s = CompressString(编码);
        print(s + "压缩");
        地图编码显示.text = s;
        地图编码显示text.text = s;
        // When the editor was opened on an existing entry, slot 编号 is replaced; otherwise the code
        // is appended to the player's list. Both branches copy the input field text set just
        // above.
        if (UI_按钮. UI_按钮_.有效编辑)
        {
            数据储存.覆盖数据更新(UI_按钮.UI_按钮_.编号, s);
            编码复制到粘贴板();
        }
        else
        {
            编码复制到粘贴板();

            数据储存.BM_我的地图数据.Add(s);
        }



        // The whole list is written to PlayerPrefs, then the button UI reloads and caches it.
        数据储存.保存我的地图数据();
        UI_按钮.UI_按钮_.读取数据();
        UI_按钮.UI_按钮_.我的地图写入缓存();

    }
    /// <summary>
    /// Snapshots the current tilemap into data2 with the same steps 运行测试 uses for data, without
    /// redrawing or encoding, so a later 运行测试 redraws from this state.
    /// </summary>
    public void 单储存()
    {

        void 生成地图数据()
        {

            包围盒.size = Ti网格1.size;//包围盒大小
            包围盒.position = Ti网格1.origin;

            data2.xy.Clear();
            for (int y = 包围盒.yMin; y < 包围盒.yMax; y++)
            {
                List<int> li = new List<int>();
                for (int x = 包围盒.xMin; x < 包围盒.xMax; x++)
                {
                    if (Ti网格1.GetTile(new Vector3Int(x, y, 0)) == null)
                    {
                        li.Add(0);

                    }
                    else
                    {
                        li.Add(1);
                    }
                }
                data2.xy.Add(li);

            }
        }
        void 关卡资源()
        {
            for (int i = 0; i < Ti网格1.gameObject.transform.childCount; i++)
            {
                if (Ti网格1.gameObject.transform.childCount == 0)
                {
                    break;
                }
                string name = Ti网格1.gameObject.transform.GetChild(i).name;
                Vector3 v3 = Ti网格1.gameObject.transform.GetChild(i).position;
                Vector3Int vint = Ti网格1.WorldToCell(v3);

                if (name == "终点")
                {
                    资源插入(vint, 4);
                }
                else if (name == "起点")
                {
                    资源插入(vint, 3);
                }
            }
        }

        void 资源插入(Vector3Int v3int, int 赋值)
        {
            int y1 = 0;
            int x1 = 0;
            for (int y = 包围盒.yMin; y < 包围盒.yMax; y++)
            {
                for (int x = 包围盒.xMin; x < 包围盒.xMax; x++)
                {

                    if (new Vector3Int(x, y, 0) == v3int)
                    {
                        data2.xy[y1][x1] = 赋值;
                        break;
                    }
                    x1++;
                }
                y1++;
                x1 = 0;
            }
        }

        生成地图数据();
        关卡资源();
    }

    /// <summary>
    /// Redraws a stored level from data after pointing data at data2, and relies on 包围盒 already
    /// matching data2's grid, as Start sets it.
    /// </summary>
    public void 继续编辑()
    {
        void 地图生成_()
        {
            //关卡开始
            Ti网格1.ClearAllTiles();
            int y1 = 0;
            for (int i = 0; i < Ti网格1.transform.childCount; i++)
            {
                if (Ti网格1.transform.childCount == 0)
                {
                    break;
                }

                Destroy(Ti网格1.transform.GetChild(i).gameObject);

            }
            print(data.xy.Count);
            // data.xy needs at least one row, or this index throws.
            print(data.xy[0].Count);

            for (int y = 包围盒.yMin; y < 包围盒.yMax; y++)
            {
                int x1 = 0;
                for (int x = 包围盒.xMin; x < 包围盒.xMax; x++)
                {
                    Vector3Int v33 = new Vector3Int(x, y, 0);
                    if (data.xy[y1][x1] == 0)
                    {
                        Ti网格1.SetTile(v33, null);
                    }
                    else if (data.xy[y1][x1] == 3)
                    {
                        GameObject g1 = Instantiate(数据储存.瓦片数据.T_瓦片_js1, Ti网格1.transform);
                        g1.transform.position = Ti网格1.GetCellCenterWorld(v33);
                        g1.name ="起点";
                        // Loaded start markers are registered with 编辑操作 and flagged 测试, and end
                        // markers get P.测试 = 1, as when they are placed by hand.
                        编辑操作.编辑操作_.操作_ = g1.GetComponent<操作>();
                        编辑操作.编辑操作_.操作_.测试 = true;
                    }
                    else if (data.xy[y1][x1] == 4)
                    {
                        GameObject g2 = Instantiate(数据储存.瓦片数据.T_瓦片_p1, Ti网格1.transform);
                        g2.transform.position = Ti网格1.GetCellCenterWorld(v33);
                        g2.GetComponent<P>().测试 = 1;
                        g2.name = "终点";
                    }
                    else
                    {
                        Ti网格1.SetTile(v33, 数据储存.瓦片数据.T_瓦片_墙);

                    }

                    x1++;
                }
                y1++;
            }
        }


        // data and data2 become the same object, so later writes through either field affect both.
        data = data2;
        地图生成_();

    }

    public void 编码复制到粘贴板()
    {
        // Copies whatever the input field shows, so the field must be filled first.
        GUIUtility.systemCopyBuffer = 地图编码显示.text;
    }
    public byte[] Compress(byte[] data)
    {
        try
        {
            MemoryStream ms = new MemoryStream();
            // leaveOpen is true so that closing the gzip stream, which writes its final block and
            // footer, keeps ms readable for the copy below.
            GZipStream zip = new GZipStream(ms, CompressionMode.Compress, true);
            zip.Write(data, 0, data.Length);
            zip.Close();
            byte[] buffer = new byte[ms.Length];
            ms.Position = 0;
            ms.Read(buffer, 0, buffer.Length);
            ms.Close();
            return buffer;
        }
        catch (Exception ex)
        {
            // Failures are rethrown as a plain Exception carrying only the message.
            throw new Exception(ex.Message);
        }
    }
    public static byte[] Decompress(byte[] data)
    {
        try
        {
            MemoryStream ms = new MemoryStream(data);
            GZipStream zip = new GZipStream(ms, CompressionMode.Decompress, true);
            MemoryStream msreader = new MemoryStream();
            // Decompresses in 4096-byte chunks until Read returns 0, appending each chunk to
            // msreader.
            byte[] buffer = new byte[0x1000];
            while (true)
            {
                int reader = zip.Read(buffer, 0, buffer.Length);
                if (reader <= 0)
                {
                    break;
                }
                msreader.Write(buffer, 0, reader);
            }
            zip.Close();
            ms.Close();
            msreader.Position = 0;
            buffer = msreader.ToArray();
            msreader.Close();
            // Success clears any earlier input error shown on the button UI.
            UI_按钮.UI_按钮_.错误提示.text = "";
            return buffer;
        }
        catch (Exception ex)
        {

            // Shown for any failure to unzip; text that is not base64 fails in DecompressString
            // before this runs.
            UI_按钮.UI_按钮_.错误提示.text = "输入错误:J";
            throw new Exception(ex.Message);
        }
    }
    //字符压缩
    public string CompressString(string str)
    {
        byte[] buffer = System.Text.Encoding.GetEncoding("UTF-8").GetBytes(str);
        // UTF-8 bytes are gzipped, then Base64 turns the binary result into text.
        return Convert.ToBase64String(Compress(buffer));
    }
    //字符解压
    public static string DecompressString(string str)
    {
        // Reverses CompressString: Base64 text to gzip bytes, decompressed, then read as UTF-8.
        byte[] buffer = Decompress(Convert.FromBase64String(str));
        return System.Text.Encoding.GetEncoding("UTF-8").GetString(buffer);
    }

    public void 返回主界面()
    {
        // The scene named 主界面 must be in the build settings for LoadScene to find it.
        SceneManager.LoadScene("主界面");
    }
    

}
