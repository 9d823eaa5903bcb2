/*
 * Shop purchase panel where the user picks an amount in 8-yuan steps, either with the plus and
 * minus buttons or by typing a yuan amount. multiple, the input text and the gold label are kept
 * in agreement. Confirming sends a pay request for multiple * 88 gold and shows the server's reply
 * message. Opening the purchase dialog disables the 8-yuan and close buttons; cancel, back and
 * confirm re-enable them.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pay : MonoBehaviour {

    


    public Button buttonPayCancle;
    public Button buttonPayBack;
    public Button buttonPayClose;
    public Button buttonPayOrder;
    public Button buttonPayAdd;
    public Button buttonPayLow;
    public Button buttonPay8yuan;

    public InputField chuseInfo;

    public Text money;
    public Image pay;
    public Image chueseBuy;

    /// <summary>
    /// Gold per 8-yuan step; for example, multiple 3 shows "24元" in the input and 264 gold.
    /// </summary>
    const int money8yuan = 88;

    int multiple;
    // Use this for initialization
    void Start () {
        money.text = "金币:" + 0;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    //取消购买
    public void onClickButtonPayCancle() {
        multiple = 0;
        chuseInfo.text = string.Empty;
        chueseBuy.gameObject.SetActive(false);
        buttonPay8yuan.enabled = true;
        buttonPayClose.enabled = true;
    }
    //取消购买
    public void onClickButtonPayBack()
    {
        multiple = 0;
        chuseInfo.text = string.Empty;
        chueseBuy.gameObject.SetActive(false);
        buttonPay8yuan.enabled = true;
        buttonPayClose.enabled = true;
    }
    //关闭商城
    public void onClickButtonPayClose() {
        pay.gameObject.SetActive(false);
    }
    //确认购买
    public void onClickButtonPayOrder() {
        string text = chuseInfo.text;
        // Empty input, or an amount under 8 yuan that parses to multiple 0, leaves the dialog open
        // and sends nothing.
        if (text.Length <= 0) {
            return;
        }
        setMultipleByString(text);
        if (multiple == 0)
        {
            return;
        }
        chueseBuy.gameObject.SetActive(false);
        buttonPay8yuan.enabled = true;
        buttonPayClose.enabled = true;

        // The request carries gold, not yuan: typing "20元" gives multiple 2 and a request for 176.
        PayInfo.PayRequest payRequest = new PayInfo.PayRequest(FarmGame.Config.loginSuccess.user_id, multiple * money8yuan);
       

        API.instance.Pay
        (
            payRequest, delegate (ResponseMsg responseMsg)
            {
                MessageBoxPanel.instance.ShowMessage(responseMsg.Msg);
            }
        );

        chuseInfo.text = string.Empty;

        multiple = 0;
      
    }
    //增加
    public void onClickButtonPayAdd() {
        multiple++;
        money.text = "金币:" + (multiple * money8yuan).ToString();
        setTextByMultiple();
    }
    //减少
    public void onClickButtonPayLow()
    {
        // Minus never takes multiple below 0; at 0 it only clears the input.
        if (multiple > 0)
        {
            multiple--;
            money.text = "金币:" + (multiple * money8yuan).ToString();
            setTextByMultiple();
        }
        else 
        {
            chuseInfo.text = string.Empty;
        }
    }
    
    void setTextByMultiple() {
        string text = string.Empty + multiple * 8 + "元";
        chuseInfo.text = text;
    }
    void setMultipleByString(string str) {
        // The 元 suffix is stripped and integer division rounds down to whole steps, so "20"
        // becomes multiple 2 and the text is rewritten to "16元"; text that doesn't parse gives 0
        // and "0元".
        str = str.Replace("元", string.Empty);
        int yuan;
        multiple = int.TryParse(str, out yuan) ? yuan / 8 : 0;
        setTextByMultiple();
    }
    public void onClickButtonPay8yuan() {
        money.text = "金币:0";
        chueseBuy.gameObject.SetActive(true);
        buttonPay8yuan.enabled = false;
        buttonPayClose.enabled = false;
    }
    //商城
    public void onClickButtonShop() {
        pay.gameObject.SetActive(true);
    }
    public void onInputChange() {
        string text = chuseInfo.text;

        // An empty field resets multiple to 0 directly, so clearing the text is not rewritten to
        // "0元".
        if (text.Length == 0)
        {
            multiple = 0;
        }
        else 
        {
            setMultipleByString(text);
        }
        
        money.text = "金币:" + (multiple * money8yuan).ToString();
    }
    
    public void onClickButtonBuy() {
        
    }
    
}
