/*
 * Handles the player name and the global reset. Awake shows the name prompt and wipes PlayerPrefs
 * when no name is saved, and 确认ID stores the typed name. 清除数据 wipes PlayerPrefs and reruns UI_按钮's
 * Start so that its lists reload from the emptied store.
 */
using System.IO;               //保存文件
using UnityEngine;
using UnityEngine.UI;           //Ui控件
using UnityEngine.SceneManagement;     //加载场景

public class 编辑器 : MonoBehaviour
{

    public InputField 添加输入id;
    public GameObject 输入界面;
    public GameObject 设置界面;
    public Text 个人数据;
    public 数据储存 数据储存_;
    void Awake()
    {
        数据储存_.JS_数据_.名字 = PlayerPrefs.GetString("名字");
        if (数据储存_.JS_数据_.名字 == "")
        {
            输入界面.SetActive(true);
            //重置最大关卡
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("xt最大关卡", 0);
        }
        刷新个人数据();
    }
    public void 确认ID()
    {
        PlayerPrefs.SetString("名字", 添加输入id.text);
        数据储存_.JS_数据_.名字 = 添加输入id.text;
        输入界面.SetActive(false);
        刷新个人数据();
    }
    public void 刷新个人数据()
    {
        个人数据.text = 数据储存_.JS_数据_.名字;
    }
    public void 清除数据()
    {
        PlayerPrefs.DeleteAll();
        设置界面.SetActive(false);
        // Needs UI_按钮.UI_按钮_ to be set, which UI_按钮's Awake does.
        UI_按钮.UI_按钮_.Start();
        输入界面.SetActive(true);
    }
    public void 退出游戏()
    {
        Application.Quit();
    }

}
