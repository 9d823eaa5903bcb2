/*
 * Static helpers that keep farm state in PlayerPrefs: ground count, per-plot levels, item counts,
 * timestamps, species ids, gold and diamonds. Most keys are a caller-given prefix with an index
 * appended, so counts, times and species share one key space and only the prefix keeps them apart.
 * The add methods read, add and write back, and they refuse any result below zero. Times are
 * stored as whole seconds since the epoch in local time.
 */
using UnityEngine;
using System;

namespace FarmGame
{
    public class MyPlayerPrefs
    {

        private const string goldNumKey = "goldNum";
        private const string diamondNumKey = "DiamondNum";

        // 土地地块数量
        public static int getGroundNum()
        {
            // There are eight plots until addGroundNum stores a count.
            return PlayerPrefs.GetInt("GroundNum", 8);
        }

        public static void addGroundNum()
        {
            int num = getGroundNum() + 1;
            PlayerPrefs.SetInt("GroundNum", num);
        }

        // 每一块地块的解锁类型，土地等级
        public static int getGroundLevel(int index)
        {
            // A level is kept within 1 to 4; a stored value outside that range is clamped and
            // written back.
            int groundLevel = PlayerPrefs.GetInt("Ground" + index, 1);
            if (groundLevel < 1)
            {
                groundLevel = 1;
                PlayerPrefs.SetInt("Ground" + index, groundLevel);
                Debug.Log("ground error");
            }
            if (groundLevel > 4)
            {
                groundLevel = 4;
                PlayerPrefs.SetInt("Ground" + index, groundLevel);
                Debug.Log("ground error");
            }
            return groundLevel;
        }

        public static void addGroundLevel(int index)
        {
            // There is no upper check here, so level 4 is stored as 5, and the next getGroundLevel
            // clamps it back to 4.
            int groundLevel = getGroundLevel(index) + 1;
            PlayerPrefs.SetInt("Ground" + index, groundLevel);
        }

        public static int getGoodsNum(string type, int index)
        {
            return PlayerPrefs.GetInt(type + index, 0);
        }

        private static void setLivingThingsNum(string type, int index, int value)
        {
            PlayerPrefs.SetInt(type + index, value);

        }

        public static bool addGoodsNum(string type, int index, int value)
        {
            // For example, a stored 3 plus a value of -5 gives -2, so nothing is written and false
            // is returned.
            int goodsNum = value + getGoodsNum(type, index);
            if (goodsNum >= 0)
            {
                PlayerPrefs.SetInt(type + index, goodsNum);
                return true;
            }
            return false;
        }

        public static int ConvertDateTimeInt(System.DateTime time)
        {
            // The epoch built by the constructor is passed through ToLocalTime and subtracted,
            // which gives whole seconds.
            var startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            return (int)(time - startTime).TotalSeconds;
        }


        private static int getTime(string type, int index)
        {
            return PlayerPrefs.GetInt(type + index, 0);
        }

        // 当前时间减掉记录的时间
        public static int getUsedTime(string type, int index)
        {
            // If no time was stored, the stored value is 0, so the result is all the seconds since
            // the epoch.
            return ConvertDateTimeInt(DateTime.Now) - getTime(type, index);
        }

        public static void setTime(string type, int index, int timestamp)
        {
            PlayerPrefs.SetInt(type + index, timestamp);
        }

        public static void setNowTime(string type, int index)
        {
            setTime(type, index, ConvertDateTimeInt(DateTime.Now));
        }

        public static int getLivingThingsSpecies(string type, int index)
        {
            // -1 marks a slot with no species stored.
            return PlayerPrefs.GetInt(type + index, -1);
        }

        public static void setLivingThingsSpecies(string type, int index, int species)
        {
            PlayerPrefs.SetInt(type + index, species);
        }

        public static int getGoldNum()
        {
            // A new player starts with 500 gold.
            return PlayerPrefs.GetInt(goldNumKey, 500);
        }

        private static void setGoldNum(int goldNum)
        {
            PlayerPrefs.SetInt(goldNumKey, goldNum);
        }

        public static bool addGoldNum(int goldNum)
        {
            int g = getGoldNum() + goldNum;
            if (g >= 0)
            {
                setGoldNum(g);
                return true;
            }
            return false;
        }

        public static int getDiamondNum()
        {
            return PlayerPrefs.GetInt(diamondNumKey, 0);
        }

        private static void setDiamondNum(int num)
        {
            PlayerPrefs.SetInt(diamondNumKey, num);
        }

        public static bool addDiamondNum(int diamondNum)
        {
            int d = getDiamondNum() + diamondNum;
            if (d >= 0)
            {
                setDiamondNum(d);
                return true;
            }
            return false;
        }

    }
}
