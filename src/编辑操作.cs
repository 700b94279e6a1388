/*
 * Turns one drag on this UI element into a movement direction for 操作_, then moves 操作_ on every
 * physics step. The drag callbacks record the mouse position at the start and during the drag. On
 * release, the larger of the horizontal and vertical distances picks "W", "A", "S" or "D" for wsad
 * and sets 移动. After that, FixedUpdate keeps translating 操作_ in that direction.
 */
using System.IO;               //保存文件
using UnityEngine;
using UnityEngine.UI;           //Ui控件
using UnityEngine.SceneManagement;     //加载场景

using UnityEngine.EventSystems;

public class 编辑操作 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{

    public static  编辑操作 编辑操作_;

    public Vector3 开始;//按下的坐标
    public Vector3 结束;//抬起的坐标
    public 操作 操作_;
    public string wsad; 
    public bool 移动;
    void Awake()
    {
        if (编辑操作_ == null)
            编辑操作_ = this;
    }
    public void OnBeginDrag(PointerEventData eventData)  //鼠标按下时
    {
        开始 = new Vector3();
        开始 = Input.mousePosition;
    }
    public void OnDrag(PointerEventData eventData)       //鼠标在物体上
    {
        结束 = Input.mousePosition;
    }
    public void OnEndDrag(PointerEventData eventData)  //鼠标按键抬起时触发
    {
        // Example: start (100,200) and end (160,180) give x=60 and y=20, so the horizontal branch
        // picks "D". Equal distances fall to the vertical branch. If OnDrag was never called, 结束
        // still holds the end of the previous drag.
        float x = Mathf.Abs(开始.x - 结束.x);
        float y = Mathf.Abs(开始.y - 结束.y);
        if (操作_)
        {
            // Only the first swipe sets a direction; 移动 is never reset here, so later swipes are
            // ignored. A tap that moved nowhere sets no direction, so it starts no move.
            if (移动 == false && x + y > 0)
            {
                移动 = true;
                if (x > y) //左右移动
                {
                    if (开始.x > 结束.x)
                    {
                        wsad = "A";//左
                    }
                    else if (开始.x < 结束.x)
                    {
                        wsad = "D"; //右 
                    }
                }
                else //上下移动
                {
                    if (开始.y > 结束.y)
                    {
                        wsad = "S";//下
                    }
                    else if (开始.y < 结束.y)
                    {
                        wsad = "W";//上
                    }
                }
            }
        }
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime is the fixed step, so the speed is 5 units per second.
    /// Translate defaults to local space, so the move is along 操作_'s own axes.
    /// </summary>
    void 移动方法()
    {
        if (wsad == "W")
        {
            操作_.gameObject.transform.Translate(Vector3.up * (Time.deltaTime * 5));
        }
        else if (wsad == "S")
        {
            操作_.gameObject.transform.Translate(Vector3.down * (Time.deltaTime * 5));
        }
        else if (wsad == "A")
        {
            操作_.gameObject.transform.Translate(Vector3.left * (Time.deltaTime * 5));
        }
        else if (wsad == "D")
        {
            操作_.gameObject.transform.Translate(Vector3.right * (Time.deltaTime * 5));
        }
    }
    void FixedUpdate()
    {
        if (移动)
        {
            移动方法();
           
        }
    }
}
