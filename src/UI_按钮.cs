/*
 * Loads the stored level codes from PlayerPrefs, decodes each into a D_地图数据, and fills the
 * level-count texts and the row lists for the player's own and saved maps. 读取数据 is the hub. It
 * reads the three PlayerPrefs strings into the BM_ code lists of 数据储存_, decodes them into the D_
 * lists and refreshes the counts. The row builders then read the D_ lists. Button handlers set
 * 数据储存_.数据库 and 选择进入关卡序列 before loading an editing or play scene. They delete or add maps by
 * changing a BM_ list, saving it and calling 读取数据 again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;     //加载场景
using UnityEngine.UI;           //Ui控件

public class UI_按钮 : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake, and a later instance leaves it as it is; 编辑器 reaches this
    /// component through it.
    /// </summary>
    public static UI_按钮 UI_按钮_;
    public Text 系统关卡总数;
    public Text 系统当前关卡;
    public Text 我的关卡总数;
    public Text 收藏关卡总数;

    public Transform 关卡我的创建栏;
    public Transform 关卡收藏创建栏;
    public Transform 编辑我的创建栏;
    public GameObject 我的编辑关卡obj;
    public GameObject 收藏编辑关卡obj;
    public GameObject 编辑我的关卡obj;

    public InputField 添加输入;
    public GameObject 添加地图界面;
    public Text 错误提示;

    public 数据储存 数据储存_;
    public Text dug提示;
    public 关卡 关卡_;

    public bool 有效编辑;
    public int 编号;
    void Awake()
    {
        if (UI_按钮_ == null)
            UI_按钮_ = this;
    }
    /// <summary>
    /// Reads xt最大关卡 before 读取数据 so that the count texts show it. 关卡我的_ runs last and hides the rows
    /// that 关卡我的 has just built. 编辑器.清除数据 calls this method again to rebuild everything.
    /// </summary>
    public void Start()
    {
        数据储存_.JS_数据_.i_最大关卡 = PlayerPrefs.GetInt("xt最大关卡");
        读取数据();
        关卡数据();
        关卡我的();
        编辑我的();
        关卡收藏();
        关卡我的_();
    }
    #region 读取地图
    void OnEnable()
    {
    }

    /// <summary>
    /// After BJ_显示.DecompressString, needs at least four '#' parts: point rows split by ';', size
    /// as x,y (z is set to 0), position as x,y,z, and then 作者. Each character of a row becomes one
    /// digit, so the row "102" gives [1,0,2]. Any other character, a missing part or a non-numeric
    /// field throws.
    /// </summary>
    D_地图数据 解码(string str)
    {
        D_地图数据 map = new D_地图数据();

        string[] 数字合集 = BJ_显示.DecompressString(str).Split('#');
        string[] 数据1 = 数字合集[1].Split(',');
        string[] 数据2 = 数字合集[2].Split(',');

        string[] 坐标 = 数字合集[0].Split(';');

        Vector3Int MAXsize =  new Vector3Int(int.Parse(数据1[0]), int.Parse(数据1[1]),0);
        map.包围盒.size = MAXsize;
        map.包围盒.position = new Vector3Int(int.Parse(数据2[0]), int.Parse(数据2[1]), int.Parse(数据2[2]));

        map.xy.Clear();
        foreach (string sz in 坐标)
        {
            List<int> jw = new List<int>();
            for (int i = 0; i < sz.Length; i++)
            {
                jw.Add(int.Parse(sz[i].ToString()));
            }
            map.xy.Add(jw);
        }

        map.作者 = 数字合集[3];
        return map;
    }

    public void 系统地图写入缓存()
    {
        foreach (string str in 数据储存_.BM_系统地图数据)
        {
            数据储存_.D_系统地图数据.Add(解码(str));
        }
    }
    public void 我的地图写入缓存()
    {
        foreach (string str in 数据储存_.BM_我的地图数据)
        {
            D_地图数据 map = 解码(str);
            数据储存_.D_我的地图数据.Add(map);
        }
    }
    public void 收藏地图写入缓存()
    {
        foreach (string str in 数据储存_.BM_收藏地图数据)
        {
            数据储存_.D_收藏地图数据.Add(解码(str));
        }
    }

    /// <summary>
    /// Clears the three D_ lists and two of the BM_ lists, refills the BM_ lists from PlayerPrefs
    /// and decodes every code again. The D_ lists therefore follow the BM_ lists in order.
    /// </summary>
    public void 读取数据()
    {
        数据储存_.D_系统地图数据.Clear();
        数据储存_.D_我的地图数据.Clear();
        数据储存_.D_收藏地图数据.Clear();

        数据储存_.BM_我的地图数据.Clear();
        数据储存_.BM_收藏地图数据.Clear();

        if (PlayerPrefs.GetString("系统关卡数据") != null)
        {
            读取文本(PlayerPrefs.GetString("系统关卡数据"), 数据储存_.BM_系统地图数据);
        }
        if (PlayerPrefs.GetString("我的关卡数据") != null)
        {
            读取文本(PlayerPrefs.GetString("我的关卡数据"), 数据储存_.BM_我的地图数据);
        }
        if (PlayerPrefs.GetString("收藏关卡数据") != null)
        {
            读取文本(PlayerPrefs.GetString("收藏关卡数据"), 数据储存_.BM_收藏地图数据);
        }


        系统地图写入缓存();
        我的地图写入缓存();
        收藏地图写入缓存();
        关卡数据();

    }
    /// <summary>
    /// Splits only on '\r' and keeps only pieces longer than five characters, so empty lines and
    /// short fragments are dropped; 添加新地图 applies the same length limit to its input.
    /// </summary>
    public void 读取文本(string str, List<string> BM)
    {
        if (str != null)
        {
            string[] guo = str.Split('\r');
            foreach (string sz in guo)
            {
                if (sz.Length > 5) { BM.Add(sz); }
            }
        }

    }
    #endregion
    public void 关卡数据()
    {
        系统关卡总数.text = (数据储存_.BM_系统地图数据.Count-1).ToString();
        系统当前关卡.text = 数据储存_.JS_数据_.i_最大关卡.ToString();
        我的关卡总数.text = "我的创建：" + 数据储存_.D_我的地图数据.Count.ToString();
        收藏关卡总数.text = "我的收藏：" + 数据储存_.D_收藏地图数据.Count.ToString();
    }


    /// <summary>
    /// Removes the old rows, then adds one row for each decoded own map. The first text of each row
    /// holds the list index, which the buttons later parse back, and the second holds 作者. Destroy
    /// is deferred to the end of the frame, so childCount stays fixed while the loop runs.
    /// </summary>
    public void 关卡我的()
    {
        for (int i = 关卡我的创建栏.transform.childCount; i > 0; i--)
        {
            if (关卡我的创建栏.transform.childCount == 0) { break; }
            Destroy(关卡我的创建栏.transform.GetChild(i - 1).gameObject);
        }

        for (int i = 0; i < 数据储存_.D_我的地图数据.Count; i++)
        {
            GameObject 创建物 = Instantiate(我的编辑关卡obj, 关卡我的创建栏);
            创建物.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = i.ToString();
            创建物.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = 数据储存_.D_我的地图数据[i].作者;
            创建物.SetActive(true);
        }
    }
    /// <summary>
    /// Hides the rows under 关卡我的创建栏 without destroying them; the rows under 编辑我的创建栏 stay visible.
    /// </summary>
    public void 关卡我的_()
    {
        for (int i = 关卡我的创建栏.transform.childCount; i > 0; i--)
        {
            if (关卡我的创建栏.transform.childCount == 0) { break; }
            关卡我的创建栏.transform.GetChild(i - 1).gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// Same rebuild as 关卡我的, but for the saved maps, so here the index text is a position in
    /// D_收藏地图数据.
    /// </summary>
    public void 关卡收藏()
    {
        for (int i = 关卡收藏创建栏.transform.childCount; i > 0; i--)
        {
            if (关卡收藏创建栏.transform.childCount == 0) { break; }
            Destroy(关卡收藏创建栏.transform.GetChild(i - 1).gameObject);
        }
        for (int i = 0; i < 数据储存_.D_收藏地图数据.Count; i++)
        {
            GameObject 创建物 = Instantiate(收藏编辑关卡obj, 关卡收藏创建栏);
            创建物.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = i.ToString();
            创建物.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = 数据储存_.D_收藏地图数据[i].作者;
            创建物.SetActive(true);
        }
    }
    public void 编辑我的()
    {
        for (int i = 编辑我的创建栏.transform.childCount; i > 0; i--)
        {
            if (编辑我的创建栏.transform.childCount == 0) { break; }
            Destroy(编辑我的创建栏.transform.GetChild(i - 1).gameObject);
        }

        for (int i = 0; i < 数据储存_.D_我的地图数据.Count; i++)
        {
            GameObject 创建物 = Instantiate(编辑我的关卡obj, 编辑我的创建栏);
            创建物.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = i.ToString();
            创建物.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = 数据储存_.D_我的地图数据[i].作者;
            创建物.SetActive(true);
        }
    }
    public void 创建新编辑()
    {
        数据储存_.数据库 = null;
        有效编辑 = false;
        SceneManager.LoadScene("01_编辑");
    }
    /// <summary>
    /// G is a row's index text. 数据库 is set to the D_我的地图数据 list itself, and 编号 records the chosen
    /// index. 创建新编辑, by contrast, leaves 数据库 null and 有效编辑 false.
    /// </summary>
    public void 编辑关卡(Text G)
    {
        数据储存_.数据库 =  数据储存_.D_我的地图数据;
        数据储存_.选择进入关卡序列 = int.Parse(G.text);
        有效编辑 = true;
        编号 = 数据储存_.选择进入关卡序列;
        SceneManager.LoadScene("01_编辑");
    }
    /// <summary>
    /// The index in G fetches a code, and Remove then drops the first string equal to it, so when
    /// codes are duplicated an earlier copy goes. After saving, 读取数据 rebuilds the lists from
    /// PlayerPrefs and both own-map lists are redrawn, which renumbers the rows.
    /// </summary>
    public void 选择删除我的关卡(Text G)
    {
        Destroy(G.transform.parent.parent.gameObject);
        数据储存_.BM_我的地图数据.Remove(数据储存_.BM_我的地图数据[int.Parse(G.text)]);
        数据储存_.保存我的地图数据();
        读取数据();
        关卡我的();
        编辑我的();
    }
    public void 选择删除收藏关卡(Text G)
    {
        Destroy(G.transform.parent.parent.gameObject);
        数据储存_.BM_收藏地图数据.Remove(数据储存_.BM_收藏地图数据[int.Parse(G.text)]);
        数据储存_.保存收藏地图数据();
        读取数据();
        关卡收藏();
    }

    void UI显示刷新()
    {
        系统关卡总数.text = 数据储存_.D_系统地图数据.Count.ToString();
        系统当前关卡.text = 数据储存_.JS_数据_.i_最大关卡.ToString();
        我的关卡总数.text = 数据储存_.D_我的地图数据.Count.ToString();
        收藏关卡总数.text = 数据储存_.D_收藏地图数据.Count.ToString();
    }
    /// <summary>
    /// Input of five characters or fewer is refused at once, matching the filter in 读取文本.
    /// </summary>
    public void 添加新地图()
    {
        if (添加输入.text.Length > 5)
        {
            string zz = 添加输入.text;
            string jiema = BJ_显示.DecompressString(zz);
           
            地图缓存(jiema);
            // 地图缓存 reports failure only through this text: "输入错误" plus the part count. On success
            // the decoding in 读取数据 has cleared it.
            if (!错误提示.text.StartsWith("输入错误"))
            {
                StartCoroutine(跳转场景());
            }
        }
        else
        {
            错误提示.text = "输入错误";
        }

    }
    /// <summary>
    /// StartCoroutine runs this up to its first yield immediately, so the scene load is requested
    /// within the 添加新地图 call.
    /// </summary>
    IEnumerator 跳转场景()
    {
        SceneManager.LoadScene("单关卡");
        yield break;
    }
    /// <summary>
    /// Uses the decompressed text only to count its '#' parts, which must be exactly five; the code
    /// that is decoded and stored is the raw input. On success the code is appended, saved and
    /// reloaded. 数据库 and 选择进入关卡序列 then point at the last entry of D_收藏地图数据. If the reload throws,
    /// dug提示 stays "GUO".
    /// </summary>
    void 地图缓存(string str)
    {
        string[] st = str.Split('#');
        if (st.Length !=5)
        {
            错误提示.text = "输入错误"+ st.Length.ToString();
            return;
        }
        // A code whose fields do not decode (a size that is no number, say) is refused before it
        // is stored, or every later reload would fail on it.
        try { 解码(添加输入.text); }
        catch (Exception) { 错误提示.text = "输入错误"; return; }
        错误提示.text = "输入正确";
        数据储存_.BM_收藏地图数据.Add(添加输入.text);
        数据储存_.保存收藏地图数据();
        dug提示.text = "GUO";
        读取数据();
        dug提示.text = "WU";
        数据储存_.数据库 = 数据储存_. D_收藏地图数据;
        数据储存_.选择进入关卡序列 = 数据储存_. D_收藏地图数据.Count-1;
        关卡收藏();
        dug提示.text = "";
    }

}
