/*
 * A floating label that can keep a fixed offset from a target object and can delete itself after a
 * delay. Clicking it opens the fishing scene. The offset is taken in Awake, before Start begins
 * following.
 */
using UnityEngine;
using FarmGame;

/// <summary>
/// 浮动文本类
/// </summary>
public class Bubble : MonoBehaviour
{
    //隐藏时间
    public int HideTime;
    //冒泡跟随的对象
    public GameObject followGameObject;
    //跟随对象与自身的相对位置
    Vector3 distance;

    private void Awake()
    {
		if (followGameObject != null)
		{
			// A target assigned after Awake leaves the offset at zero, so the label sits on the
			// target's position.
			distance = transform.position - followGameObject.transform.position;
		}
    }


    // Use this for initialization
    void Start()
    {
        // A HideTime of 0 or less keeps the label alive indefinitely.
        if (HideTime > 0) {
            Invoke("Hide", HideTime);
        }
        if (followGameObject != null) {
            //每10ms调用一次刷新位置
            InvokeRepeating("Follow", 0, 0.01f);
        }
    }


    //跟随目标对象动
    void Follow() {
        transform.position = distance + followGameObject.transform.position;
    }
    //HideTime秒后删除
    void Hide() {
        Destroy(this.gameObject);
    }

    //鱼的点击方法
    public void OnClick()
    {
        FarmGame.Sound.instance.PlayOneShot(FarmGame.Sound.SoundName.Click);
        // Passing true sends the switch through the loading scene with its progress bar.
        LoadSceneManager.LoadScene("FishGame",true);
    }
}
