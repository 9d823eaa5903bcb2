using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Head : MonoBehaviour {

	
	//点击头像显示换头像界面的函数
 	public GameObject selectHeadPanel;
 	public SelectHead selectHead;
	
	
	// Use this for initialization
	void Start () {
        // FarmGame.Config.loginSuccess must already hold a successful login before this Start
        // runs.
        selectHead.selectHeadSprite(FarmGame.Config.loginSuccess.photo_id);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	//点击头像响应的函数
	public void OnClickHead()
	{
		//显示旁边的换头像UI 
		selectHeadPanel.SetActive(true);
	}
}
