/*
 * Resizes panel tra_主 with vertical drags between 400 and 1300, using the drag-then-glide scheme
 * of the menu panels at half their speed, since 值 is 20. Heights above 1100 move it first and show
 * 快速收起; heights below 740 move it last and hide 快速收起.
 */
using UnityEngine;

public class 编辑 : MonoBehaviour
{
    public RectTransform tra_主;
    public Vector3 开始, 结束;
    public int 滑动;
    public float 滑动距离;
    public float 值 = 20;
    public GameObject 快速收起;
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
        // Total drag distance is used, so a 300-pixel drag moves 15 per call with 值 20.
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
            // Shrinks while the height is at least 10; the floor check below then raises it back
            // to 400.
            if (tra_主.sizeDelta.y >= 10)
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
            if (tra_主.sizeDelta.y <= 1300)
            {
                tra_主.sizeDelta = new Vector2(tra_主.sizeDelta.x, tra_主.sizeDelta.y + 滑动距离 / 值);
                滑动an();
            }
            else
            {
                滑动 = 0;
            }
        }
        // Runs every fixed step, so the height never stays under 400.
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
        }
    }

    private void 下移动方法()
    {
        if (tra_主.sizeDelta.y > 400)
        {
            tra_主.sizeDelta = new Vector2(tra_主.sizeDelta.x, tra_主.sizeDelta.y - 滑动距离 / 值);
            滑动an();
        }
    }
    private void 滑动an()
    {
        // Between 740 and 1100 neither branch runs, so the sibling order and the button keep their
        // state.
        if (tra_主.sizeDelta.y > 1100)
        {
            transform.SetAsFirstSibling();
            快速收起.SetActive(true);
        }
        else if (tra_主.sizeDelta.y < 740)
        {
            transform.SetAsLastSibling();
            快速收起.SetActive(false);
        }
    }

    public void 快速收起方法()
    {
        // Starts a downward glide of 250/20 = 12.5 per step.
        滑动 = 1;
        滑动距离 = 250;
    }
}
