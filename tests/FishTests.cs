/*
 * Plays the fishing scene through taps and frames and checks firing costs, net grades, bullet
 * bounces, catches, AI aiming, fish respawn, sound settings and the chain of scenes. Quiet is
 * called first in most tests so the AI cannons and the other fishes can't change gold or bullets.
 * Helpers read a cannon's gold and current net from the scene. Tests that set the static
 * gameMultiple restore it in finally, since the next test would otherwise start with it.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class FishTests : Scene
    {
        static GameObject Player { get { return Find("PlayerWenpon"); } }

        /// <summary>
        /// Reads the gold counter on the object named after the cannon plus "Gold".
        /// </summary>
        static int Gold(string cannon) { return Get<FishGame.Gold>(cannon + "Gold").getGoldNum(); }

        /// <summary>
        /// Converts a world point to a screen tap, sent as a touch by default.
        /// </summary>
        static void TapAt(Vector3 world) { Engine.Tap(Camera.main.WorldToScreenPoint(world)); }

        static GameObject[] Bullets() { return Engine.Active().Where(g => g.name == "Bullet(Clone)").ToArray(); }

        static string Net(GameObject cannon)
        {
            // The net is the cannon's last child, so its name gives the current grade.
            return cannon.transform.Cast<Transform>().Select(t => t.name).Last();
        }

        /// <summary>The AI cannons stop, and every fish but the one kept is left alone by bullets and paths.</summary>
        static void Quiet(GameObject keep = null)
        {
            foreach (AIWenpon ai in Engine.Active().Select(g => g.GetComponent<AIWenpon>()).Where(a => a != null)) ai.enabled = false;
            foreach (GameObject fish in GameObject.FindGameObjectsWithTag("fish").Where(f => f != keep)) fish.tag = "Untagged";
        }

        [Fact]
        public void ATapFiresForGradeTimesMultipleAndTooLittleGoldFiresNothing()
        {
            Load("FishGame");
            Quiet();
            // Two taps on the cannon itself raise the net from net_1 to net_3 without firing.
            TapAt(Player.transform.position);
            TapAt(Player.transform.position);
            Assert.Equal("net_3(Clone)", Net(Player));
            FishGame.Config.gameMultiple = 2;
            try
            {
                // A tap away from the cannon fires one bullet costing grade × multiple: 3 × 2 = 6,
                // so 500 becomes 494, which is also saved.
                TapAt(Player.transform.position + new Vector3(2, 5, 0));
            }
            finally
            {
                FishGame.Config.gameMultiple = 1;
            }
            Assert.Equal(494, Gold("PlayerWenpon"));
            Assert.Equal(494, PlayerPrefs.GetInt("goldNum"));
            GameObject bullet = Assert.Single(Bullets());
            Vector3 start = bullet.transform.position;
            Engine.Frame();
            // The bullet heads toward the tap, up and to the right.
            Assert.True(bullet.transform.position.y > start.y && bullet.transform.position.x > start.x);

            // With no gold saved, a reloaded scene fires nothing on a tap.
            FishGame.MyPlayerPrefs.setGoldNum(0);
            Load("FishGame");
            Quiet();
            TapAt(Player.transform.position + new Vector3(2, 5, 0));
            Assert.Empty(Bullets());
            Assert.Equal(0, Gold("PlayerWenpon"));
        }

        [Fact]
        public void ATapOnTheCannonWrapsToTheFirstNetAfterTheLast()
        {
            Load("FishGame");
            Quiet();
            // Ten taps reach net_11 and the eleventh wraps to net_1; none of them costs gold.
            for (int i = 0; i < 10; i++) TapAt(Player.transform.position);
            Assert.Equal("net_11(Clone)", Net(Player));
            TapAt(Player.transform.position);
            Assert.Equal("net_1(Clone)", Net(Player));
            Assert.Equal(500, Gold("PlayerWenpon"));
            // A mouse tap on the cannon switches the net too.
            Engine.Tap(Camera.main.WorldToScreenPoint(Player.transform.position), touch: false);
            Assert.Equal("net_2(Clone)", Net(Player));
        }

        [Fact]
        public void ABulletBouncesOffTheEdgesTwiceThenIsGone()
        {
            Load("FishGame");
            Quiet();
            TapAt(Player.transform.position + new Vector3(0, 5, 0));
            GameObject bullet = Assert.Single(Bullets());
            int turns = 0;
            // lastStep starts at 1, upward like the shot, so the first frame doesn't count as a
            // turn.
            float lastY = bullet.transform.position.y, lastStep = 1;
            for (int frame = 0; frame < 600 && bullet != null; frame++)
            {
                Engine.Frame();
                if (bullet == null) break;
                float step = bullet.transform.position.y - lastY;
                // A change in the sign of the vertical step counts as one bounce off an edge.
                if (Math.Sign(step) != Math.Sign(lastStep)) turns++;
                lastY = bullet.transform.position.y;
                lastStep = step;
            }
            // The check uses == so the engine's equality decides whether the bullet is gone; it
            // must vanish within the 600-frame cap after exactly two bounces.
            Assert.True(bullet == null);
            Assert.Equal(2, turns);
        }

        [Fact]
        public void ACaughtFishHidesAfterTwoSecondsAndItsScoreIsPaidAndSaved()
        {
            Load("FishGame");
            GameObject fish = Find("fish_1").transform.GetChild(0).gameObject;
            // Only this fish stays tagged and the path3 Bezier is stopped, so the fish stays where
            // it is placed, 4 units above the cannon.
            Quiet(fish);
            Find("path3").GetComponent<Bezier>().enabled = false;
            fish.transform.position = Player.transform.position + new Vector3(0, 4, 0);
            FishGame.Config.gameMultiple = 3;
            try
            {
                // The shot costs grade 1 × multiple 3 = 3 gold, taking 500 to 497.
                TapAt(fish.transform.position);
                Assert.Equal(497, Gold("PlayerWenpon"));
                Engine.Run(1.2f);
                // After 1.2 s the fish is caught and untagged but still shown. Two seconds later
                // it is hidden and the gold is back to 500, which is also saved.
                Assert.Equal("Untagged", fish.tag);
                Assert.True(fish.activeSelf);
                Engine.Run(2);
            }
            finally
            {
                FishGame.Config.gameMultiple = 1;
            }
            Assert.False(fish.activeSelf);
            Assert.Equal(500, Gold("PlayerWenpon"));
            Assert.Equal(500, PlayerPrefs.GetInt("goldNum"));
        }

        [Fact]
        public void AnAICannonsGradeFollowsItsGoldAndItAimsAtTheBestFishOnScreen()
        {
            // A fixed random seed makes the AI cannons' choices the same on every run.
            UnityEngine.Random.InitState(3);
            Load("FishGame");
            GameObject[] ais = Enumerable.Range(1, 3).Select(i => Find("AIWenpon" + i)).ToArray();
            foreach (GameObject ai in ais)
            {
                // Each AI cannon's net grade is its gold / 1000, kept within 1 to 11: 4500 gold
                // gives net_4 and 20000 gives net_11.
                Assert.Equal("net_" + Mathf.Clamp(Gold(ai.name) / 1000, 1, 11) + "(Clone)", Net(ai));
            }
            int aimed = 0;
            int[] gold = ais.Select(a => Gold(a.name)).ToArray();
            for (int frame = 0; frame < 400; frame++)
            {
                Engine.Frame();
                Fish best = GameObject.FindGameObjectsWithTag("fish").Where(f => Util.isInScreen(f.transform.position))
                    .Select(f => f.GetComponent<Fish>()).OrderByDescending(f => f.score).FirstOrDefault();
                for (int i = 0; i < ais.Length; i++)
                {
                    // A drop in an AI's gold marks a shot; a shot fired while a 100-point fish is
                    // the best on screen must point at that fish.
                    if (Gold(ais[i].name) < gold[i] && best != null && best.score == 100)
                    {
                        Vector3 d = best.transform.position - ais[i].transform.position;
                        // The rotation z is the direction angle minus 90, wrapped into 0–360. A
                        // fish straight above gives 90 − 90 = 0; one straight to the right gives 0
                        // − 90, which wraps to 270.
                        float angle = Mathf.Repeat(Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg - 90, 360);
                        Assert.Equal(angle, ais[i].transform.eulerAngles.z, 1);
                        aimed++;
                    }
                    gold[i] = Gold(ais[i].name);
                }
            }
            // At least one such shot must have been checked.
            Assert.True(aimed > 0);
        }

        [Fact]
        public void AFishSwimsAgainTenSecondsAfterItsPathEnds()
        {
            Load("FishGame");
            Quiet();
            GameObject fish = Find("fish_1").transform.GetChild(0).gameObject;
            // The fish is tagged again so its path runs, and frames run until the end of the path
            // hides it.
            fish.tag = "fish";
            for (int frame = 0; frame < 500 && fish.activeSelf; frame++) Engine.Frame();
            // It stays hidden for 9.9 s and is back by 10.1 s, then keeps swimming with x between
            // -2.5 and 2.5.
            Engine.Run(9.9f);
            Assert.False(fish.activeSelf);
            Engine.Run(0.2f);
            Assert.True(fish.activeSelf);
            Engine.Run(1);
            Assert.True(fish.activeSelf);
            Assert.InRange(fish.transform.position.x, -2.5f, 2.5f);
        }

        [Fact]
        public void EffectsAreSilentWhenSettingTurnsThemOff()
        {
            Load("FishGame");
            Quiet();
            // With effects off, the fire sound doesn't play and SoundEffects is saved as 0.
            Do("toggle soundEffectsToggle off");
            TapAt(Player.transform.position + new Vector3(0, 5, 0));
            Assert.False(Get<AudioSource>("fire").isPlaying);
            Assert.Equal(0, PlayerPrefs.GetInt("SoundEffects"));
            Do("toggle soundEffectsToggle on");
            TapAt(Player.transform.position + new Vector3(0, 5, 0));
            Assert.True(Get<AudioSource>("fire").isPlaying);
        }

        [Fact]
        public void TheScreensLeadFromOneToTheNext()
        {
            Load("splash");
            // The splash holds for about 2 seconds, between 1.9 and 2.1, before Enter loads.
            Engine.Run(1.9f);
            Assert.Equal("splash", Engine.scene);
            Engine.Run(0.2f);
            Assert.Equal("Enter", Engine.scene);
            // The start, back and home buttons lead to choose, Enter and the farm scene in turn.
            Do("click startButton");
            Assert.Equal("choose", Engine.scene);
            Do("click backButton");
            Assert.Equal("Enter", Engine.scene);
            Load("FishGame");
            Do("click home");
            Assert.Equal("game", Engine.scene);
        }

        [Fact]
        public void TheLoadSceneHoldsAtTheUpdatePrompt()
        {
            Load("load");
            // After five seconds the load scene still waits at the update prompt with the bar at
            // 0, and the positive button opens the update page.
            Engine.Run(5);
            Assert.Equal("load", Engine.scene);
            Assert.Equal("发现新版本请更新！", Shown("messageText"));
            Assert.Equal("0", Shown("loadBar"));
            Assert.Contains("OpenURL: https://games.example/developer", Output(() => Do("click PositiveButton")));
        }
    }
}
