/*
 * Builds one chosen level from 数据储存.数据库 into two tilemaps, one cell per frame, as UI_1 does, but
 * wires the spawned objects to the 编辑操作 singleton. 刷新 clears the tiles and spawned children, picks
 * the data and starts 地图生成, which sets 生成完毕 at the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class 单关卡生成 : MonoBehaviour
{
    public Vector3 开始, 结束;
    public UnityEngine.UI.Text 位置显示;

    public Transform Ti网格1位置;
    public UnityEngine.Tilemaps.Tilemap Ti网格1;
    public UnityEngine.Tilemaps.Tilemap Ti网格2;
    public D_地图数据 data = new D_地图数据();
    public BoundsInt 包围盒;
    public bool 生成完毕;
    public 数据储存 数据储存;
    void Start()
    {
        刷新(this.数据储存.选择进入关卡序列);
    }
    IEnumerator 地图生成()
    {
        包围盒 = data.包围盒;
        for (int y = 包围盒.yMin, y2 = 0; y < 包围盒.yMax; y++, y2++)
        {
            int x2 = 0;
            for (int x = 包围盒.xMin; x < 包围盒.xMax; x++)
            {
                Vector3Int v3int1 = new Vector3Int(x, y, 0);
                // data.xy is indexed from 0 while x and y walk the bounds, so xy needs at least
                // size.y rows of size.x values.
                if (data.xy[y2][x2] == 0)
                {
                    Ti网格1.SetTile(v3int1, null);
                    Ti网格2.SetTile(v3int1, null);
                }
                else if (data.xy[y2][x2] == 3)
                {
                    GameObject obj = Instantiate(数据储存.瓦片数据.T_瓦片_js1, Ti网格1位置.transform);
                    obj.transform.position = Ti网格1.GetCellCenterWorld(v3int1);
                    编辑操作.编辑操作_.操作_ = obj.GetComponent<操作>();
                    // The spawned 操作 becomes 编辑操作's 操作_ with 测试 set, so its movement runs through
                    // 编辑操作, whose 移动 and wsad P clears on arrival.
                    编辑操作.编辑操作_.操作_.测试 = true;
                    Ti网格2.SetTile(v3int1, null);
                }
                else if (data.xy[y2][x2] == 4)
                {
                    GameObject obj = Instantiate(数据储存.瓦片数据.T_瓦片_p1, Ti网格1位置.transform);
                    obj.transform.position = Ti网格1.GetCellCenterWorld(v3int1);
                    P p = obj.GetComponent<P>();
                    // Mode 2 makes P only stop the move on arrival, without rerunning the test or
                    // advancing a level.
                    p.测试 = 2;
                    Ti网格2.SetTile(v3int1, null);
                }
                else
                {
                    Ti网格1.SetTile(v3int1, 数据储存.瓦片数据.T_瓦片_墙);
                    Ti网格2.SetTile(v3int1, 数据储存.瓦片数据.T_瓦片_墙);
                }
                x2 += 1;
                yield return new WaitForSeconds(0);
            }
        }
        生成完毕 = true;
    }
    public void 刷新(int 关卡)
    {
        生成完毕 = false;
        Ti网格1.ClearAllTiles();
        Ti网格2.ClearAllTiles();
        for (int i = 0; i < Ti网格1位置.childCount; i++)
        {
            if (Ti网格1位置.childCount == 0)
            {
                break;
            }
            // Destroy runs at the end of the frame, so indices stay valid and every child is
            // removed.
            Destroy(Ti网格1位置.GetChild(i).gameObject);
        }
        data = 数据储存.数据库[关卡];
        StartCoroutine(地图生成());
    }
    public void 返回主界面()
    {
        SceneManager.LoadScene("主界面");
    }
}
