using System;
using UnityEngine;
using RalveVo.Common;

/// <summary>
/// api所有接口.
/// </summary>
public class API : HTTP{
	
	/// <summary>
	/// 服务器根地址
	/// </summary>
	public string rootUrl = "http://203.0.113.10:8080/farmsystem/interfaces/mainclient.action?json_data=";
    /// <summary>
    /// Awake sets this field, so the last API to wake is the one all callers reach. Nothing may
    /// call API.instance before that Awake has run.
    /// </summary>
    public static API instance;

	/// <summary>
	/// json数据的加密， 返回加密后的url
	/// </summary>
	/// <returns>The URL.</returns>
	/// <param name="requestValue">Request value.</param>
	string getUrl(RequestValue requestValue){
		// JsonUtility serializes the public fields only: action, ifkey and the subclass's resData
		// object.
		String json = requestValue.ToJson();
		// The encrypted text goes right after "json_data=" at the end of rootUrl. Every request
		// goes to this one address, and only the action code inside tells them apart.
		return rootUrl + DES.Encrypt(json);
	}
    
    void Awake()
    {
        // A second API in the scene would replace this reference.
        instance = this;
    }
    
    // Use this for initialization
    void Start()
    {
    }


	/// <summary>
	/// 登录接口.
	/// </summary>
	/// <param name="loginRequest">Login Request.</param>
	/// <param name="onLoginSuccess">登录成功的回调 .</param>
	/// <param name="onLoginFail">登录失败的回调 .</param>
	public void Login(LoginInfo.LoginRequest loginRequest, OnLoginSuccess onLoginSuccess, OnLoginFail onLoginFail)
	{
		String url = getUrl(loginRequest);
		// All data travels in the URL of a GET. The delegate runs later, when GetMethod hands back
		// the response text.
		GetMethod(url, 
			delegate(string response)
			{
				Debug.Log(response);
				
				// The response is parsed twice. This first pass only reads ret; the second fills
				// the concrete success or fail type.
				ResponseValue rv = new ResponseValue().FromJsonOverwrite(response);
				// 如果 ret == 0， 成功
				if (rv.ret == 0)
				{
					// Either callback may be null. A null callback means that outcome is dropped
					// without notice.
					if (onLoginSuccess != null)
					{
						onLoginSuccess(new LoginInfo.LoginSuccess().FromJsonOverwrite(response));
					}
				}
				else
				{
					if (onLoginFail != null) 
					{
                        onLoginFail(new LoginInfo.LoginFail().FromJsonOverwrite(response));
					}
				}
				
			});

	}
    
	/// <summary>
	/// 头像接口.
	/// </summary>
	/// <param name="photoRequest">Photo Request.</param>
	/// <param name="onResponseMsg">成功的回调 .</param>
    public void UploadPhoto(PhotoInfo.PhotoRequest photoRequest, OnResponseMsg onResponseMsg)
    {
        String url = getUrl(photoRequest);
        GetMethod(url, 
            delegate(string response)
            {
                Debug.Log(response);
                // 如果 ret == 0， 成功
                if (onResponseMsg != null)
                        {
                            // Unlike Login there is no ret check. The callback gets failures too
                            // and must read ret itself.
                            onResponseMsg(new ResponseMsg().FromJsonOverwrite(response));
                        }

            });
    }

	/// <summary>
	/// 昵称修改接口.
	/// </summary>
	/// <param name="usernameRequest">UsernameRequest.</param>
	/// <param name="onResponseMsg">成功的回调 .</param>
	public void ChangeUsername(UsernameInfo.UsernameRequest usernameRequest, OnResponseMsg onResponseMsg)
	{
		String url = getUrl(usernameRequest);
		GetMethod(url, 
			
			delegate(string response)
			{
				
				Debug.Log(response);
				// 如果 ret == 0， 成功
				if (onResponseMsg != null)
				{
					// No ret check here; the callback gets every response, success or not.
					onResponseMsg(new ResponseMsg().FromJsonOverwrite(response));
				}

			});

	}

