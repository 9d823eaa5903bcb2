/*
 * Covers the farm game's login, shop, warehouse, field animals, head choice, server answers and
 * saved numbers. The scene tests drive the screens with step strings and check shown text and
 * saved counts. ApiTests call the API singleton directly: they queue several requests and run one
 * frame so the callbacks fire before the asserts. SaveTests call the save helpers with no screen.
 * The numbers below assume a starting balance of 500 gold, as the save test shows by spending
 * exactly 500 to reach zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FarmGame;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class LoginTests : Scene
    {
        [Fact]
        public void RightLoginKeepsTheServersAnswerAndTheNumberAndOpensTheFarm()
        {
            Load("login");
            Do("type PhoneNum 13800000000", "type PassWord 123456", "click loginButton", "wait 0.1");
            Assert.Equal("game", Engine.scene);
            Assert.Equal(1, Config.loginSuccess.user_id);
            // The game's clock comes from the server's now_time, so it must carry today's date.
            Assert.StartsWith(DateTime.Now.ToString("yyyy-MM-dd"), Config.loginSuccess.now_time);
            // The phone number is saved for the next visit.
            Assert.Equal("13800000000", PlayerPrefs.GetString("phoneNum"));
            Assert.Equal("农场主", Shown("nickName"));
        }

        [Fact]
        public void WrongPasswordShowsTheServersMessage()
        {
            Load("login");
            Do("type PhoneNum 13800000000", "type PassWord 654321", "click loginButton", "wait 0.1");
            Assert.Equal("login", Engine.scene);
            Assert.Equal("账号或密码错误", Shown("messageText"));
        }

        [Fact]
        public void AnEmptyFieldSendsNothing()
        {
            Load("login");
            // Only the phone number is filled and the password stays empty, so no login happens
            // and no message is shown.
            Do("type PhoneNum 13800000000", "click loginButton", "wait 0.1");
            Assert.Equal("login", Engine.scene);
            Assert.Null(Shown("messageText"));
        }
    }

    public class FarmTests : Scene
    {
        static void OpenFromPopButton(string button)
        {
            // Opens the pop-out menu, waits 0.5 s (after which the pop-button test finds the menu
            // buttons in place), then clicks one of them.
            Do("click popButton", "wait 0.5", "click " + button);
        }

        static void Buy(int cell)
        {
            // The first goods cell is named Template and later ones Template#n, so Buy(2) clicks
            // Template#2 before confirming in the buy panel.
            Do("click Template" + (cell > 0 ? "#" + cell : ""), "click buyPanelButton");
        }

        [Fact]
        public void TheGoodsListFillsTheShopPageByPage()
        {
            LogIn();
            OpenFromPopButton("shopButton");
            Assert.Equal(new[] { "鸡", "猪", "牛" }, Engine.Active().Where(g => g.name == "name").Select(g => g.GetComponent<Text>().text));
            // The last price belongs to the third goods entry: 600 gold each.
            Assert.Equal("600\n金币/个", Engine.Active().Where(g => g.name == "price").Last().GetComponent<Text>().text);

            List<WarehouseInfo.GetListSuccess.ResData> goods = DataMgr.instance.resData;
            // Four more goods are added to the list the shop is expected to page through, giving
            // seven entries.
            for (int i = 0; i < 4; i++) goods.Add(new WarehouseInfo.GetListSuccess.ResData { goods_name = "item" + i, goods_photo = "/none.png" });
            Do("click next");
            // With six entries per page, the second page holds only the seventh entry, item3.
            Assert.Equal(new[] { "item3" }, Engine.Active().Where(g => g.name == "name").Select(g => g.GetComponent<Text>().text));
            Do("click next");
            // Clicking next on the last page stays there.
            Assert.Equal("item3", Shown("name"));
            Do("click previous");
            // Back on the first page, all six name slots are filled again, starting with the first
            // goods entry.
            Assert.Equal(6, Engine.Active().Count(g => g.name == "name"));
            Assert.Equal("鸡", Shown("name"));
        }

        [Fact]
        public void BuyingSpendsGoldOnlyWhenThereIsEnough()
        {
            LogIn();
            OpenFromPopButton("shopButton");
            Buy(0);
            // Buying cell 0 takes 100 gold (500 to 400) and adds one to the saved count of item 0.
            Assert.Equal("400", Shown("goldText"));
            Assert.Equal(1, MyPlayerPrefs.getGoodsNum("0", 0));
            // Item 2 costs 600, more than the 400 left, so neither gold nor count changes and a
            // not-enough-gold message is shown.
            Buy(2);
            Assert.Equal("400", Shown("goldText"));
            Assert.Equal(0, MyPlayerPrefs.getGoodsNum("0", 2));
            Assert.Equal("金币不足", Shown("messageText"));
        }

        [Fact]
        public void TheWarehouseCountsAndSells()
        {
            // Two of item 1 are saved before login so the warehouse opens with them.
            MyPlayerPrefs.addGoodsNum("0", 1, 2);
            LogIn();
            OpenFromPopButton("warehouseButton");
            // Each warehouse cell shows its saved count with an X prefix.
            Assert.Equal(new[] { "X0", "X2", "X0" }, Engine.Active().Where(g => g.name == "num").Select(g => g.GetComponent<Text>().text));
            Do("click Template#1");
            // One of item 1 sells for 450 gold; after the sale, 500 + 450 = 950 and the count
            // drops from 2 to 1.
            Assert.Equal("450金币\n出售", Get<Text>("sellPanelText").text);
            Do("click sellPanelButton");
            Assert.Equal("950", Shown("goldText"));
            Assert.Equal(new[] { "X0", "X1", "X0" }, Engine.Active().Where(g => g.name == "num").Select(g => g.GetComponent<Text>().text));
            // Item 0 has none left, so the sale is refused and gold stays at 950.
            Do("click Template", "click sellPanelButton");
            Assert.Equal("物品数量不足", Shown("messageText"));
            Assert.Equal("950", Shown("goldText"));
        }

        [Fact]
        public void AnAnimalIsPlacedGrowsAndIsHarvestedByClick()
        {
            LogIn();
            // Cell8 is locked, so clicking it only shows a message.
            Do("click Cell8");
            Assert.Equal("土地未解锁", Shown("messageText"));
            // With no chickens saved, the choice is refused and no animal appears.
            Do("click Cell0", "click 鸡");
            Assert.Equal("数量不足", Shown("messageText"));
            Assert.Null(Shown("animal"));
            MyPlayerPrefs.addGoodsNum("0", 0, 1);
            // Once a chicken is saved, the same choice places it, uses it up and closes the choose
            // popup.
            Do("click 鸡");
            Assert.Equal("chicken1", Shown("animal"));
            Assert.Equal(0, MyPlayerPrefs.getGoodsNum("0", 0));
            Assert.False(Find("popup"));
            // The chicken changes from stage 1 to stage 2 between 9.9 and 10.1 seconds, so it
            // matures at 10 s.
            Do("wait 9.9");
            Assert.Equal("chicken1", Shown("animal"));
            Do("wait 0.2");
            Assert.Equal("chicken2", Shown("animal"));
            // Clicking a mature animal harvests it. The cell empties, a stage-2 icon is shown, the
            // count goes back to 1 and the saved species becomes -1, the empty value.
            Do("click Cell0");
            Assert.Null(Shown("animal"));
            Assert.Equal("chicken2", Shown("icon"));
            Assert.Equal(1, MyPlayerPrefs.getGoodsNum("0", 0));
            Assert.Equal(-1, MyPlayerPrefs.getLivingThingsSpecies("Animal", 0));
        }

        [Fact]
        public void AReloadGrowsFromTheSavedTime()
        {
            // Cell 0's animal is saved as placed 15 seconds ago and cell 1's as placed now; the
            // login must rebuild their stages from these times, mature and stage 1.
            MyPlayerPrefs.setLivingThingsSpecies("Animal", 0, 2);
            MyPlayerPrefs.setTime("AnimalTime", 0, MyPlayerPrefs.ConvertDateTimeInt(DateTime.Now) - 15);
            MyPlayerPrefs.setLivingThingsSpecies("Animal", 1, 1);
            MyPlayerPrefs.setNowTime("AnimalTime", 1);
            LogIn();
            Assert.Equal(2, Get<GroundItem>("Cell0").animal.stage);
            Assert.True(Get<GroundItem>("Cell0").isMature());
            Assert.Equal(1, Get<GroundItem>("Cell1").animal.stage);
        }

        [Fact]
        public void SpeedUpMaturesAtOnceAndTheHandHarvests()
        {
            MyPlayerPrefs.addGoodsNum("0", 1, 2);
            LogIn();
            // Both pigs are placed, then clicking the first cell again opens its info, showing 10
            // seconds left.
            Do("click Cell0", "click 猪", "click Cell1", "click 猪", "click Cell0");
            Assert.Equal("猪", Shown("animalName"));
            Assert.Equal("10秒", Shown("timeText"));
            // Speed-up is confirmed by the server's message, matures the animal at once and saves
            // its start time as 0.
            Do("click speedUp", "wait 0.1");
            Assert.Equal("使用成功", Shown("messageText"));
            Assert.True(Get<GroundItem>("Cell0").isMature());
            Assert.Equal(0, PlayerPrefs.GetInt("AnimalTime0", -1));
            Do("wait 1");
            // Dragging the hand from Cell1 over Cell0 harvests only the mature pig in Cell0; the
            // pig in Cell1 stays placed.
            Do("drag Hand Cell1 Cell0");
            Assert.Equal(1, MyPlayerPrefs.getGoodsNum("0", 1));
            Assert.Equal(1, MyPlayerPrefs.getLivingThingsSpecies("Animal", 1));
            Assert.Equal(-1, MyPlayerPrefs.getLivingThingsSpecies("Animal", 0));
        }

        [Fact]
        public void AChosenHeadIsShownAndSent()
        {
            LogIn();
            Assert.Equal("head1", Get<Image>("Head").sprite.name);
            // Choosing head2 changes the image, closes the panel and reports success.
            Do("click Head", "click head2", "wait 0.1");
            Assert.Equal("head2", Get<Image>("Head").sprite.name);
            Assert.False(Find("selectHeadPanel"));
            Assert.Equal("头像修改成功", Shown("messageText"));
            LoginInfo.LoginSuccess answer = null;
            // A fresh login shows that the server kept photo 2.
            API.instance.Login(new LoginInfo.LoginRequest("13800000000", "123456"), s => answer = s, null);
            Engine.Frame();
            Assert.Equal(2, answer.photo_id);
        }
    }

    public class ApiTests : Scene
    {
        [Fact]
        public void EveryCallsAnswerIsParsed()
        {
            Load("login");
            API api = API.instance;
            var answers = new List<ResponseValue>();
            // Every request is queued before the single frame. The asserts index the answers in
            // the order the requests were made, so each callback is expected to fire once, in that
            // order.
            api.Login(new LoginInfo.LoginRequest("13800000000", "123456"), answers.Add, answers.Add);
            api.UploadPhoto(new PhotoInfo.PhotoRequest(1, 3), answers.Add);
            // An empty nickname is expected to come back with ret 1, where the photo upload came
            // back with 0.
            api.ChangeNickName(new NickNameRequest(1, ""), answers.Add);
            api.Buy(new BuyInfo.BuyRequest(1, 1, 2), answers.Add, answers.Add);
            api.GetWarehouseList(new WarehouseInfo.WarehouseRequest(1, 1, 2, "0"), answers.Add, answers.Add);
            api.GetShopList(new ShopInfo.ShopRequest(1, 9, "1"), answers.Add, answers.Add);
            api.Use(new UseInfo.UseRequest(1012, 1, 99), answers.Add);
            api.SellAll(new WarehouseInfo.SellAllRequest(1), answers.Add);
            Engine.Frame();

            var login = Assert.IsType<LoginInfo.LoginSuccess>(answers[0]);
            Assert.Equal(220640, login.user_money);
            Assert.Equal(0, Assert.IsType<ResponseMsg>(answers[1]).ret);
            Assert.Equal(1, Assert.IsType<ResponseMsg>(answers[2]).ret);
            Assert.Equal(600, Assert.IsType<BuyInfo.BuyResponse>(answers[3]).deal_money);
            var warehouse = Assert.IsType<WarehouseInfo.GetListSuccess>(answers[4]);
            Assert.Equal(new[] { 0, 2 }, warehouse.resData.Select(r => r.goods_number));
            // Warehouse photo paths come back as full addresses on the loopback host.
            Assert.StartsWith("http://127.0.0.1:", warehouse.resData[0].goods_photo);
            var shop = Assert.IsType<ShopInfo.GetListSuccess>(answers[5]);
            Assert.Equal(new[] { "白菜", "萝卜" }, shop.resData.Select(r => r.goods_name));
            Assert.Equal("非活体", shop.resData[0].goods_shape);
            Assert.Equal(1, Assert.IsType<ResponseMsg>(answers[6]).ret);
            Assert.Contains("900", Assert.IsType<ResponseMsg>(answers[7]).Msg);
        }

        [Fact]
        public void AWrongBuyOrLoginComesBackAsAFailure()
        {
            Load("login");
            var answers = new List<ResponseValue>();
            // A buy the stock can't meet and a login with an empty password both come back as
            // failure answers carrying the server's messages.
            API.instance.Buy(new BuyInfo.BuyRequest(1, 2, 3), answers.Add, answers.Add);
            API.instance.Login(new LoginInfo.LoginRequest("13800000000", ""), answers.Add, answers.Add);
            Engine.Frame();
            Assert.Equal("库存不足", Assert.IsType<ResponseMsg>(answers[0]).Msg);
            Assert.Equal("账号或密码错误", Assert.IsType<LoginInfo.LoginFail>(answers[1]).Msg);
        }

        [Fact]
        public void GetTextReadsUtf8AndUtf16()
        {
            // Text without a byte order mark is read as UTF-8. The next three cases add the UTF-8,
            // UTF-16 little-endian and UTF-16 big-endian marks, each of which must be left out of
            // the result.
            byte[] utf8 = Encoding.UTF8.GetBytes("农场主");
            Assert.Equal("农场主", HTTP.GetText(utf8));
            Assert.Equal("农场主", HTTP.GetText(new byte[] { 0xEF, 0xBB, 0xBF }.Concat(utf8).ToArray()));
            Assert.Equal("农场主", HTTP.GetText(new byte[] { 0xFF, 0xFE }.Concat(Encoding.Unicode.GetBytes("农场主")).ToArray()));
            Assert.Equal("农场主", HTTP.GetText(new byte[] { 0xFE, 0xFF }.Concat(Encoding.BigEndianUnicode.GetBytes("农场主")).ToArray()));
        }
    }

    public class SaveTests : Scene
    {
        [Fact]
        public void NothingGoesBelowZero()
        {
            // Gold starts at 500: spending 501 is refused, while spending exactly 500 is allowed
            // and leaves 0.
            Assert.False(MyPlayerPrefs.addGoldNum(-501));
            Assert.True(MyPlayerPrefs.addGoldNum(-500));
            Assert.Equal(0, MyPlayerPrefs.getGoldNum());
            Assert.False(MyPlayerPrefs.addDiamondNum(-1));
            Assert.True(MyPlayerPrefs.addGoodsNum("0", 1, 2));
            // Taking 3 from a count of 2 is refused and the count stays at 2.
            Assert.False(MyPlayerPrefs.addGoodsNum("0", 1, -3));
            Assert.Equal(2, MyPlayerPrefs.getGoodsNum("0", 1));
        }

        [Fact]
        public void GroundLevelsStayWithinOneToFour()
        {
            // A stored level of 7 reads as 4 and is written back as 4; a stored 0 reads as 1.
            PlayerPrefs.SetInt("Ground3", 7);
            Assert.Equal(4, MyPlayerPrefs.getGroundLevel(3));
            Assert.Equal(4, PlayerPrefs.GetInt("Ground3"));
            PlayerPrefs.SetInt("Ground3", 0);
            Assert.Equal(1, MyPlayerPrefs.getGroundLevel(3));
            MyPlayerPrefs.addGroundLevel(3);
            Assert.Equal(2, MyPlayerPrefs.getGroundLevel(3));
            // A ground never stored reads as level 1.
            Assert.Equal(1, MyPlayerPrefs.getGroundLevel(5));
        }

        [Fact]
        public void UpgradePriceDoublesAndTheClockMovesOnFromTheLogin()
        {
            // The upgrade price starts at 2500 and doubles per level: 2500, 5000, 10000.
            Assert.Equal(new[] { 2500, 5000, 10000 }, new[] { 0, 1, 2 }.Select(Config.UpgradePrice));
            // The game clock starts from the login's server time and moves on with game time, so
            // 10 seconds of frames put it 10 seconds later.
            Config.loginSuccess = new LoginInfo.LoginSuccess { now_time = "2020-01-01 08:00:00" };
            Engine.Run(10);
            Assert.Equal(10, (Config.getTime() - new DateTime(2020, 1, 1, 8, 0, 0)).TotalSeconds, 3);
        }
    }
}
