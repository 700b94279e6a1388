/*
 * Shares animators and the level-list object through the static an控制器, which the first instance to
 * wake claims.
 */
using UnityEngine;

public class 动画控制器 : MonoBehaviour
{
    public Animator an_地图_y;
    public static 动画控制器 an控制器;
    public Animator 关卡列表;
    public Animator an_p1;
    public GameObject 关卡列表obj;
    private void Awake()
    {
        if (an控制器 == null)
        {
            an控制器 = this;
        }
    }
}