	/// <summary>
	/// 获取仓库列表接口.
	/// </summary>
	/// <param name="warehouseRequest">WarehouseRequest.</param>
	/// <param name="onGetListSuccess">成功的回调 .</param>
	/// <param name="onGetListFail">失败的回调 .</param>
    public void GetWarehouseList(WarehouseInfo.WarehouseRequest warehouseRequest, OnGetListSuccess onGetListSuccess, OnResponseMsg onGetListFail)
	{
		String url = getUrl(warehouseRequest);
		GetMethod(url, 
			delegate(string response)
			{
				Debug.Log(response);
				
				ResponseValue rv = new ResponseValue().FromJsonOverwrite(response);
				// 如果 ret == 0， 成功
				if (rv.ret == 0)
				{
					if (onGetListSuccess != null)
					{
                        onGetListSuccess(new WarehouseInfo.GetListSuccess().FromJsonOverwrite(response));
					}
				}
				else
				{
					if (onGetListFail != null) 
					{
						// On failure only ret and Msg are read, not the list.
						onGetListFail(new ResponseMsg().FromJsonOverwrite(response));
					}
				}
				
			});
	}
    
    
	/// <summary>
	/// 获取商店列表接口.
	/// </summary>
	/// <param name="shopRequest">ShopRequest.</param>
	/// <param name="onGetListSuccess">成功的回调 .</param>
	/// <param name="onGetListFail">失败的回调 .</param>
    public void GetShopList(ShopInfo.ShopRequest shopRequest, OnGetShopListSuccess onGetListSuccess, OnResponseMsg onGetListFail)
	{
		String url = getUrl(shopRequest);
		GetMethod(url, 
			delegate(string response)
			{
				// This handler does not log the raw response, unlike the others.
				ResponseValue rv = new ResponseValue().FromJsonOverwrite(response);
				// 如果 ret == 0， 成功
				if (rv.ret == 0)
				{
					if (onGetListSuccess != null)
					{
                        onGetListSuccess(new ShopInfo.GetListSuccess().FromJsonOverwrite(response));
					}
				}
				else
				{
					if (onGetListFail != null) 
					{
						// A failed shop request reaches the caller as a plain ResponseMsg.
						onGetListFail(new ResponseMsg().FromJsonOverwrite(response));
					}
				}
				
			});
	}
    
    /// <summary>
    /// 购买物品接口.
    /// </summary>
    /// <param name="buyRequest">BuyRequest.</param>
    /// <param name="onBuySuccess">成功的回调 .</param>
    /// <param name="onBuyFail">失败的回调 .</param>
    public void Buy(BuyInfo.BuyRequest buyRequest, OnBuySuccess onBuySuccess, OnResponseMsg onBuyFail)
	{
		String url = getUrl(buyRequest);
		GetMethod(url, 
			delegate(string response)
			{
				Debug.Log(response);
				
				ResponseValue rv = new ResponseValue().FromJsonOverwrite(response);
				// 如果 ret == 0， 成功
				if (rv.ret == 0)
				{
					if (onBuySuccess != null)
					{
                        // deal_money comes from the same response that set ret to 0.
                        onBuySuccess(new BuyInfo.BuyResponse().FromJsonOverwrite(response));
					}
				}
				else
				{
					if (onBuyFail != null) 
					{
						onBuyFail(new ResponseMsg().FromJsonOverwrite(response));
					}
				}
				
			});
	}


