/*
 * Bridges the game to the Android activity. Outgoing requests are sent by method name to the
 * current activity, and results and flags come back through the public javaToU3d_ methods, which
 * store strings into the public fields. One instance survives scene loads, and Start sends the
 * init request. isInit turns true once javaToU3d_InitEnd arrives, or at once when isShenHeBao is
 * not "0". u3dToJava_msg keeps the caller's callbacks in static fields until javaToU3d_back picks
 * success or failure, so only the latest request's callbacks are held.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LorbetraPay : MonoBehaviour
{
    public string isHeiBao = "0";

    public string isShenHeBao = "0";

    public string isShowShop = "0";

    public string isShowNotice = "0";

    public string isShowAD = "0";

    public string isShowNT = "0";

    public bool isBuy = false;

    public bool isShowLog = true;

    private string TAG = "LorbetraPay";

    public List<string> ImaUrl { get; private set; }

    private bool isSetUrl = false;

    /// <summary>
    /// Parses isShowAD on every read, so a value stored by javaToU3d_isShowAD applies at once; the
    /// default "0" gives 0, and a non-integer string makes int.Parse throw a FormatException.
    /// </summary>
    public int ADStrategy
    {
        get
        {
            return int.Parse(isShowAD);
        }
    }

    public bool isInit { get; private set; }

    /// <summary>
    /// Static, so one pair of callbacks exists for the whole process; each u3dToJava_msg call
    /// replaces the previous pair.
    /// </summary>
    private static Callback PaySuccessCallback;
    private static Callback NoPaySdkCallback;


    public static LorbetraPay Instance = null;

    private void Awake()
    {
        // The first instance becomes the shared Instance and is kept across scene loads; any later
        // copy destroys its own GameObject.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
        isBuy = false;
        isInit = false;
        ImaUrl = new List<string>();
    }

    void Start()
    {
        u3dToJava_initQuest();

    }



    /// <summary>
    /// u3d向安卓传递游戏层初始化事件
    /// </summary>
    private void u3dToJava_initQuest()
    {
        Debug.Log(TAG + " u3dToJava_initQuest =KQZ= 游戏层初始化");
        // Any value other than "0" marks the bridge initialized without contacting Android,
        // whereas u3dToJava_msg short-circuits only for exactly "1".
        if (isShenHeBao != "0")
        {

            isInit = true;
            return;
        }
        SendMsgToAndroid("u3dToJava_initQuest");
    }

    /// <summary>
    /// u3d向安卓传递消息
    /// </summary>
    /// <param name="str"></param>
    public void u3dToJava_msg(string str, Callback success, Callback fail)
    {
        Debug.Log(TAG + " u3dToJava_msg == " + str);
        // Requests "0", "1" and "2" wrap the success callback so isBuy is set before the caller's
        // callback runs; other requests, such as the "100" and "150" sent by PayComponent, leave
        // isBuy unchanged.
        if (str == "0" || str == "1" || str == "2")
        {
            PaySuccessCallback = () => { isBuy = true; success(); };
        }
        else
        {
            PaySuccessCallback = success;

        }
        NoPaySdkCallback = fail;



        // With "1" the success callback fires synchronously inside this call and nothing is sent
        // to Android; the fail callback is not used on this path.
        if (isShenHeBao == "1")
        {
            Debug.Log(TAG + " is ShenHeBao.");
            if (PaySuccessCallback != null)
            {
                PaySuccessCallback();

            }
        }
        else
        {
            SendMsgToAndroid("u3dToJava_msg", str);
        }
    }

    /// <summary>
    /// 从u3d游戏中退出
    /// </summary>
    public void u3dToJava_exit()
    {
        Debug.Log(TAG + " u3dToJava_exit");
        // Quits the application directly when isShenHeBao is not "0"; otherwise the Android side
        // is asked to handle the exit.
        if (isShenHeBao != "0")
        {
            Application.Quit();
            return;
        }
        SendMsgToAndroid("u3dToJava_exit");
    }

    /// <summary>
    /// u3d向安卓传递展示url
    /// </summary>
    /// <param name="id"></param>
    public void u3dToJava_showUrl(string id)
    {
        Debug.Log(TAG + "u3dToJava_showUrl " + id);
        SendMsgToAndroid("u3dToJava_showUrl", id);
    }

    /// <summary>
    /// u3d向安卓传递点击url
    /// </summary>
    /// <param name="id"></param>
    public void u3dToJava_clickUrl(string id)
    {
        Debug.Log(TAG + "u3dToJava_clickUrl " + id);
        SendMsgToAndroid("u3dToJava_clickUrl", id);
    }




    /// <summary>
    /// 安卓回调设置IMAurl
    /// </summary>
    /// <param name="str"></param>
    public void javaToU3d_setUrl(string str = "")
    {
        Debug.Log(TAG + "javaToU3d_setUrl " + str);
        SetUrl(str);
    }


    /// <summary>
    /// 安卓回调消息结果
    /// </summary>
    /// <param name="str"></param>
    public void javaToU3d_back(string str)
    {
        Debug.Log(TAG + " javaToU3d_back == " + str);
        // Only "Fail" or "fail" counts as failure; any other reply, including an empty string,
        // runs the stored success callback. The callbacks are not cleared, so a repeated reply
        // runs them again.
        if (str == "Fail" || str == "fail")
        {
            if (NoPaySdkCallback != null)
            {
                NoPaySdkCallback();
            }
        }
        else
        {
            if (PaySuccessCallback != null)
            {
                PaySuccessCallback();
            }
        }
    }

    /// <summary>
    /// 是否展示公告
    /// </summary>
    /// <param name="str"></param>
    public void javaToU3d_isShowNotice(string str)
    {
        Debug.Log(TAG + " javaToU3d_isShowNotice == " + str);
        isShowNotice = str;
    }

    /// <summary>
    /// 是否展示自制商店
    /// </summary>
    /// <param name="str"></param>
    public void javaToU3d_isShowShop(string str)
    {
        Debug.Log(TAG + " javaToU3d_isShowShop == " + str);
        isShowShop = str;
    }

    /// <summary>
    /// 是否审核包
    /// </summary>
    /// <param name="str"></param>
    public void javaToU3d_isShenHeBao(string str)
    {
        Debug.Log(TAG + " javaToU3d_isShenHeBao == " + str);
        isShenHeBao = str;
    }

    /// <summary>
    /// 是否展示AD
    /// </summary>
    /// <param name="str"></param>
    public void javaToU3d_isShowAD(string str)
    {
        Debug.Log(TAG + "javaToU3d_haveisShowAD == " + str);
        isShowAD = str;
    }

    /// <summary>
    /// 是否展示Log
    /// </summary>
    /// <param name="str"></param>
    public void javaToU3d_isShowLog(string str)
    {
        Debug.Log(TAG + "javaToU3d_isShowLog == " + str);
        // Any string except "0" enables logging; the value reaches Unity's logger only when
        // javaToU3d_InitEnd runs.
        isShowLog = str != "0";
    }

    public void javaToU3d_isHeiBao(string str)
    {
        Debug.Log(TAG + "javaToU3d_isHeiBao == " + str);
        isHeiBao = str;
    }

    /// <summary>
    /// 安卓初始化SDK成功会调用此方法
    /// </summary>
    public void javaToU3d_InitEnd()
    {
        Debug.Log(TAG + "javaToU3d_InitEnd");
       
        // Applies the log flag received earlier, so javaToU3d_isShowLog has to arrive before this
        // call to take effect.
        Debug.unityLogger.logEnabled = isShowLog;

        isInit = true;
    }

    /// <summary>
    /// 安卓获取金币的回调方法
    /// </summary>
    /// <param name="str"></param>
    public void javaToU3d_GetGold(string str)
    {
        Debug.Log(TAG + " javaToU3d_GetGold == " + str);
        Debug.LogError(TAG + "这里需要补道具");
    }

    /// <summary>
    /// 设置URL列表
    /// </summary>
    /// <param name="str"></param>
    public void SetUrl(string str)
    {
        Debug.Log(TAG + "开始传入URL");
        // Splits on '|' and keeps the non-empty parts, appending to ImaUrl rather than replacing
        // it; for example "a||b" adds "a" and "b", and "" adds nothing. A null argument throws at
        // Split.
        string[] array = str.Split('|');
        if (array != null)
        {
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] != null && array[i] != string.Empty)
                {
                    Debug.Log(TAG + " 传入URL为 " + array[i]);
                    ImaUrl.Add(array[i]);
                }
            }
        }
        isSetUrl = true;

    }

    /// <summary>
    /// 发送消息到安卓层
    /// </summary>
    /// <param name="methodName"></param>
    /// <param name="msg"></param>
    private void SendMsgToAndroid(string methodName, string msg = null)
    {
        Debug.Log(TAG + " " + methodName + " and msg is " + msg);
        // Reaches the running activity through UnityPlayer.currentActivity and calls the named
        // Java method, passing one string argument only when msg is non-null; the using blocks
        // release both Java references afterwards.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                if (msg == null)
                {
                    jo.Call(methodName);
                }
                else
                {
                    jo.Call(methodName, msg);
                }
            }
        }

    }


}
