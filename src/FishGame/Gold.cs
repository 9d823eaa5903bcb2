/*
 * Holds one side's coin count and shows it in a Text; the player's count is loaded from and saved
 * to PlayerPrefs, while the AI's is random. setIsAI must be called before Start.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FishGame
{
    public class Gold : MonoBehaviour
    {
        public Text goldNumText;
        private int goldNum;

        private bool isAI;

        void Start()
        {
            if (isAI)
            {
                // Integer Random.Range excludes the top, so the AI starts with 5000 to 9999 times
                // the multiple.
                goldNum = Random.Range(5000, 10000) * Config.gameMultiple;
            }
            else
            {
                goldNum = MyPlayerPrefs.getGoldNum();
            }
            goldNumText.text = "" + goldNum;
        }

        public RectTransform getGoldRectTransform()
        {
            return GetComponent<RectTransform>();
        }

        public bool changeGold(int num)
        {
            // A change that would go below zero is refused and leaves the count as it was.
            if (goldNum + num >= 0)
            {
                goldNum += num;
                goldNumText.text = "" + goldNum;
                if (!isAI)
                {
                    MyPlayerPrefs.setGoldNum(goldNum);
                }
                return true;
            }
            else
            {
                Debug.Log("金币不足");
            }
            return false;
        }

        public void setIsAI(bool isAI)
        {
            this.isAI = isAI;
        }

        public int getGoldNum()
        {
            return goldNum;
        }

        /// <summary>
        /// Sets the count without updating the text or saving it.
        /// </summary>
        public void setGoldNum(int goldNum)
        {
            this.goldNum = goldNum;
        }
    }
}
