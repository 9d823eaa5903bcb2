/*
 * At Start, shows the logged-in user's money from FarmGame.Config in userMoney.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameView : MonoBehaviour {

    public Text userMoney;
    public static GameView instance;
	// Use this for initialization
	void Awake () {
        instance = this;
	}
	
	void Start () {

        userMoney.text = "" + FarmGame.Config.loginSuccess.user_money;
	}

}
