/*
 * Describes a farm animal whose growth runs through two stages and stops at the last one. It
 * overrides the stage hooks of LivingThings so that speeding up or reaching maturity ends growth.
 * Speeding up also clears the saved animal timer.
 */
using UnityEngine;

/// <summary>
/// 动物类，描述动物的属性继承生物类
/// </summary>
public class Animal : LivingThings
{

    /// <summary>
    /// The index picks a name from a fixed three-entry table, so only 0 to 2 are valid and any
    /// other value throws.
    /// </summary>
    public override void setName(int index)
    {
        this.index = index;
        string[] livingThingsNameArray = new string[3] { "鸡", "猪", "牛" };
        livingThingsName = livingThingsNameArray[index];
    }

    public override void SpeedUp(int id)
    {
        // After the base handling, growth jumps straight to the final stage and the saved
        // "AnimalTime" entry for this id is reset to 0.
        base.SpeedUp(id);
        setStage(getMaxStage());
        FarmGame.MyPlayerPrefs.setTime("AnimalTime", id, 0);
    }


    public override int getMaxStage()
    {
        return 2;
    }

    public override void NextStage()
    {
        // Only stages from 1 up are advanced here, so an animal at stage 0 stays there when this
        // is called.
        if (stage >= 1 && !isMature())
        {
            stage++;
            setStage(stage);
        }
    }

    public override void setStage(int stage)
    {
        base.setStage(stage);
        if (isMature())
        {
            // Cancels every Invoke scheduled on this component once the animal is mature.
            CancelInvoke();
        }
    }
}
