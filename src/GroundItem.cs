/*
 * Drives one farm plot: Start restores its ground sprite and any animal, with its stage taken from
 * the time recorded in MyPlayerPrefs, and a click either warns that the plot is locked, harvests,
 * opens the placing popup or shows the growing animal. A species value of -1 marks an empty plot;
 * Place and the harvest write the species and time records that the next Start reads back.
 */
using UnityEngine;
using UnityEngine.UI;
using FarmGame;

/// <summary>
/// 地块，地块上的动物只在地块被占用时显示
/// </summary>
public class GroundItem : MonoBehaviour {

    public int index;                   // 地块编号
    public Animal animal;               // 地块上的动物

    // Use this for initialization
    void Start () {
        GetComponent<Image>().sprite = DataMgr.instance.getGroundImage(isOpen() ? MyPlayerPrefs.getGroundLevel(index) : 0);
        int species = MyPlayerPrefs.getLivingThingsSpecies("Animal", index);
        if (species >= 0)
        {
            // 按记录的时间计算当前阶段，继续生长
            animal.gameObject.SetActive(true);
            animal.setName(species);
            // Integer division: with N = 10, 25 seconds used gives stage 1 + 2 = 3, then it is
            // capped at the last stage.
            int stage = 1 + MyPlayerPrefs.getUsedTime("AnimalTime", index) / animal.N;
            animal.setStage(Mathf.Min(stage, animal.getMaxStage()));
        }
        else
        {
            animal.gameObject.SetActive(false);
        }
    }

    bool isOpen()
    {
        return index < MyPlayerPrefs.getGroundNum();
    }

    bool isTaken()
    {
        return MyPlayerPrefs.getLivingThingsSpecies("Animal", index) >= 0;
    }

    public bool isMature()
    {
        return isTaken() && animal.isMature();
    }

    /// <summary>
    /// 放置一只幼小的动物
    /// </summary>
    public void Place(int species)
    {
        animal.gameObject.SetActive(true);
        animal.setName(species);
        animal.setStage(1);
        MyPlayerPrefs.setLivingThingsSpecies("Animal", index, species);
        MyPlayerPrefs.setNowTime("AnimalTime", index);
        FarmGame.Sound.instance.PlayOneShot(FarmGame.Sound.SoundName.Plant);
    }

    /// <summary>
    /// 点击地块：未解锁提示，成熟收获，空地放置，生长中查看
    /// </summary>
    public void OnClickButton(Image icon)
    {
        // Checks run in order (locked, then mature, then empty, then growing), so a locked plot
        // never harvests.
        if (!isOpen())
        {
            MessageBoxPanel.instance.ShowMessage("土地未解锁");
        }
        else if (isMature())
        {
            // The harvest adds one of goods type "0", keyed by the animal's own index and not by
            // the plot's, then marks the plot empty with -1.
            MyPlayerPrefs.addGoodsNum("0", animal.index, 1);
            MyPlayerPrefs.setLivingThingsSpecies("Animal", index, -1);
            icon.sprite = animal.GetComponent<Image>().sprite;
            animal.gameObject.SetActive(false);
            FarmGame.Sound.instance.PlayOneShot(FarmGame.Sound.SoundName.Harvest);
        }
        else if (!isTaken())
        {
            UIMgr.instance.popup.Show(this);
        }
        else
        {
            UIMgr.instance.animalPopup.Show(this);
        }
    }
}
