/*
 * Handles the login screen. Start restores the saved phone number, password and toggle states from
 * PlayerPrefs, and submits at once when auto-login is on and both fields are filled. onClickLogin
 * sends the credentials through API.instance.Login. On success it stores the reply in
 * FarmGame.Config.loginSuccess, saves or clears the credentials according to the remember toggle,
 * and loads the game scene. On failure the shared onLoginFail shows the server's message.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Login : MonoBehaviour {
    //记住密码开关
    public Toggle rememberPassWord;
    //自动登录开关
    public Toggle autoLogin;
    //登录按钮
    public Button loginButton;
    
    public InputField PhoneNum;
    public InputField PassWord;
    
    //登录失败的回调
    static API.OnLoginFail onLoginFail = delegate (LoginInfo.LoginFail loginFail) 
    {
        //登录失败，弹出密码或账号输入错误
        MessageBoxPanel.instance.ShowMessage(loginFail.Msg);
    };
    
	// Use this for initialization
	void Start () 
    {
        PhoneNum.text = PlayerPrefs.GetString("phoneNum", string.Empty);
        PassWord.text = PlayerPrefs.GetString("passWord", string.Empty);
        // The defaults differ: remember-password starts on (1) the first time, while auto-login
        // starts off (0).
        rememberPassWord.isOn = PlayerPrefs.GetInt("isRememberPassWord", 1) == 1;
        autoLogin.isOn = PlayerPrefs.GetInt("isAutoLogin", 0) == 1;
        
        // Auto-login needs both saved strings to be non-empty. Unchecking remember password clears
        // them on the next success, which also stops later auto-logins.
        if (autoLogin.isOn && PassWord.text.Length != 0 && PhoneNum.text.Length != 0)
        {
            Debug.Log("自动登录中......");
            onClickLogin();
        }
            
	}
    
	
	// Update is called once per frame
	void Update () {
	}
    
    //点击登录的响应函数
    public void onClickLogin()
    {
        //如果账户密码合法
        if (PassWord.text.Length != 0 && PhoneNum.text.Length != 0)
        {
            Debug.Log("将账号密码上传到服务器");
            // Login is asynchronous: the auto-login flag below is written right away, before any
            // reply, while the credentials are saved only inside the success callback.
            API.instance.Login(new LoginInfo.LoginRequest(PhoneNum.text, PassWord.text),
                            delegate(LoginInfo.LoginSuccess loginSuccess)
                            {
                                Debug.Log("登录成功");
                                //将登录返回信息存储
                                FarmGame.Config.loginSuccess = loginSuccess;
                                //如果记住密码则存储密码明文
                                if (rememberPassWord.isOn)
                                {
                                    PlayerPrefs.SetString("phoneNum", PhoneNum.text);
                                    PlayerPrefs.SetString("passWord", PassWord.text);
                                    PlayerPrefs.SetInt("isRememberPassWord", 1);
                                }
                                else
                                {
                                    Debug.Log("清除账号密码");
                                    PlayerPrefs.SetString("phoneNum", string.Empty);
                                    PlayerPrefs.SetString("passWord", string.Empty);
                                    PlayerPrefs.SetInt("isRememberPassWord", 0);
                                }
                                SceneManager.LoadScene("game");
                            }, onLoginFail);
            
            //如果自动登录则存储自动登录开关
            if (autoLogin.isOn)
            {
                PlayerPrefs.SetInt("isAutoLogin", 1);
            }
            else
            {
                PlayerPrefs.SetInt("isAutoLogin", 0);
            }

        }
        //如果账户密码不合法
        else
        {
            Debug.Log("请正确输入账号或密码");
        }
    }

    //点击记住密码开关
    public void onClickRemember()
    {}
    
    //点击自动登录开关
    public void onClickAutoLogin()
    {}
}
