/*
 * Builds a level from 数据储存.数据库 into two tilemaps one cell per frame, then lets a swipe slide the
 * spawned character in one of four directions until 移动 is cleared, which P does on arrival. 刷新
 * loads a level: it clears tiles and spawned children, picks the data and restarts 地图生成, which
 * sets 生成完毕 and the map animator when done. 关卡加 only advances the index and the saved unlock, and
 * a separate 刷新 call reloads the map. Other scripts reach this instance through the static uI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UI_1 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public static UI_1 uI;
    public Vector3 开始, 结束;
    public Text 位置显示;
    /// <summary>
    /// 操作
    /// </summary>
    public 操作 操作_;
    /// <summary>
    /// 生成位置
    /// </summary>
    public Transform Ti网格1位置;
    /// <summary>
    /// 方向
    /// </summary>
    public bool 移动;
    /// <summary>
    /// 行走方向
    /// </summary>
    public string wsad;
    /// <summary>
    /// 生成区域1
    /// </summary>
    public UnityEngine.Tilemaps.Tilemap Ti网格1;
    /// <summary>
    /// 生成区域2
    /// </summary>
    public UnityEngine.Tilemaps.Tilemap Ti网格2;
    public BoundsInt 包围盒;
    public D_地图数据 data = new D_地图数据();
    public int i_当前关卡;
    public bool 生成完毕;
    public 数据储存 数据储存;
    public Text 关卡显示;
    public Transform 列表obj;
    public GameObject G_obj_关卡;
    void FixedUpdate()
    {
        if (移动)
        {
            移动方法();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Pressing D rebuilds the current data in place; tiles are not cleared first, but every
        // cell in the box is overwritten.
        if (Input.GetKeyDown(KeyCode.D))
        {
            移动 = false;
            // Destroy takes effect at the end of the frame, so childCount and indices stay stable
            // and the loop reaches every child.
            for (int i = 0; i < Ti网格1位置.childCount; i++)
            {
                if (Ti网格1位置.childCount == 0)
                {
                    break;
                }
                Destroy(Ti网格1位置.GetChild(i).gameObject);
            }
            StopAllCoroutines();//停止未建完的地图
            StartCoroutine(地图生成());
        }
    }
    private void Awake()
    {
        if (uI == null)
        {
            uI = this;
        }
    }
    private void Start()
    {
        // The level index comes from 选择进入关卡序列, the field the menu's entry methods set before
        // loading a scene.
        刷新(this.数据储存.选择进入关卡序列);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        开始 = new Vector3(0, 0, 0);
        开始 = Input.mousePosition;
    }
    public void OnDrag(PointerEventData eventData)
    {
        结束 = Input.mousePosition;
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        // The larger axis decides the direction and a tie counts as vertical; e.g. start (100,200)
        // and end (160,180) give x 60 and y 20, so horizontal, and end.x is larger, so "D".
        float x = Mathf.Abs(开始.x - 结束.x);
        float y = Mathf.Abs(开始.y - 结束.y);
        // A new swipe is ignored while the character is still moving, so the direction cannot
        // change mid-slide; so is a tap that moved nowhere, which would set no direction.
        if (操作_!=null && 移动 == false && x + y > 0)
        {
            移动 = true;
            if (x > y)
            {
                if (开始.x > 结束.x)
                {
                    wsad = "A";
                }
                else if (开始.x < 结束.x)
                {
                    wsad = "D";
                }
            }
            else
            {
                if (开始.y > 结束.y)
                {
                    wsad = "S";
                }
                else if (开始.y < 结束.y)
                {
                    wsad = "W";
                }
            }
        }
    }
    /// <summary>
    /// 角色移动
    /// </summary>
    private void 移动方法()
    {
        // Runs from FixedUpdate, where Time.deltaTime is the fixed step, so the character moves 5
        // units per second along its local axes until 移动 is cleared.
        if (wsad == "W")
        {
            操作_.gameObject.transform.Translate(Vector3.up * Time.deltaTime * 5);
        }
        else if (wsad == "S")
        {
            操作_.gameObject.transform.Translate(Vector3.down * Time.deltaTime * 5);
        }
        else if (wsad == "A")
        {
            操作_.gameObject.transform.Translate(Vector3.left * Time.deltaTime * 5);
        }
        else if (wsad == "D")
        {
            操作_.gameObject.transform.Translate(Vector3.right * Time.deltaTime * 5);
        }
    }
    public void 刷新(int 关卡)
    {
        移动 = false;
        生成完毕 = false;
        Ti网格1.ClearAllTiles();
        Ti网格2.ClearAllTiles();
        i_当前关卡 = 关卡;
        for (int i = 0; i < Ti网格1位置.childCount; i++)
        {
            if (Ti网格1位置.childCount == 0)
            {
                break;
            }
            Destroy(Ti网格1位置.GetChild(i).gameObject);
        }
        // 数据库[关卡] must exist; an index outside the list throws before generation starts.
        data = 数据储存.数据库[关卡];
        StopAllCoroutines();//停止未建完的地图
        StartCoroutine(地图生成());
    }
    public void 刷新方法()
    {
        // 地图生成 sets this bool back to false when it finishes.
        动画控制器.an控制器.an_地图_y.SetBool("刷新", true);
    }

    public void 关卡加()
    {
        // Wraps to 0 past the last level: with 5 levels, 4 becomes 5, which exceeds 4, so 0, and
        // the unlock record is untouched. Otherwise a new high is stored in memory and in
        // PlayerPrefs under "xt最大关卡".
        i_当前关卡 += 1;
        if (i_当前关卡 > 数据储存.数据库.Count - 1)
        {
            i_当前关卡 = 0;
        }
        else
        {
            if (i_当前关卡 > 数据储存.JS_数据_.i_最大关卡)
            {
                数据储存.JS_数据_.i_最大关卡 = i_当前关卡;
                PlayerPrefs.SetInt("xt最大关卡", i_当前关卡);
            }
        }
    }
    IEnumerator 地图生成()
    {
        ui更新();
        包围盒 = data.包围盒;
        // y2 and x2 count from 0 while y and x walk the bounds, so data.xy[row][column] needs at
        // least size.y rows of size.x values; e.g. with xMin -2 and yMin -1, cell (-2,-1) reads
        // xy[0][0].
        for (int y = 包围盒.yMin, y2 = 0; y < 包围盒.yMax; y++, y2++)
        {
            int x2 = 0;
            for (int x = 包围盒.xMin; x < 包围盒.xMax; x++)
            {
                Vector3Int v3int1 = new Vector3Int(x, y, 0);
                print(y2 + "  " + x2);
                // 0 leaves the cell empty, 3 spawns the controllable object and makes it the swipe
                // target, 4 spawns the P prefab, and any other value puts a wall on both tilemaps.
                if (data.xy[y2][x2] == 0)
                {
                    Ti网格1.SetTile(v3int1, null);
                    Ti网格2.SetTile(v3int1, null);
                }
                else if (data.xy[y2][x2] == 3)
                {
                    GameObject obj = Instantiate(数据储存.瓦片数据.T_瓦片_js1, Ti网格1位置.transform);
                    obj.transform.position = Ti网格1.GetCellCenterWorld(v3int1);
                    操作_ = obj.GetComponent<操作>();
                    Ti网格2.SetTile(v3int1, null);
                }
                else if (data.xy[y2][x2] == 4)
                {
                    GameObject obj = Instantiate(数据储存.瓦片数据.T_瓦片_p1, Ti网格1位置.transform);
                    obj.transform.position = Ti网格1.GetCellCenterWorld(v3int1);
                    Ti网格2.SetTile(v3int1, null);
                }
                else
                {
                    Ti网格1.SetTile(v3int1, 数据储存.瓦片数据.T_瓦片_墙);
                    Ti网格2.SetTile(v3int1, 数据储存.瓦片数据.T_瓦片_墙);
                }
                x2 += 1;
                // WaitForSeconds(0) yields, so one cell is built per frame and 生成完毕 stays false
                // until the whole box is done.
                yield return new WaitForSeconds(0);
            }
        }
        生成完毕 = true;
        动画控制器.an控制器.an_地图_y.SetBool("yn", true);
        动画控制器.an控制器.an_地图_y.SetBool("刷新", false);//恢复刷新
    }

    private void ui更新()
    {
        关卡显示.text = i_当前关卡.ToString();
    }

    public void 关卡列表生成()
    {
        for (int i = 0; i < 列表obj.childCount; i++)
        {
            if (列表obj.childCount == 0)
            {
                break;
            }
            Destroy(列表obj.GetChild(i).gameObject);
        }
        for (int i = 0; i < 数据储存.数据库.Count; i++)
        {
            GameObject obj = Instantiate(G_obj_关卡, 列表obj);
            obj.transform.GetChild(0).GetComponent<Text>().text = i.ToString();
            // The index is written into the entry's name, which 选择点击关卡 parses back into a level
            // number.
            obj.name = i.ToString();
        }
    }

    public void 选择点击关卡(GameObject str)
    {
        // Clicks are ignored while a map is still being built.
        if (生成完毕)
        {
            int i = int.Parse(str.name);//获取当前选择的关卡
            刷新(i);
        }
    }

    public void 回到主界面()
    {
        SceneManager.LoadScene("主界面");
    }
}
