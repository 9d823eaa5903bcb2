/*
 * Holds the game-wide multiple and fixed values for bounces, canvas height and starting gold.
 */
using UnityEngine;

namespace FishGame
{
    public class Config
    {
        public static int gameMultiple = 1;//游戏倍数

        public const int bulletBounceTimes = 2;//子弹反弹次数

        public const int CanvasY = 1080;

        public const int initGoldNum = 500;//初始分数
    }
}
