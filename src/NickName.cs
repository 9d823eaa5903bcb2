/*
 * Keeps an InputField in step with the logged-in user's nickname, filling it from the login data
 * on Start. On changeName, an empty entry restores the last accepted name, and a changed one is
 * sent to the server. lastNickName moves only when the reply has ret 0; otherwise the field
 * reverts.
 */
using UnityEngine;
using UnityEngine.UI;

//呢稱
[RequireComponent(typeof(InputField))]

public class NickName : MonoBehaviour {


    private InputField nickName;
    private string lastNickName = string.Empty;
	// Use this for initialization
	void Start () {
        nickName = GetComponent<InputField>();
        nickName.text = FarmGame.Config.loginSuccess.user_nickName;
        lastNickName = nickName.text;
	}
	
    public void changeName() {
        string name = nickName.text;
        if (name.Length == 0)
        {
            // 昵称不能为空，恢复原来的昵称
            nickName.text = lastNickName;
        }
        else if (name != lastNickName)
        {
            // The callback captures name, so a successful reply stores the value that was sent,
            // even if the field was edited again before the reply arrived.
            API.instance.ChangeNickName(new NickNameRequest(FarmGame.Config.loginSuccess.user_id, name), delegate(ResponseMsg responseMsg) {
                if (responseMsg.ret == 0)
                {
                    lastNickName = name;
                }
                else
                {
                    nickName.text = lastNickName;
                }
                MessageBoxPanel.instance.ShowMessage(responseMsg.Msg);
            });
        }
    }
}
