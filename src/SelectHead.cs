/*
 * Head-picture chooser built on GridSystem: each button shows one sprite of headSpriteArray, and a
 * click shows that picture, closes the panel and uploads its index for the logged-in user, then
 * shows the server's reply.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 换头像界面
/// </summary>
public class SelectHead : GridSystem {

    public Sprite[] headSpriteArray;    // 头像列表
    public Image headImage;             // 显示的头像

    // Use this for initialization
    void Start () {
        OnClickButtons(delegate(int index) {
            selectHeadSprite(index);
            OnClose();
            API.instance.UploadPhoto(new PhotoInfo.PhotoRequest(FarmGame.Config.loginSuccess.user_id, index), delegate(ResponseMsg responseMsg) {
                MessageBoxPanel.instance.ShowMessage(responseMsg.Msg);
            });
        });
    }

    public void selectHeadSprite(int index)
    {
        headImage.sprite = headSpriteArray[index];
    }

    /// <summary>
    /// defaultSprite is ignored, so every button uses the head at its own index.
    /// </summary>
    public override Sprite getButtonSprite(int index, Sprite defaultSprite = null)
    {
        return headSpriteArray[index];
    }

    public override int getButtonSpriteLength()
    {
        return headSpriteArray.Length;
    }
}
