/*
 * A ScriptableObject asset holding the tile assets, decoded level lists and their encoded string
 * forms, with methods that persist an encoded list to one PlayerPrefs key by joining its entries
 * with '\r'. Each save first empties the matching decoded list and deletes the key, then appends
 * entry by entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

[CreateAssetMenu(fileName = "数据", menuName = "库/万物数据")]
public class 数据储存 : ScriptableObject
{
    public JS_数据 JS_数据_;
    public 瓦片数据 瓦片数据;
    public List<D_地图数据> D_系统地图数据;
    public List<D_地图数据> D_我的地图数据;
    public List<D_地图数据> D_收藏地图数据;
    public int 选择进入关卡序列;
    public List<D_地图数据> 数据库;
    public List<string> BM_系统地图数据;
    [TextArea(5, 5)]
    public List<string> BM_我的地图数据;
    public List<string> BM_收藏地图数据;
    public void 保存我的地图数据()
    {
        D_我的地图数据.Clear();
        PlayerPrefs.DeleteKey("我的关卡数据");
        // Because the key was just deleted, GetString returns "", so the stored value starts with
        // a separator: entries "a" and "b" are stored as "\ra\rb".
        foreach (string str in BM_我的地图数据)
        {
            string s = PlayerPrefs.GetString("我的关卡数据");
            PlayerPrefs.SetString("我的关卡数据", s += '\r' + str);
        }

    }

    public void 覆盖数据更新(int i,string str)
    {
        D_我的地图数据.Clear();
        // i must be a valid index into BM_我的地图数据, or the list indexer throws before anything is
        // saved.
        BM_我的地图数据[i] = str;
        PlayerPrefs.DeleteKey("我的关卡数据");
        foreach (string s in BM_我的地图数据)
        {
            string s2 = PlayerPrefs.GetString("我的关卡数据");
            PlayerPrefs.SetString("我的关卡数据", s2 += '\r' + s);
        }

    }
    public void 保存收藏地图数据()
    {
        D_收藏地图数据.Clear();
        PlayerPrefs.DeleteKey("收藏关卡数据");
        foreach (string str in BM_收藏地图数据)
        {
            string s = PlayerPrefs.GetString("收藏关卡数据");
            PlayerPrefs.SetString("收藏关卡数据", s += '\r' + str);
        }


    }



}


[System.Serializable]
public class D_地图数据
{
    public List<List<int>> xy = new List<List<int>>();
    public BoundsInt 包围盒;
    public string 作者;
    [System.Serializable]
    public class X组
    {
        public List<int> x;
    }
}

[System.Serializable]
public class JS_数据
{
    public int i_最大关卡;
    public string 名字;
}

[System.Serializable]
public class 瓦片数据
{
    public Tile T_瓦片_无;
    public GameObject T_瓦片_p1;
    public GameObject T_瓦片_js1;
    public Tile T_瓦片_墙;
}
