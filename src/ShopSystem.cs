using UnityEngine;
using System;
using FarmGame;

/// <summary>
/// Shows the shop as pages of six cells drawn from DataMgr.instance.resData. UpdateInfo copies one
/// page into getListSuccess and fills each visible cell's price and name. It also starts a photo
/// download per item and hides cells past the end. Clicking a cell opens the buy panel for that
/// entry. The next and previous handlers change the page only when there is something to show.
/// </summary>
public class ShopSystem : GridSystem {

	/// <summary>
	/// Holds only the page on screen, so a cell index maps directly to its entry here.
	/// </summary>
	WarehouseInfo.GetListSuccess getListSuccess = new WarehouseInfo.GetListSuccess();
	/// <summary>
	/// 记录当前的页数
	/// </summary>
	int page = 1;

    // Use this for initialization
    void Start () {
		base.Start();
        
        OnClickButtons( delegate(int index){
            UIMgr.instance.buyPanel.Show(getListSuccess.resData[index]);
			Sound.instance.PlayOneShot(Sound.SoundName.Click);
        });

		UpdateInfo(1);

	}
    


	/// <summary>
	/// 根据页数，显示当前页的item信息 
	/// </summary>
	/// <param name="page">当前的数</param>
	bool UpdateInfo(int page)
	{
		//  显示当前页        (page - 1) * getButtonSpriteLength()代表从集合中的哪个下标开始提取
		int start = (page - 1) * getButtonSpriteLength();
		//  显示的长度		min(集合长度 - start,  getButtonSpriteLength())代表显示getButtonSpriteLength()个item
		int length = Mathf.Min ( DataMgr.instance.resData.Count - start , getButtonSpriteLength());

		// 如果长度大于0则可以读取
		if (length > 0)
		{
			// 更新当前页表
			getListSuccess.resData = DataMgr.instance.resData.GetRange(start, length);
			// 更新Item信息
			for (int i = 0; i < getButtonSpriteLength(); i++) 
			{
				
				ShopCell cell = (ShopCell)cellArray[i];
				// 当前显示的Item
				if (i < getListSuccess.resData.Count) 
				{
					WarehouseInfo.GetListSuccess.ResData resData = getListSuccess.resData[i];
					
					int price = resData.goods_buyMoney;
					cell.setPrice( price + "\n金币/个");
					cell.setName(resData.goods_name);
					API.instance.GetMethod(resData.goods_photo, delegate(Texture2D texture) {
						// 翻页后才到的图片不再显示
						if (getListSuccess.resData.Contains(resData))
						{
							// The callback can arrive after a page change; an entry that is not on
							// the current page's list is skipped, so its image never reaches the
							// reused cell.
							cell.setImage(texture);
						}
                    });
					
					cell.button.gameObject.SetActive(true);

				}
				else
				{
					cell.button.gameObject.SetActive(false);
				}
			}
			return true;
		}

		// With 14 entries, page 3 starts at 12 with length min(2, 6) = 2, filling two cells and
		// hiding four. Page 4 gives length -4, so nothing changes and OnClickNext keeps the page.
		return false;
	}
    
	/// <summary>
	/// 下一页功能
	/// </summary>
	public void OnClickNext()
	{
		// 如果更新成功,则页数+1
		if (UpdateInfo(page + 1)){
			page++;
			Sound.instance.PlayOneShot(Sound.SoundName.Click);
		}
	}

	/// <summary>
	/// 上一页功能
	/// </summary>
	public void OnClickPrevious()
	{
		if (page > 1){
			page--;
			UpdateInfo(page);
			Sound.instance.PlayOneShot(Sound.SoundName.Click);
		}

	}
    
    /// <summary>
    /// 显示全部
    /// </summary>
    public void OnClickAll()
    {
    }
    
    /// <summary>
    /// 邮购
    /// </summary>
    public void OnClickMail()
    {
    }
    
    /// <summary>
    /// 自购
    /// </summary>
    public void OnClickMyself()
    {
    }
    
    /// <summary>
    /// 园购
    /// </summary>
    public void OnClickVirtual()
    {}
    
	/// <summary>
	/// 返回模板的精灵， 因为商城界面的图片都从网络获取
	/// </summary>
	/// <returns>The button sprite.</returns>
	/// <param name="index">Index.</param>
	/// <param name="defaultSprite">Default sprite.</param>
	public override Sprite getButtonSprite (int index, Sprite defaultSprite = null)
	{
		return TemplateSprite;
	}

	public override void setButtonSprite(int index, Sprite sprite)
	{}
    
    public override int getButtonSpriteLength()
    {
        return 6;
    }

}
