/*
 * Runs the login screen. It connects to the server read from config, animates a waiting message
 * and, after login, hands the player data to the main screen. Two asynchronous results must both
 * arrive before the data is sent as message 8005: the server's message 0, handled by
 * PlayerInfoback, and the saved local data, handled by OnDataback. Whichever comes last sends it.
 * The server's reply is saved and passed to ZhujiemianUI, and this object destroys itself.
 */
using UnityEngine;


public class LoginUI : UIBase {

	// Use this for initialization
	void Awake () {
        
        SDK.Init();
	}
    object localData;
	protected override void OnStart () {
        mBind.getObject<GameObject>(1).SetActive(true);
        GNetWork.Instance.RegistMsg(0, new CallBack0_Arg2<object, int>(PlayerInfoback));
        ConnectServer();
        GNetWork.Instance.setConnectFun(new CallBack0_Arg1<string>(showError));
	}
    //连接服务器
    void ConnectServer() {
        // The address is the setting config/server.txt, "ip:port".
        string[] address = (Resources.Load("config/server") as TextAsset).text.Trim().Split(':');
        GNetWork.Instance.Connect(address[0], int.Parse(address[1]));
        // OnTimeOut retries every five seconds while not connected.
        mTimer.register(5, new CallBack0(OnTimeOut));
    }
    //显示连接服务器的时候的错误信息
    void showError(string str) {
        mBind.getUI<UILabel>(0).text = str;
    }
    //退出游戏回调
    void OnExitGame(bool b) {
        if (b)
        {
            Application.Quit();
        }
    }
    GameTimer mTimer= new GameTimer();
    //退出游戏
    void LateUpdate() {
        // The timer is only ticked here, so OnTimeOut and updateText stop once this object is
        // gone.
        mTimer.update(Time.deltaTime);
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SDK.Exit();
            return;
        }
    }

    //主界面连接网络文字显示
    void updateText() {
        if (mBind.getUI<UILabel>(0).text.Length == 0)
            mBind.getUI<UILabel>(0).text = "正在连接服务器中";
        else if (mBind.getUI<UILabel>(0).text == "正在连接服务器中")
            mBind.getUI<UILabel>(0).text = "正在连接服务器中..";
        else if (mBind.getUI<UILabel>(0).text == "正在连接服务器中..")
            mBind.getUI<UILabel>(0).text = "正在连接服务器中....";
        else if (mBind.getUI<UILabel>(0).text == "正在连接服务器中....")
            mBind.getUI<UILabel>(0).text = "正在连接服务器中";
        // Re-registers itself each second, cycling the text through zero, two and four dots.
        mTimer.register(1, new CallBack0(updateText));
    }

    //连接服务器超时
    void OnTimeOut() {
        if (!GNetWork.Instance.Connected) {

            mTimer.register(5, new CallBack0(OnTimeOut));
            showError("连接服务器失败，请打开网络再重试");
        }
    }

    void OnTimeOutOnDataback(object data) {
        //打开主界面

        DestroyImmediate(gameObject);
        mBind.getObject<GameObject>(0).GetComponent<ZhujiemianUI>().Init(data);
        
    }

    public void OnLogin()
    {
        Debug.Log("OnLogin");
        showError(string.Empty);
        updateText();
        // Disabling collider 0 stops a second tap from starting another login.
        mBind.getEventTarget<Collider>(0).enabled = false;
        if (!Serialize.Instance.haveData("data.data"))
        {
            //没有本地数据
            // The screen's message 0 and error callbacks go with it, as ChaneDataToServerBack does.
            GNetWork.Instance.RemoveMsg(0);
            GNetWork.Instance.setConnectFun(null);
            DestroyImmediate(gameObject);
            mBind.getObject<GameObject>(0).SetActive(true);
        }
        else {
            // OnDataback continues once the saved data is loaded.
            Serialize.Instance.GetData("data.data", new CallBack0_Arg1<object>(OnDataback));
          
        }

               
    }

    private void PlayerInfoback(object msg, int backID)
    {
        // Marks identity as checked, so OnDataback sends the data itself if it arrives later.
        GNetWork.Instance.bCheckIdentity = true;
        if(localData!=null)
        {
            GNetWork.Instance.sendMsg(8005, localData, new CallBack0_Arg2<object, int>(ChaneDataToServerBack));
        }

    }

    void OnDataback(object data)
    {
        localData=data;
 
        if (GNetWork.Instance.bCheckIdentity)
        {
            GNetWork.Instance.sendMsg(8005, localData, new CallBack0_Arg2<object, int>(ChaneDataToServerBack));
        }
    }

    void ChaneDataToServerBack(object msg,int backID)
    {
        // The server's reply replaces the local save before the main screen starts from it.
        Serialize.Instance.Save(msg, "data.data");
        GNetWork.Instance.RemoveMsg(0);
        DestroyImmediate(gameObject);
        mBind.getObject<GameObject>(0).GetComponent<ZhujiemianUI>().Init(msg);
        GNetWork.Instance.setConnectFun(null);
    }


  
}
