/*
 * Runs the main menu panels: a transition panel scaled open or shut by 0.02 per frame, and a
 * vertical drag that resizes tra_主 and tra_子, whose heights then decide sibling order and which
 * panels show. During a drag each call moves the panels by the whole drag distance divided by 值;
 * on release 抬起 sets 滑动, so FixedUpdate keeps gliding in that direction until a limit ends it. The
 * entry methods point 数据储存_.数据库 at one map list, choose the start index and load a scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class 关卡 : MonoBehaviour
{
    public RectTransform 关卡过度;
    public RectTransform tra_主;
    public Vector3 开始, 结束;
    public int 滑动;
    public float 滑动距离;
    public float 值 = 10;
    public Transform 编辑创建栏;
    public GameObject 编辑关卡obj;
    public GameObject 我的收藏;
    public GameObject 数据内容, 关卡列表, 子滑动;
    public RectTransform tra_子;
    private int 显示序号 = -1;
    private float 过度缩放 = 0;
    public 数据储存 数据储存_;
    void Start()
    {
        关卡我的();
    }
    /// <summary>
    /// 关卡过度界面
    /// </summary>
    public void 关卡过度an()
    {
        // The coroutine grows from 过度缩放, so it must be reset to 0 first, or a second open would
        // start part-way.
        过度缩放 = 0;
        StartCoroutine(编辑按钮翻页an());
    }
    IEnumerator 编辑按钮翻页an()
    {
        // Starting at zero and adding 0.02 per frame reaches full size after about 50 frames; the
        // last line sets exactly 1 because the float sum can stop just past it.
        关卡过度.localScale = new Vector3(0, 0, 0);
        while (关卡过度.localScale.x < 1)
        {
            过度缩放 += 0.02f;
            Vector3 v3 = new Vector3(过度缩放, 过度缩放, 0);
            关卡过度.localScale = v3;
            yield return new WaitForSeconds(0);
        }
        关卡过度.localScale = new Vector3(1, 1, 1);
    }
    /// <summary>
    /// 关卡过度界面
    /// </summary>
    public void 关卡过度an关闭()
    {
        // The close coroutine counts down from 过度缩放, so it must start at 1, which is full size.
        过度缩放 = 1;
        StartCoroutine(编辑按钮翻页an关闭());
    }
    IEnumerator 编辑按钮翻页an关闭()
    {
        while (关卡过度.localScale.x > 0)
        {
            过度缩放 -= 0.02f;
            Vector3 v3 = new Vector3(过度缩放, 过度缩放, 0);
            关卡过度.localScale = v3;
            yield return new WaitForSeconds(0);
        }
        // The loop ends once the scale reaches or passes 0, so it is set to exactly 0 before the
        // panel is turned off.
        关卡过度.localScale = new Vector3(0, 0, 0);
        关卡过度.gameObject.SetActive(false);
    }

    #region 主界面滑动
    public void 关卡我的()
    {
        // Below a height of 600, every child of 编辑关卡obj is hidden.
        if (tra_主.sizeDelta.y < 600)
        {
            for (int i = 0; i < 编辑关卡obj.transform.childCount; i++)
            {
                if (编辑关卡obj.transform.childCount == 0)
                {
                    break;
                }
                编辑关卡obj.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
    public void OnBeginDrag()
    {
        开始 = new Vector3(0, 0, 0);
        开始 = Input.mousePosition;
    }
    public void OnDrag()
    {
        结束 = Input.mousePosition;
        float x = Mathf.Abs(开始.x - 结束.x);
        float y = Mathf.Abs(开始.y - 结束.y);
        // 滑动距离 is the total distance from the drag start, not the change since the last call; e.g.
        // a 300-pixel drag with 值 10 moves 30 per call. Drags that are mostly horizontal, or equal
        // on both axes, do nothing.
        滑动距离 = Vector2.Distance(开始, 结束);
        if (x < y)
        {
            if (开始.y > 结束.y)
            {
                下移动方法();
            }
            else if (开始.y < 结束.y)
            {
                上移动方法();
            }
        }
    }
    /// <summary>
    /// 鼠标抬起
    /// </summary>
    public void 抬起()
    {
        // 滑动距离 keeps its last drag value, which sets the speed of the glide that follows.
        结束 = Input.mousePosition;
        float x = Mathf.Abs(开始.x - 结束.x);
        float y = Mathf.Abs(开始.y - 结束.y);
        if (x < y)
        {
            if (开始.y > 结束.y)
            {
                滑动 = 1;
            }
            else if (开始.y < 结束.y)
            {
                滑动 = 2;
            }
        }
    }
    /// <summary>
    /// 滑动中
    /// </summary>
    private void FixedUpdate()
    {
        if (滑动 == 1)
        {
            #region 下滑动
            // Downward glide: tra_子 shrinks while tra_主 is at most 900, and the glide ends only
            // when tra_子 falls below 300.
            if (tra_主.sizeDelta.y <= 900)
            {
                if (tra_子.sizeDelta.y >= 300)
                {
                    tra_子.sizeDelta = new Vector2(tra_子.sizeDelta.x, tra_子.sizeDelta.y - 滑动距离 / 值);
                }
                else
                {
                    滑动 = 0;
                }

            }
            // tra_主 may dip below 400 here, but the floor check at the end raises it back.
            if (tra_主.sizeDelta.y >= 10)
            {
                tra_主.sizeDelta = new Vector2(tra_主.sizeDelta.x, tra_主.sizeDelta.y - 滑动距离 / 值);
                滑动an();
            }
            #endregion
        }
        else if (滑动 == 2)
        {
            // Upward glide: tra_子 grows once tra_主 is at least 600, up to about 720, and the glide
            // ends once tra_主 passes 1300.
            if (tra_主.sizeDelta.y >= 600 && tra_子.sizeDelta.y <= 720)
            {
                tra_子.sizeDelta = new Vector2(tra_子.sizeDelta.x, tra_子.sizeDelta.y + 滑动距离 / 值);
            }
            #region 上滑动
            if (tra_主.sizeDelta.y <= 1300)
            {
                tra_主.sizeDelta = new Vector2(tra_主.sizeDelta.x, tra_主.sizeDelta.y + 滑动距离 / 值);
                滑动an();
            }
            else
            {
                滑动 = 0;
            }
            #endregion
        }
        // Runs every fixed step, so 400 is the floor for tra_主 in any mode.
        if (tra_主.sizeDelta.y < 400)
        {
            tra_主.sizeDelta = new Vector2(tra_主.sizeDelta.x, 400);
        }
    }

    private void 上移动方法()
    {
        if (tra_主.sizeDelta.y < 1300)
        {
            tra_主.sizeDelta = new Vector2(tra_主.sizeDelta.x, tra_主.sizeDelta.y + 滑动距离 / 值);
            滑动an();
            if (tra_主.sizeDelta.y >= 600 && tra_子.sizeDelta.y <= 720)
            {
                tra_子.sizeDelta = new Vector2(tra_子.sizeDelta.x, tra_子.sizeDelta.y + 滑动距离 / 值);
            }
        }
    }

    private void 下移动方法()
    {
        // A drag down stops at 400 on its own, without relying on the clamp.
        if (tra_主.sizeDelta.y > 400)
        {
            tra_主.sizeDelta = new Vector2(tra_主.sizeDelta.x, tra_主.sizeDelta.y - 滑动距离 / 值);
            滑动an();
        }
        if (tra_主.sizeDelta.y <= 900 && tra_子.sizeDelta.y >= 300)
        {
            tra_子.sizeDelta = new Vector2(tra_子.sizeDelta.x, tra_子.sizeDelta.y - 滑动距离 / 值);
        }
    }

    private void 滑动an()
    {
        // Between 1100 and 1250 neither branch runs, so 我的收藏 keeps its state.
        if (tra_主.sizeDelta.y < 1100)
        {
            数据内容.transform.SetAsLastSibling();
            我的收藏.SetActive(false);
        }
        else if (tra_主.sizeDelta.y > 1250)
        {
            我的收藏.SetActive(true);
            显示编辑关卡();
        }

        // Above 1300 the child scroller appears and this object moves to index 1; otherwise it
        // goes last and the edit entries are hidden.
        if (tra_主.sizeDelta.y > 1300)
        {
            子滑动.gameObject.SetActive(true);
            数据内容.transform.SetAsFirstSibling();
            transform.SetSiblingIndex(1);
        }
        else
        {
            关卡列表.transform.SetAsFirstSibling();
            子滑动.gameObject.SetActive(false);
            transform.SetAsLastSibling();
            隐藏编辑关卡();
        }
    }
    private void 显示编辑关卡()
    {
        // 显示序号 starts at -1 because 逐个an increments it before use, so the first child shown has index
        // 0.
        if (编辑创建栏.transform.childCount != 0)
        {
            // CancelInvoke first, so repeated calls during a drag restart one reveal instead of
            // stacking several.
            显示序号 = -1;
            CancelInvoke("逐个an");
            InvokeRepeating("逐个an", 0, 0.5f);
        }
    }
    void 逐个an()
    {
        显示序号 += 1;
        // Shows one child every 0.5 seconds; with 3 children the calls show 0, 1 and 2, and the
        // fourth finds 3 past the end and cancels. It also stops once tra_主 is 600 or less.
        if (显示序号 <= 编辑创建栏.transform.childCount - 1 && tra_主.sizeDelta.y > 600)
        {
            编辑创建栏.transform.GetChild(显示序号).gameObject.SetActive(true);
        }
        else
        {
            CancelInvoke("逐个an");
        }
    }
    private void 隐藏编辑关卡()
    {
        for (int i = 0; i < 编辑创建栏.transform.childCount; i++)
        {
            if (编辑创建栏.transform.childCount == 0)
            {
                break;
            }
            编辑创建栏.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
    #endregion
    #region 关卡列表点击跳转
    /// <summary>
    /// 我的界面
    /// </summary>
    /// <param name="txt"></param>
    public void 进入我的关卡(Text txt)
    {
        // txt.text must be an integer, or int.Parse throws before anything changes.
        int i = int.Parse(txt.text);
        数据储存_.数据库 = 数据储存_.D_我的地图数据;
        数据储存_.选择进入关卡序列 = i;
        SceneManager.LoadScene("单关卡");
    }
    /// <summary>
    /// 挑战界面
    /// </summary>
    public void 进入系统关卡()
    {
        数据储存_.数据库 = 数据储存_.D_系统地图数据;
        // The challenge starts at the highest unlocked level, the value UI_1.关卡加 raises.
        数据储存_.选择进入关卡序列 = 数据储存_.JS_数据_.i_最大关卡;
        SceneManager.LoadScene("系统");
    }
    /// <summary>
    /// 收藏界面
    /// </summary>
    /// <param name="txt"></param>
    public void 进入收藏关卡(Text txt)
    {
        int i = int.Parse(txt.text);
        数据储存_.数据库 = 数据储存_.D_收藏地图数据;
        数据储存_.选择进入关卡序列 = i;
        SceneManager.LoadScene("单关卡");
    }
    /// <summary>
    /// 编辑收藏
    /// </summary>
    /// <param name="txt"></param>
    public void 进入编辑收藏关卡(Text txt)
    {
        int i = int.Parse(txt.text);
        数据储存_.数据库 = 数据储存_.D_我的地图数据;
        数据储存_.选择进入关卡序列 = i;
        SceneManager.LoadScene("单关卡");
    }
    #endregion
}
