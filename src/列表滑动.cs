/*
 * Resizes the list panel tra_主 with vertical drags between about 720 and 1140, using the same
 * drag-then-glide scheme as the main menu: drags move by the total distance over 值, and 抬起 sets 滑动
 * so FixedUpdate keeps going until a limit. Height thresholds swap its sibling order and toggle
 * 父滑动操作 and 快速收起.
 */
using UnityEngine;

public class 列表滑动 : MonoBehaviour
{
    public RectTransform tra_主;
    public Vector3 开始, 结束;
    public float 滑动距离;
    public int 滑动;
    public float 值 = 10;
    public GameObject 数据内容obj;
    public Transform 内容tra;
    public GameObject 父滑动操作, 快速收起;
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
            // Shrinks while the height is at least 720, so a glide can end up to one step below
            // it.
            if (tra_主.sizeDelta.y >= 720)
            {
                tra_主.sizeDelta = new Vector2(tra_主.sizeDelta.x, tra_主.sizeDelta.y - 滑动距离 / 值);
                滑动an();
            }
            else
            {
                滑动 = 0;
            }
        }
        else if (滑动 == 2)
        {
            if (tra_主.sizeDelta.y <= 1140)
            {
                tra_主.sizeDelta = new Vector2(tra_主.sizeDelta.x, tra_主.sizeDelta.y + 滑动距离 / 值);
                滑动an();
            }
            else
            {
                滑动 = 0;
            }
        }
    }

    private void 上移动方法()
    {
        // Grows only while below 1140, so a single call can pass it by up to 滑动距离/值.
        if (tra_主.sizeDelta.y < 1140)
        {
            tra_主.sizeDelta = new Vector2(tra_主.sizeDelta.x, tra_主.sizeDelta.y + 滑动距离 / 值);
            滑动an();
        }
    }

    private void 下移动方法()
    {
        if (tra_主.sizeDelta.y > 740)
        {
            tra_主.sizeDelta = new Vector2(tra_主.sizeDelta.x, tra_主.sizeDelta.y - 滑动距离 / 值);
            滑动an();
        }
    }
    private void 滑动an()
    {
        // Above 1100 this panel goes first and the quick-collapse button shows; below 740 the
        // reverse happens; in between nothing changes.
        if (tra_主.sizeDelta.y > 1100)
        {
            数据内容obj.transform.SetSiblingIndex(0);
            父滑动操作.SetActive(false);
            transform.SetAsFirstSibling();
            快速收起.SetActive(true);
        }
        else if(tra_主.sizeDelta.y < 740)
        {
            transform.SetAsLastSibling();
            父滑动操作.SetActive(true);
            快速收起.SetActive(false);
        }
    }
    public void 快速收起方法()
    {
        // Forces a downward glide of 250/值 per step, 25 with 值 10; from 1140 that takes 17 steps
        // and ends at 715.
        滑动 = 1;
        滑动距离 = 250;
    }
}
