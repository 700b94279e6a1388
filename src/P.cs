/*
 * Once an object tagged Player enters the trigger, checks each frame until that object is within
 * 0.05 units, then acts on 测试: 0 stops UI_1 movement and advances the level, 1 stops the editor
 * move and reruns the test, 2 only stops the move.
 */
using UnityEngine;

public class P : MonoBehaviour
{
    public BoxCollider2D box2d;
    private float 距离;
    private bool 判断中;
    private GameObject obj;
    public int 测试;
    // Update is called once per frame
    void Update()
    {
        if (判断中)
        {
            距离判断();
        }
    }
    private void 距离判断()
    {
        Vector3 v = transform.position;
        Vector3 v2 = obj.transform.position;
        距离 = Vector2.Distance(v, v2);
        // Vector2.Distance drops z, so only the 2D gap between the two centers counts.
        if (距离 <= 0.05)
        {
            if (测试 == 0)
            {
                UI_1.uI.移动 = false;
                UI_1.uI.wsad = null;
                动画控制器.an控制器.an_地图_y.SetBool("yn", false);
                UI_1.uI.关卡加();
                // Clearing 判断中 ends the per-frame check, so 关卡加 runs once per arrival.
                判断中 = false;
            }
            else if (测试 == 1)
            {
                编辑操作.编辑操作_.移动 = false;
                编辑操作.编辑操作_.wsad = null;
                BJ_显示.BJ_显示_.运行测试完成();
                BJ_显示.BJ_显示_.运行测试();
                判断中 = false;
            }
            else if (测试 == 2)
            {
                编辑操作.编辑操作_.移动 = false;
                编辑操作.编辑操作_.wsad = null;
            }

        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            判断中 = true;
            obj = collision.gameObject;
        }
    }
}
