// The host's part: the fishing game and the screens around it, with blank placeholder art.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        static void SplashScene()
        {
            // Each scene builder first creates its own main camera.
            Camera();
            SplashImageScene splash = Add<SplashImageScene>("SplashImageScene");
            splash.logo = UI<Image>("logo", Canvas()).GetComponent<RectTransform>();
            // The logo starts turned 90 degrees about the Y axis, edge-on to a camera that looks
            // along Z.
            splash.logo.localEulerAngles = new Vector3(0, 90, 0);
        }

        static void EnterScene()
        {
            Camera();
            EnterScene enter = Add<EnterScene>("EnterScene");
            // The start button calls EnterScene.OnClickStartGame by name.
            Btn("startButton", Canvas(), enter, "OnClickStartGame");
        }

        static void ChooseScene()
        {
            Camera();
            Scene choose = Add<Scene>("Scene");
            Btn("backButton", Canvas(), choose, "OnClickBack");
        }

        static void LoadScene()
        {
            Camera();
            Transform canvas = Canvas();
            MessageBox(canvas);
            // The load bar is the Slider that Program.Show reports as a value.
            Add<LoadSceneManager>("LoadSceneManager").loadBar = UI<Slider>("loadBar", canvas);
        }

        static GameObject Prefab(string name, params System.Type[] components)
        {
            // Passes a fresh root object with the given components to Engine.MakePrefab and
            // returns what that call returns.
            return Engine.MakePrefab(Obj(name, null, components));
        }

        static void FishScene()
        {
            Camera();
            Transform canvas = Canvas();

            ResourcesManager resources = Add<ResourcesManager>("ResourcesManager");
            // Runs for i = 1 to 11; the bullet texture names are "bullet0" plus i, so i = 10 gives
            // bullet010 and i = 11 gives bullet011.
            for (int i = 1; i <= 11; i++)
            {
                GameObject net = Prefab("net_" + i, typeof(SpriteRenderer), typeof(Animator));
                net.GetComponent<SpriteRenderer>().sprite = Sprite("net_" + i);
                Resources.Add("Prefabs/net_" + i, net);
                Resources.Add("Images/bullet0" + i, new Texture2D(32, 64) { name = "bullet0" + i });
                Smoke smoke = Prefab("smoke_" + i, typeof(Animator), typeof(Smoke)).GetComponent<Smoke>();
                smoke.animator = smoke.GetComponent<Animator>();
                // Each smoke prefab's animator is put in the state "Base Layer.smoke" with a
                // length of 0.5.
                smoke.animator.state = "Base Layer.smoke";
                smoke.animator.stateLength = 0.5f;
                resources.smokeList.Add(smoke);
            }
            Bullet bullet = Prefab("Bullet", typeof(SpriteRenderer), typeof(Animator), typeof(Collider2D), typeof(Bullet)).GetComponent<Bullet>();
            bullet.spriteRenderer = bullet.GetComponent<SpriteRenderer>();
            bullet.animator = bullet.GetComponent<Animator>();
            // Bullet collider radius is 0.2, against 0.4 for fish.
            bullet.GetComponent<Collider2D>().radius = 0.2f;
            resources.bullet = bullet;
            Number number = Prefab("Number", typeof(Number)).GetComponent<Number>();
            number.numberSprite = Sprites("digit", 10);
            // Number gets ten digit sprites, digit0 to digit9, and four child renderers, digit0 to
            // digit3.
            number.numberGameObject = Enumerable.Range(0, 4).Select(i => Obj("digit" + i, number.transform, typeof(SpriteRenderer))).ToArray();
            resources.number = number;
            resources.moveGold = Prefab("MoveGold", typeof(SpriteRenderer), typeof(MoveGold)).GetComponent<MoveGold>();
            resources.background = Add<SpriteRenderer>("background");
            resources.backgrounds = Sprites("background", 2);

            FishGame.Sound sound = Add<FishGame.Sound>("FishSound");
            // Each sound is a separate AudioSource on a child object of FishSound.
            sound.fishbg1 = Add<AudioSource>("fishbg1", sound.transform);
            sound.fishbg2 = Add<AudioSource>("fishbg2", sound.transform);
            sound.jinbi = Add<AudioSource>("jinbi", sound.transform);
            sound.fire = Add<AudioSource>("fire", sound.transform);
            sound.otherFire = Add<AudioSource>("otherFire", sound.transform);
            sound.click = Add<AudioSource>("click", sound.transform);

            Setting setting = UI<Setting>("Setting", canvas);
            // Both toggles and the close button call Setting's handlers by method name.
            setting.backgroundMusicToggle = Tog("backgroundMusicToggle", setting.transform, setting, "OnBackgroundMusicToggleChanged");
            setting.soundEffectsToggle = Tog("soundEffectsToggle", setting.transform, setting, "OnSoundEffectsToggleChanged");
            Btn("settingClose", setting.transform, setting, "OnClickCloseButton");

            Base home = UI<Base>("Base", canvas);
            Btn("home", home.transform, home, "BackHome");

            // The player's cannon and three AI cannons share four places at the bottom, taken at random.
            Cannon<PlayerWenpon>("PlayerWenpon", canvas, -6);
            // i = 1, 2 and 3 puts the AI cannons at x = -2, 2 and 6; with the player at -6 this
            // gives four places 4 units apart at y = -4.5.
            for (int i = 1; i <= 3; i++) Cannon<AIWenpon>("AIWenpon" + i, canvas, -6 + 4 * i);

            // A swarm of three fish_2 crossing left to right in about 10 s, one fish_13 crossing right
            // to left, and one fish_1 on a short path of about 2 s. The paths come before their fish.
            Bezier path1 = Path("path1", 2, new Vector3(-10, 2), new Vector3(-3, 4), new Vector3(3, 0), new Vector3(10, 2));
            Bezier path2 = Path("path2", 1.5f, new Vector3(10, -1), new Vector3(3, -3), new Vector3(-3, 1), new Vector3(-10, 1));
            Bezier path3 = Path("path3", 3, new Vector3(-3, -2), new Vector3(-1, -1), new Vector3(1, -1), new Vector3(3, -2));
            // The swarm is a tagged parent that path1 moves as a whole, carrying its fish with it.
            GameObject swarm = Obj("fish_2");
            swarm.tag = "fishSwarm";
            swarm.transform.position = new Vector3(0, -20, 0);
            // Fish sets each fish's world position, and this line then overrides its local
            // position: i = 0, 1 and 2 give (0, -0.3), (0.5, 0) and (1, 0.3) inside the swarm.
            for (int i = 0; i < 3; i++) Fish("fish", swarm.transform).transform.localPosition = new Vector3(0.5f * i, 0.3f * (i - 1), 0);
            path1.moveGameObject = swarm;
            // For fish_13 and fish_1 the path moves the fish itself, not its parent named after
            // the fish kind.
            path2.moveGameObject = Fish("fish", Obj("fish_13").transform);
            path3.moveGameObject = Fish("fish", Obj("fish_1").transform);
        }

        static void Cannon<T>(string name, Transform canvas, float x) where T : Wenpon
        {
            T cannon = Add<T>(name);
            // Places the cannon at x on the bottom row, y = -4.5.
            cannon.transform.position = new Vector3(x, -4.5f, 0);
            cannon.gold = UI<FishGame.Gold>(name + "Gold", canvas);
            // The Gold display shows its number through a Text added to its own object.
            cannon.gold.goldNumText = cannon.gold.gameObject.AddComponent<Text>();
        }

        static GameObject Fish(string name, Transform parent)
        {
            GameObject fish = Obj(name, parent, typeof(SpriteRenderer), typeof(Animator), typeof(Collider2D), typeof(Fish));
            fish.tag = "fish";
            // Each fish starts at y = -20, like the swarm parent.
            fish.transform.position = new Vector3(0, -20, 0);
            fish.GetComponent<Collider2D>().radius = 0.4f;
            return fish;
        }

        static Bezier Path(string name, float speed, params Vector3[] points)
        {
            Bezier bezier = Obj(name, null, typeof(LineRenderer), typeof(Bezier)).GetComponent<Bezier>();
            // The single speed value is used for the whole path.
            bezier.speedArray = new[] { speed };
            bezier.controlPoints = points.Select((p, i) =>
            {
                // Each point becomes a child transform named after the path and its index, for
                // example path1_point0, placed at the given world position.
                Transform t = Obj(name + "_point" + i, bezier.transform).transform;
                t.position = p;
                return t;
            }).ToArray();
            return bezier;
        }
    }
}
