/*
 * Reloads the current level and opens or closes the level-list animator, all through the UI_1 and
 * 动画控制器 singletons.
 */
using UnityEngine;

public class AN_方法 : MonoBehaviour
{
    void AN_yn2()
    {
        UI_1.uI.刷新(UI_1.uI.i_当前关卡);
    }
    void AN_yn刷新()
    {
        UI_1.uI.刷新(UI_1.uI.i_当前关卡);
    }
    public void AN_ui1_点击()
    {
        动画控制器.an控制器.关卡列表.SetBool("bo1", true);
    }
    void AN_ui2_关闭()
    {
        动画控制器.an控制器.关卡列表.SetBool("bo1", false);
        动画控制器.an控制器.关卡列表obj.SetActive(false);
    }
}
