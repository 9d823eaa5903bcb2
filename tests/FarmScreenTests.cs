/*
 * Drives the farm screen through scripted steps and checks three things: what the screen shows,
 * what the server keeps and which scene follows. Most tests log in first, then send clicks,
 * typing, toggles, drags, keys and waits as step strings. They then read back shown text, active
 * objects and saved preferences. Steps that reach the server are followed by a 0.1-second wait so
 * the answer is on screen before the asserts run.
 */
using System.Linq;
using FarmGame;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class FarmScreenTests : Scene
    {
        [Fact]
        public void ANewNicknameIsKeptByTheServer()
        {
            LogIn();
            Do("type nickName 小农夫", "wait 0.1");
            Assert.Equal("昵称修改成功", Shown("messageText"));
            Assert.Equal("小农夫", Shown("nickName"));
            LoginInfo.LoginSuccess answer = null;
            // Logging in again with the same number and password reads the stored profile back, so
            // the nickname is checked on the server side and not only on screen; Engine.Frame lets
            // the answer arrive.
            API.instance.Login(new LoginInfo.LoginRequest("13800000000", "123456"), s => answer = s, null);
            Engine.Frame();
            Assert.Equal("小农夫", answer.user_nickName);
        }

        [Fact]
        public void AnEmptyOrRefusedNicknameReturnsAndAnUnchangedOneIsNotSent()
        {
            LogIn();
            // Typing an empty name is expected to leave the old name shown.
            Do("type nickName");
            Assert.Equal("农场主", Shown("nickName"));
            // Retyping the current name sends no request, so no message appears.
            Do("type nickName 农场主", "wait 0.1");
            Assert.Null(Shown("messageText"));
            // With an unknown user id the server refuses the change and the shown name goes back
            // to the old one.
            Config.loginSuccess.user_id = 99;
            Do("type nickName 小农夫", "wait 0.1");
            Assert.Equal("用户不存在", Shown("messageText"));
            Assert.Equal("农场主", Shown("nickName"));
        }

        [Fact]
        public void TheTopUpOrderSendsTheChosenAmountAndShowsItIsUnpaid()
        {
            LogIn();
            Do("click buttonShop", "click buttonPay8yuan", "click buttonPayAdd", "click buttonPayAdd");
            // The gold shown is 11 per yuan in each case here: 16 yuan gives 176, 8 gives 88 and
            // 40 gives 440.
            Assert.Equal("16元", Shown("chuseInfo"));
            Assert.Equal("金币:176", Shown("money"));
            Do("click buttonPayLow");
            Assert.Equal("金币:88", Shown("money"));
            Do("type chuseInfo 40元");
            Assert.Equal("金币:440", Shown("money"));
            Do("click buttonPayOrder", "wait 0.1");
            // The order is reported unpaid, the choose panel closes and the gold balance stays at
            // its starting 500.
            Assert.Equal("支付未完成：用户1充值440金币未到账", Shown("messageText"));
            Assert.False(Find("chueseBuy"));
            Assert.Equal("500", Shown("goldText"));
        }

        [Fact]
        public void AnEmptyTopUpOrderDoesNothing()
        {
            LogIn();
            // Pay8yuan followed by PayLow leaves no amount, so ordering shows no message and
            // leaves the panel open.
            Do("click buttonShop", "click buttonPay8yuan", "click buttonPayLow", "click buttonPayOrder", "wait 0.1");
            Assert.Null(Shown("messageText"));
            Assert.True(Find("chueseBuy"));
        }

        [Fact]
        public void TheSettingTogglesSwitchMusicAndEffects()
        {
            LogIn();
            Do("click popButton", "wait 0.5", "click settingButton", "toggle ToggleMusic off");
            Assert.Equal("关", Shown("textOfMusic"));
            Assert.False(Get<AudioSource>("backgroundMusic").isPlaying);
            Do("toggle ToggleMusic on");
            Assert.Equal("开", Shown("textOfMusic"));
            Assert.True(Get<AudioSource>("backgroundMusic").isPlaying);
            Do("toggle EffectToggle off");
            // Output captures what the click prints; with effects off, no one-shot sound is
            // played.
            Assert.DoesNotContain("PlayOneShot", Output(() => Do("click popButton")));
            Do("wait 0.5", "toggle EffectToggle on");
            Assert.Contains("PlayOneShot: Click", Output(() => Do("click popButton")));
        }

        [Fact]
        public void ChangeUserTurnsAutoLoginOffAndGoesBackToLogin()
        {
            Load("login");
            // Auto-login is switched on before logging in so that changeUser has a stored 1 to
            // turn off.
            Do("toggle autoLogin on");
            Do("type PhoneNum 13800000000", "type PassWord 123456", "click loginButton", "wait 0.1");
            Assert.Equal(1, PlayerPrefs.GetInt("isAutoLogin"));
            Do("click popButton", "wait 0.5", "click settingButton", "click changeUser", "wait 0.1");
            Assert.Equal("login", Engine.scene);
            Assert.Equal(0, PlayerPrefs.GetInt("isAutoLogin"));
            Assert.Equal("off", Shown("autoLogin"));
        }

        [Fact]
        public void PopButtonOpensItsThreePanelsAndCloses()
        {
            LogIn();
            Assert.Null(Find("shopButton"));
            Do("click popButton", "wait 0.5");
            // After the 0.5-second wait, the setting button is expected at x -360, the end of its
            // pop-out move.
            Assert.Equal(-360, Get<RectTransform>("settingButton").anchoredPosition.x, 3);
            Do("click warehouseButton", "click shopButton", "click settingButton");
            Assert.True(Find("warehouse") && Find("shopPanel") && Find("settingPanel"));
            Do("click popButton", "wait 0.5");
            Assert.Null(Find("shopButton"));
        }

        [Fact]
        public void DraggingTheFieldsMovesTheCameraWithinItsBounds()
        {
            LogIn();
            // Two marker objects give the drag's world start and end points: a move of 2.5 units
            // to the left.
            new GameObject("near").transform.position = new Vector3(-0.5f, 0, 0);
            new GameObject("far").transform.position = new Vector3(-3, 0, 0);
            Do("drag field(Clone)#1 near far");
            // The camera is expected to stop at x 0.5, which the test takes as its bound.
            Assert.Equal(0.5f, Camera.main.transform.position.x, 3);
            Do("click popButton", "wait 0.5", "click warehouseButton");
            // A mouse tap on the fields, not a touch, is expected to close the open warehouse
            // panel.
            Engine.Tap(Camera.main.WorldToScreenPoint(Vector3.zero), touch: false);
            Assert.Null(Find("warehouse"));
        }

        [Fact]
        public void TheBubbleGoesThroughTheLoadSceneToTheUpdatePrompt()
        {
            LogIn();
            // Five seconds is enough for the bubble to reach the load scene. That scene then waits
            // at the update prompt with FishGame queued as the next scene.
            Do("click bubble", "wait 5");
            Assert.Equal("load", Engine.scene);
            Assert.Equal("FishGame", LoadSceneManager.nextScene);
            Assert.Equal("发现新版本请更新！", Shown("messageText"));
        }

        [Fact]
        public void EscapeGoesToTheChooseScene()
        {
            LogIn();
            // Escape on the farm leads to the choose scene.
            Do("key Escape");
            Assert.Equal("choose", Engine.scene);
        }
    }
}
