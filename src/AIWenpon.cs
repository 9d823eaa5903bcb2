using UnityEngine;
using FishGame;

/// <summary>
/// Computer-controlled cannon: adjusts its grade from its own coin balance and fires at the
/// highest-scoring fish on screen.
/// </summary>
public class AIWenpon : Wenpon
{
    void Awake()
    {
        AwakeInit();
        // Both the gold counter and the weapon are flagged as AI before Start runs, so Gold.Start
        // picks a random balance instead of reading the saved one.
        gold.setIsAI(true);
        setIsAI(true);
    }
    // Use this for initialization
    void Start()
    {
        Init();
    }
    private int frameCount;
    // Update is called once per frame
    void Update()
    {
        // With frameCount starting at 0, the grade is set on the first frame and then every 600
        // frames.
        // Example: 12000 coins at multiple 1 gives 12000/1000 = 12, clamped to the net count.
        if (frameCount % 600 == 0)
        {
            int goldNum = gold.getGoldNum() / 1000 / Config.gameMultiple;
            int nowGrade = Mathf.Clamp(goldNum, 1, ResourcesManager.instance.netList.Count);
            setWenponGrade(nowGrade);
        }

        // Checked every 10 frames with a one-in-three chance, so on average it fires about once
        // per 30 frames.
        if (frameCount % 10 == 0 && Random.Range(0, 3) == 0)
        {
            MoveInfo maxScoreMoveInfo = getMaxScoreMoveInfo();
            if (maxScoreMoveInfo != null)
            {
                setWenponRotation(calAngle(maxScoreMoveInfo.moveGameObject.transform.position));
                Play();
                shootBullet();
                Sound.instance.Play(Sound.soundName.otherFire);
            }
        }
        frameCount++;
    }

    /// <summary>
    /// Returns null when no tagged fish is on screen. Ties keep the earliest entry in the list,
    /// because the comparison is strict.
    /// </summary>
    MoveInfo getMaxScoreMoveInfo()
    {
        float maxScore = -1;
        MoveInfo maxScoreMoveInfo = null;
        for (int i = 0; i < ResourcesManager.instance.moveInfoList.Count; i++)
        {
            MoveInfo moveInfo = ResourcesManager.instance.moveInfoList[i];
            // Caught fish are untagged during their catch animation, so they are skipped here.
            if ((moveInfo.moveGameObject.tag == "fish") && (Util.isInScreen(moveInfo.moveGameObject.transform.position)) && (moveInfo.score > maxScore))
            {
                maxScore = moveInfo.score;
                maxScoreMoveInfo = moveInfo;
            }
        }
        return maxScoreMoveInfo;
    }
}