	/// <summary>
	/// 使用所有物品接口.
	/// </summary>
	/// <param name="useRequest">UseRequest.</param>
	/// <param name="onResponseMsg">成功的回调 .</param>
    public void Use(UseInfo.UseRequest useRequest, OnResponseMsg onResponseMsg)
	{
		String url = getUrl(useRequest);
		GetMethod(url, 
			delegate(string response)
			{
				Debug.Log(response);
				// 如果 ret == 0， 成功
				if (onResponseMsg != null)
				{
					// Any outcome reaches this callback, so callers must check ret.
					onResponseMsg(new ResponseMsg().FromJsonOverwrite(response));
				}
				
			});
	}

	/// <summary>
    /// 昵称修改接口.
    /// </summary>
    /// <param name="nickNameRequest">NickNameRequest.</param>
    /// <param name="onResponseMsg">成功的回调 .</param>
	public void ChangeNickName(NickNameRequest nickNameRequest, OnResponseMsg onResponseMsg)
	{
		// NickNameRequest sends action 1004, the same as UsernameRequest in ChangeUsername.
		String url = getUrl(nickNameRequest);
		GetMethod(url, 
			
			delegate(string response)
			{
				
				Debug.Log(response);
				// 如果 ret == 0， 成功
				if (onResponseMsg != null)
				{
					onResponseMsg(new ResponseMsg().FromJsonOverwrite(response));
				}

			});
	}
    
	/// <summary>
	/// 充值接口.
	/// </summary>
	/// <param name="payRequest">PayRequest.</param>
	/// <param name="onResponseMsg">成功的回调 .</param>
	public void Pay(PayInfo.PayRequest payRequest, OnResponseMsg onResponseMsg)
	{
		String url = getUrl(payRequest);
		GetMethod(url, 
			delegate(string response)
			{
				Debug.Log(response);
				// 如果 ret == 0， 成功
				if (onResponseMsg != null)
				{
					// The top-up result is not checked here; the callback receives ret and Msg
					// either way.
					onResponseMsg(new ResponseMsg().FromJsonOverwrite(response));
				}
				
			});
	}

	/// <summary>
	/// 一键卖出接口.
	/// </summary>
	/// <param name="sellAllRequest">SellAllRequest.</param>
	/// <param name="onResponseMsg">成功的回调 .</param>
	public void SellAll(WarehouseInfo.SellAllRequest sellAllRequest, OnResponseMsg onResponseMsg)
	{
		String url = getUrl(sellAllRequest);
		GetMethod(url, 
			delegate(string response)
			{
				Debug.Log(response);
				// 如果 ret == 0， 成功
				if (onResponseMsg != null)
				{
					// No ret check; the callback sees failures too.
					onResponseMsg(new ResponseMsg().FromJsonOverwrite(response));
				}
				
			});
	}
    

    /// <summary>
    /// 成功获取商店列表的回调
    /// </summary>
    /// <param name="getListSuccess">Get list success.</param>
    public delegate void OnGetShopListSuccess(ShopInfo.GetListSuccess getListSuccess);    
    
	/// <summary>
	/// 成功获取仓库列表的回调
	/// </summary>
	/// <param name="getListSuccess">Get list success.</param>
    public delegate void OnGetListSuccess(WarehouseInfo.GetListSuccess getListSuccess);
    
	/// <summary>
	/// 成功购买的回调
	/// </summary>
	/// <param name="buyResponse">BuyResponse</param>
    public delegate void OnBuySuccess(BuyInfo.BuyResponse buyResponse);
    
	/// <summary>
	/// 成功登录的回调
	/// </summary>
	/// <param name="loginSuccess">Login success.</param>
    public delegate void OnLoginSuccess(LoginInfo.LoginSuccess loginSuccess);
    
	/// <summary>
	/// 失败登录的回调
	/// </summary>
	/// <param name="onLoginFail">Login fail.</param>
    public delegate void OnLoginFail(LoginInfo.LoginFail onLoginFail);
    
	/// <summary>
	/// 成功结果返回的回调
	/// </summary>
	/// <param name="responseMsg">ResponseMsg</param>
    public delegate void OnResponseMsg(ResponseMsg responseMsg);
}
