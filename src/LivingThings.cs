/*
 * A growing thing on a plot: its species index and stage pick its sprite from DataMgr, and while
 * enabled it advances one stage every N seconds until it reaches its species' last sprite. SpeedUp
 * sends a use request and shows the reply.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 生物类，地块上生长的东西
/// </summary>
public class LivingThings : MonoBehaviour
{
    public int index;                   // 物种
    public string livingThingsName;     // 名字
    public int stage;                   // 生长阶段
    public int N = 10;                  // 每N秒长一个阶段

    // 显示时开始生长
    void OnEnable()
    {
        // Cancelling first stops a re-enable from stacking a second repeating timer.
        CancelInvoke("NextStage");
        InvokeRepeating("NextStage", N, N);
    }

    public virtual void setName(int index)
    {
        this.index = index;
    }

    public virtual void setStage(int stage)
    {
        this.stage = stage;
        GetComponent<Image>().sprite = DataMgr.instance.plantSpriteArray[index].spriteArray[stage];
    }

    public virtual void NextStage()
    {
        if (!isMature())
        {
            setStage(stage + 1);
        }
    }

    public virtual int getMaxStage()
    {
        // The last stage is the sprite count minus one, so 4 sprites give stages 0 to 3.
        return DataMgr.instance.plantSpriteArray[index].spriteArray.Length - 1;
    }

    public bool isMature()
    {
        return stage >= getMaxStage();
    }

    /// <summary>
    /// 使用生长包
    /// </summary>
    public virtual void SpeedUp(int id)
    {
        API.instance.Use(new UseInfo.UseRequest(1010, FarmGame.Config.loginSuccess.user_id, index), delegate(ResponseMsg responseMsg) {
            MessageBoxPanel.instance.ShowMessage(responseMsg.Msg);
        });
    }
}
