/*
 * Stores the player's coin count in PlayerPrefs under one key.
 */
using UnityEngine;

namespace FishGame
{
    public class MyPlayerPrefs
    {
        private const string goldNumKey = "goldNum";

        public static int GetAndSetInt(string key, int defaultValue)
        {
            // Writing the value back stores the default on the first read, so the key exists from
            // then on.
            int value = PlayerPrefs.GetInt(key, defaultValue);
            PlayerPrefs.SetInt(key, value);
            return value;
        }

        /// <summary>
        /// 读取、判断、保存金币数量
        /// </summary>
        public static int getGoldNum()
        {
            return GetAndSetInt(goldNumKey, Config.initGoldNum);
        }
        /// <summary>
        /// 设置金币数量
        /// </summary>
        public static void setGoldNum(int goldNum)
        {
            PlayerPrefs.SetInt(goldNumKey, goldNum);
        }
    }
}
