/*
 * Represents one catchable fish: its score comes from its parent's name, and Start varies its
 * depth and swaps in its own animation clips. Catch plays the catch animation, then after two
 * seconds hides the fish, credits the catching side's Gold and spawns a floating number and a
 * flying coin. While it is being caught it is untagged, so bullets, AI aiming and Bezier movement
 * skip it.
 */
using UnityEngine;
using System.Collections;
using FishGame;

public class Fish : MonoBehaviour
{
    public AnimationClip fishClip;//更换动画
    public AnimationClip catchClip;//更换动画

    private Animator animator;
    public int score = 1;

    // The score is known before any Start, where Bezier copies it into MoveInfo.
    void Awake()
    {
        score = getScoreByName();
    }

    // Use this for initialization
    void Start()
    {
        // A random z between 0 and 0.1 spreads overlapping fish slightly in depth.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, Random.Range(0.0f, 0.1f));

        animator = GetComponent<Animator>();
        if ((fishClip != null) && (catchClip != null))
        {
            // Only the clips named fish and catch in the base controller are replaced; without
            // both clips the controller is left alone.
            AnimatorOverrideController aoc = new AnimatorOverrideController();
            aoc.runtimeAnimatorController = animator.runtimeAnimatorController;
            aoc["fish"] = fishClip;
            aoc["catch"] = catchClip;

            animator.runtimeAnimatorController = null;
            animator.runtimeAnimatorController = aoc;
        }
    }

    public void Catch(bool isAI, Gold gold)
    {
        if (animator != null)
        {
            animator.SetBool("isCatch", true);
            tag = "Untagged";
            StartCoroutine(WaitForCatch(isAI, gold));
        }
        else
        {
            Debug.LogError("animator == null");
        }
    }

    IEnumerator WaitForCatch(bool isAI, Gold gold)
    {
        yield return new WaitForSeconds(2);
        tag = "fish";
        gameObject.SetActive(false);

        // The reward scales with the game multiple. Example: score 30 at multiple 2 gives 60 gold.
        int getScore = score * Config.gameMultiple;

        Number number = Instantiate(ResourcesManager.instance.number);
        number.setNum(getScore);
        number.transform.position = transform.position;

        MoveGold moveGold = Instantiate(ResourcesManager.instance.moveGold);
        moveGold.transform.position = transform.position;
        moveGold.setGoldRectTransform(gold.getGoldRectTransform());
        gold.changeGold(getScore);
        
        transform.position = new Vector3(-1000, -1000);
    }

    int getScoreByName()
    {
        // Example: a parent named "x_7" gives type 7 and score 30; types 18, 19 and anything
        // unlisted score 1.
        int type = getTypeByName();
        int score = 1;
        switch (type)
        {
            case 1: score = 1; break;
            case 2: score = 2; break;
            case 3: score = 3; break;
            case 4: score = 4; break;
            case 5: score = 8; break;
            case 6: score = 15; break;
            case 7: score = 30; break;
            case 8: score = 50; break;
            case 9: score = 60; break;
            case 10: score = 70; break;
            case 11: score = 80; break;
            case 12: score = 90; break;
            case 13: score = 100; break;
            case 14: score = 120; break;
            case 15: score = 150; break;
            case 16: score = 200; break;
            case 17: score = 250; break;
            case 20: score = 300; break;
            default: score = 1; break;
        }
        return score;
    }

    int getTypeByName()
    {
        // Any failure, such as a missing parent or a non-number after the first '_', falls back to
        // type 1.
        try
        {
            string[] fishNames = transform.parent.name.Split('_');
            if (fishNames.Length >= 2)
            {
                return int.Parse(fishNames[1]);
            }
        }
        catch
        {
        }
        return 1;
    }
}
