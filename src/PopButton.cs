/*
 * Expandable button menu. Start clones a Template button once per sprite, gives each clone its
 * sprite and name, places it on the template's position, and routes clicks by index to the
 * warehouse, shop or settings panel. OnClickButton toggles the menu, sliding every clone out to
 * the left or back with the Move coroutine, while isEnd blocks a new toggle during an animation.
 * The static instance is set in Awake, and the public static Move can slide any RectTransform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using FarmGame;
//弹出按钮界面
public class PopButton : MonoBehaviour
{
    

    //弹出按钮实例
    private Button Template;
    public Sprite[] buttonSpriteArray;

    public GameObject warehouse;
    public GameObject shopPanel;
    public GameObject prizePanel;
    public GameObject settingPanel;


    private Button[] buttonArray;
    public static PopButton instance;
    bool isOpenButton;//是否打开按钮
    private bool isEnd = true; //标记按钮动画是否结束
    //点击弹出框
    public void ShowWarehouse()
    {
        Debug.Log("仓库");
        FarmGame.Sound.instance.PlayOneShot(FarmGame.Sound.SoundName.Click);
        warehouse.SetActive(true);

    }
    //商城
    public void ShowShop()
    {
        Debug.Log("商城");
        FarmGame.Sound.instance.PlayOneShot(FarmGame.Sound.SoundName.Click);
        shopPanel.SetActive(true);
    }
    //兑奖
    public void ShowPrize()
    {
        Debug.Log("兑奖");
        prizePanel.SetActive(true);
    }
    //设置
    public void ShowSetting()
    {
        Debug.Log("设置");
        settingPanel.SetActive(true);
    }


    private void Awake()
    {
        instance = this;
        
    }
    // Use this for initialization
    void Start()
    {
        // The sprite array alone decides how many menu buttons are created.
        buttonArray = new Button[buttonSpriteArray.Length];
        Template = transform.Find("Template").GetComponent<Button>();
        for (int i = 0; i < buttonSpriteArray.Length; i++)
        {
            Button button = GameObject.Instantiate(Template);
            // A per-iteration copy is needed because a for loop's i is shared, so lambdas
            // capturing it directly would all see the final value.
            int index = i;
            buttonArray[index] = button;
            button.onClick.AddListener(()=>
            {
                // Indices 0, 1 and 2 open the warehouse, shop and settings; any higher index only
                // logs the button's name.
                switch (index) {
                    case 0:
                        ShowWarehouse();
                        break;
                    case 1:
                        ShowShop();
                        break;
                    case 2:
                        ShowSetting();
                        break;
                    default:
                        Debug.Log(button.name);
                        break;
                }
            });
            Transform t = button.transform;
            
            t.GetComponent<Image>().sprite = buttonSpriteArray[i];
            
            // SetParent keeps the world transform by default, so localScale is reset to one
            // afterwards.
            t.SetParent(Template.transform.parent);
            t.name = buttonSpriteArray[i].name;

            t.localScale = Vector3.one;
            t.position = Template.transform.position;

        }
    }

    public void OnClickButton()
    {
        //按钮没有正在移动
        if (isEnd)
        {
            // isEnd is cleared before any slide starts and set again by each button's end
            // callback; all slides last 0.3 seconds, so they finish together.
            isEnd = false;
            isOpenButton = !isOpenButton;
            for (int i = 0; i < buttonArray.Length; i++)
            {
                int index = i;
                RectTransform rect = buttonArray[i].GetComponent<RectTransform>();
                Vector2 pos = Vector2.zero;
                if (isOpenButton)
                {
                    buttonArray[index].gameObject.SetActive(true);
                    // When opening, each button is shown and targets 120 units further left per
                    // position; for example, i = 2 moves 360 left of its current anchored
                    // position. When closing, the target is Vector2.zero and the button is hidden
                    // on arrival.
                    pos = rect.anchoredPosition - new Vector2(120 * (i + 1), 0);
                }
                StartCoroutine(Move(pos, rect, () =>
                 {
                //动画结束
                    if (!isOpenButton)
                     {
                         buttonArray[index].gameObject.SetActive(false);
                     }
                     isEnd = true;
                 }));

            }
            FarmGame.Sound.instance.PlayOneShot(FarmGame.Sound.SoundName.Click);
        }
    }

    public delegate void End();
    /// <summary>
    /// Waits delay seconds, then every 0.02 seconds sets the position to a linear blend of start
    /// and aimPoint by the elapsed fraction of 0.3 seconds, so at 0.15 seconds it is halfway. Once
    /// the fraction passes 1, it snaps to aimPoint, stops and calls end. Time.time and
    /// WaitForSeconds both use scaled time, so the slide halts while timeScale is 0.
    /// </summary>
    public static IEnumerator Move(Vector2 aimPoint, RectTransform rectTransform, End end = null,float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        Vector2 startPoint = rectTransform.anchoredPosition;
        float totalTime = 0.3f;
        float startTime = Time.time;
        for (int i = 0; i < 100000; i++)
        {
            yield return new WaitForSeconds(0.02f);
            float t = (Time.time - startTime) / totalTime;//应用时长所占百分比
            if (t <= 1)
            {
                rectTransform.anchoredPosition = Vector3.Lerp(startPoint, aimPoint, t);
            }
            else
            {
                rectTransform.anchoredPosition = aimPoint;
                break;
            }
        }

        if (end != null)
        {
            end();
        }

    }

}
