using UnityEngine;
using UnityEngine.Tilemaps;


/// <summary>
/// Trigger on the moving piece; touching anything tagged "墙" stops movement in whichever controller
/// currently owns it.
/// </summary>
public class 操作 : MonoBehaviour
{
    public GameObject obj;
    public BoxCollider2D box2d;
    public bool 测试;
    void OnTriggerEnter2D(Collider2D collision)
    {
        //当碰撞到别人,触发这个
        if (collision.gameObject.tag == "墙")
        {
            停止移动();
        }
    }

    void 停止移动()
    {
        // 测试 picks the owner: false means UI_1.uI drives play, true means the editor test run drives
        // it; each side clears its own flag and direction.
        if (!测试)
        {
            UI_1.uI.移动 = false;
            UI_1.uI.wsad = null;
           
        }
        else
        {
            编辑操作.编辑操作_.移动 = false;
            编辑操作.编辑操作_.wsad = null;
        }
    }
}
