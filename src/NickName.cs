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

    }
}
