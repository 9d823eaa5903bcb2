// The host's part: each scene's objects as its scripts' fields name them, registered with the
// stand-in engine under the scene's name.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Default base URL copied into API.rootUrl by Api(); Main replaces it from the
        /// FARM_SERVER_URL environment variable before any scene is built, so every later build
        /// sees the override.
        /// </summary>
        public static string rootUrl = "http://127.0.0.1:8080/farmsystem/interfaces/mainclient.action?json_data=";

        /// <summary>
        /// Each scene is registered under a case-sensitive name; the command line's first argument
        /// must match one of them ("Enter" and "FishGame" keep their capitals), and with no
        /// argument Main loads "splash".
        /// </summary>
        public static void Register()
        {
            Engine.Register("login", LoginScene);
            Engine.Register("game", GameScene);
            Engine.Register("splash", SplashScene);
            Engine.Register("Enter", EnterScene);
            Engine.Register("choose", ChooseScene);
            Engine.Register("load", LoadScene);
            Engine.Register("FishGame", FishScene);
        }

        static void LoginScene()
        {
            // Builds the login screen; the two toggles and the login button call Login's handlers
            // by method name through persistent listeners.
            Camera();
            Transform canvas = Canvas();
            Api();
            MessageBox(canvas);
            Login login = UI<Login>("Login", canvas);
            login.PhoneNum = Field("PhoneNum", login.transform);
            login.PassWord = Field("PassWord", login.transform);
            login.rememberPassWord = Tog("rememberPassWord", login.transform, login, "onClickRemember");
            login.autoLogin = Tog("autoLogin", login.transform, login, "onClickAutoLogin");
            login.loginButton = Btn("loginButton", login.transform, login, "onClickLogin");
        }

        static void GameScene()
        {
            Camera();
            Transform canvas = Canvas();
            Api();
            MessageBox(canvas);

            DataMgr dataMgr = Add<DataMgr>("DataMgr");
            // Five ground sprites, ground0 to ground4; GroundItem asks DataMgr for one by plot
            // level and passes 0 for a plot that is not yet open.
            dataMgr.groundSpriteArray = Sprites("ground", 5);
            dataMgr.plantSpriteArray = new DataMgr.PlantSprite[3];
            string[] species = { "chicken", "pig", "cow" };
            for (int i = 0; i < 3; i++)
            {
                // Species index i gets three sprites, for example i = 1 gets pig0, pig1 and pig2;
                // the popup buttons below pass the same index 0 to 2.
                dataMgr.plantSpriteArray[i] = new DataMgr.PlantSprite { spriteArray = Sprites(species[i], 3) };
            }

            FarmGame.Sound sound = Add<FarmGame.Sound>("Sound");
            sound.audioSource = sound.gameObject.AddComponent<AudioSource>();
            // The clips are empty AudioClips that carry only a name, in this order.
            sound.audioClipArray = new[] { "Plant", "Harvest", "Cow", "Chicken", "Click", "Dog" }.Select(Named<AudioClip>).ToArray();

            UI<FarmGame.Gold>("Gold", canvas).goldText = Label("goldText", canvas);
            // Diamond's text field is also named goldText, so it receives the diamond label.
            UI<FarmGame.Diamond>("Diamond", canvas).goldText = Label("diamondText", canvas);
            UI<GameView>("GameView", canvas).userMoney = Label("userMoney", canvas);

            UIMgr uiMgr = UI<UIMgr>("UIMgr", canvas);
            uiMgr.icon = UI<Image>("icon", canvas);
            uiMgr.buyPanel = DealPanel<Buy>("buyPanel", canvas);
            uiMgr.sellPanel = DealPanel<Sell>("sellPanel", canvas);
            // The popup is built active and tagged UIPanel; each animal button passes its position
            // 0, 1 or 2 to OnClickAnimal, in the same order as the species array above.
            Popup popup = Panel("popup", canvas, true, "UIPanel").AddComponent<Popup>();
            string[] names = { "鸡", "猪", "牛" };
            for (int i = 0; i < 3; i++) Btn(names[i], popup.transform, popup, "OnClickAnimal", i);
            uiMgr.popup = popup;
            // Built active; AnimalPopup.Init sets the static instance and hides the popup again.
            AnimalPopup animalPopup = Panel("animalPopup", canvas, true, "UIPanel").AddComponent<AnimalPopup>();
            animalPopup.nameText = Label("animalName", animalPopup.transform);
            Btn("speedUp", animalPopup.transform, animalPopup, "OnClickSpeedUp");
            uiMgr.animalPopup = animalPopup;
            // The countdown is a child of the animal popup, so when OnClickSpeedUp hides the
            // popup, the countdown is hidden with it.
            FrameTimer frameTimer = Panel("frameTimer", animalPopup.transform, true).AddComponent<FrameTimer>();
            frameTimer.timeText = Label("timeText", frameTimer.transform);
            uiMgr.frameTimer = frameTimer;

            // GroundLayout first: its Awake makes the cells that Ground's Awake numbers.
            GameObject ground = Obj("Ground", null, typeof(GroundLayout), typeof(Ground));
            ground.tag = "Ground";
            ground.transform.position = new Vector3(0, 3, 0);
            // The cell template carries its own GroundItem, and its button passes uiMgr.icon as
            // the argument of GroundItem.OnClickButton, which on a harvest copies the animal's
            // sprite into that icon.
            GameObject cell = Obj("CellTemplate", ground.transform, typeof(RectTransform), typeof(Image), typeof(Button), typeof(GroundItem));
            cell.tag = "Cell";
            GroundItem groundItem = cell.GetComponent<GroundItem>();
            cell.GetComponent<Button>().onClick.AddPersistentListener(groundItem, "OnClickButton", uiMgr.icon);
            groundItem.animal = UI<Animal>("animal", cell.transform);
            // N is the number of seconds per growth stage: GroundItem computes stage 1 + usedTime
            // / N, so 25 seconds used gives stage 3, capped at the animal's last stage.
            groundItem.animal.N = 10;
            // GroundItem reads this Image's sprite when it harvests, so the animal object needs
            // one.
            groundItem.animal.gameObject.AddComponent<Image>();
            // The animal starts hidden; GroundItem.Start shows it only for a plot with a recorded
            // species.
            groundItem.animal.gameObject.SetActive(false);
            ground.GetComponent<GroundLayout>().templateTransform = cell.transform;

            // The hand moves by (0.2, 0.2) through TweenPosition and repeats, because isLoop is
            // set.
            GameObject hand = Obj("Hand", canvas, typeof(RectTransform), typeof(Image), typeof(TweenPosition), typeof(Hand));
            hand.transform.position = new Vector3(6, -3, 0);
            hand.GetComponent<TweenPosition>().addValue = new Vector3(0.2f, 0.2f, 0);
            hand.GetComponent<TweenPosition>().isLoop = true;

            // The shop panel starts inactive; its grid template cell gets an image, a name label
            // and a price label as children.
            GameObject shopPanel = Panel("shopPanel", canvas, false, "UIPanel");
            ShopSystem shop = UI<ShopSystem>("ShopSystem", shopPanel.transform);
            ShopCell shopCell = CellTemplate<ShopCell>(shop.transform);
            shopCell.image = UI<RawImage>("image", shopCell.transform);
            shopCell.nameText = Label("name", shopCell.transform);
            shopCell.price = Label("price", shopCell.transform);
            Btn("next", shopPanel.transform, shop, "OnClickNext");
            Btn("previous", shopPanel.transform, shop, "OnClickPrevious");
            Btn("shopClose", shopPanel.transform, shop, "OnClose");

            // The warehouse starts inactive, so BackpackSystem.OnEnable, and with it UpdateInfo,
            // runs each time the panel is opened.
            GameObject warehouse = Panel("warehouse", canvas, false, "UIPanel");
            BackpackSystem backpack = UI<BackpackSystem>("BackpackSystem", warehouse.transform);
            BackpackCell backpackCell = CellTemplate<BackpackCell>(backpack.transform);
            backpackCell.image = UI<RawImage>("image", backpackCell.transform);
            backpackCell.numText = Label("num", backpackCell.transform);
            Btn("warehouseClose", warehouse.transform, backpack, "OnClose");

            Head head = UI<Head>("Head", canvas);
            // The head gets an Image and a Button so that a click reaches OnClickHead; SelectHead
            // writes the chosen head sprite into that same Image.
            head.gameObject.AddComponent<Image>();
            head.gameObject.AddComponent<Button>().onClick.AddPersistentListener(head, "OnClickHead");
            head.selectHeadPanel = Panel("selectHeadPanel", canvas, false, "UIPanel");
            head.selectHead = UI<SelectHead>("SelectHead", head.selectHeadPanel.transform);
            head.selectHead.headSpriteArray = Sprites("head", 4);
            head.selectHead.headImage = head.GetComponent<Image>();
            CellTemplate<Cell>(head.selectHead.transform);

            // The panel starts inactive and its Setting component holds a reference to its own
            // panel; the music label starts with the text "开" and the background music is started
            // while the scene is built.
            GameObject settingPanel = Panel("settingPanel", canvas);
            FarmGame.Setting setting = settingPanel.AddComponent<FarmGame.Setting>();
            setting.settingPanel = settingPanel;
            setting.close = Btn("close", settingPanel.transform, setting, "onCloseClick");
            setting.changeUser = Btn("changeUser", settingPanel.transform, setting, "onClickChangeUser");
            setting.ToggleMusic = Tog("ToggleMusic", settingPanel.transform, setting, "onMusicToggleClick");
            setting.EffectToggle = Tog("EffectToggle", settingPanel.transform, setting, "onEffectToggleClick");
            setting.textOfMusic = Label("textOfMusic", settingPanel.transform, "开");
            setting.backgroundMusic = Add<AudioSource>("backgroundMusic");
            setting.backgroundMusic.Play();

            PopButton popButton = UI<PopButton>("PopButton", canvas);
            Btn("popButton", popButton.transform, popButton, "OnClickButton");
            // The popup menu gets a hidden button named Template, along with three named sprites
            // and the panels it opens.
            Btn("Template", popButton.transform).gameObject.SetActive(false);
            popButton.buttonSpriteArray = new[] { Sprite("warehouseButton"), Sprite("shopButton"), Sprite("settingButton") };
            popButton.warehouse = warehouse;
            popButton.shopPanel = shopPanel;
            popButton.settingPanel = settingPanel;
            popButton.prizePanel = Panel("prizePanel", canvas);

            InputField nickName = Field("nickName", canvas);
            // NickName.changeName runs on end of edit; Program's "type nickName ..." command
            // invokes onEndEdit and so reaches it.
            nickName.onEndEdit.AddPersistentListener(nickName.gameObject.AddComponent<NickName>(), "changeName");

            Pay pay = UI<Pay>("Pay", canvas);
            Btn("buttonShop", canvas, pay, "onClickButtonShop");
            // The Pay screen has two levels: the pay panel holds the close and fixed-price buttons
            // and an inner panel, and that inner panel holds the input field, the amount label and
            // the add, lower, order, cancel and back buttons.
            pay.pay = Panel("pay", pay.transform).GetComponent<Image>();
            pay.buttonPayClose = Btn("buttonPayClose", pay.pay.transform, pay, "onClickButtonPayClose");
            pay.buttonPay8yuan = Btn("buttonPay8yuan", pay.pay.transform, pay, "onClickButtonPay8yuan");
            pay.chueseBuy = Panel("chueseBuy", pay.pay.transform).GetComponent<Image>();
            Transform chuese = pay.chueseBuy.transform;
            pay.chuseInfo = Field("chuseInfo", chuese);
            pay.chuseInfo.onValueChanged.AddPersistentListener(pay, "onInputChange");
            pay.money = Label("money", chuese);
            pay.buttonPayAdd = Btn("buttonPayAdd", chuese, pay, "onClickButtonPayAdd");
            pay.buttonPayLow = Btn("buttonPayLow", chuese, pay, "onClickButtonPayLow");
            pay.buttonPayOrder = Btn("buttonPayOrder", chuese, pay, "onClickButtonPayOrder");
            pay.buttonPayCancle = Btn("buttonPayCancle", chuese, pay, "onClickButtonPayCancle");
            pay.buttonPayBack = Btn("buttonPayBack", chuese, pay, "onClickButtonPayBack");

            // A field 2000 pixels (20 units) wide: the camera moves at most 1.1 units either way.
            Transform fields = Obj("fields").transform;
            MoveScene moveScene = fields.gameObject.AddComponent<MoveScene>();
            // The field template gets one 2000 by 1000 pixel sprite.
            moveScene.Template = Add<SpriteRenderer>("field", fields);
            moveScene.Template.sprite = Sprite("field", 2000, 1000);

            // Btn is called without a method because the Bubble component does not exist yet; the
            // listener is added once the component is there to be its target.
            Bubble bubble = Btn("bubble", canvas).gameObject.AddComponent<Bubble>();
            bubble.GetComponent<Button>().onClick.AddPersistentListener(bubble, "OnClick");
            // The GameScene component is added last, after every object it might look up already
            // exists.
            Add<GameScene>("GameScene");
        }

        static T DealPanel<T>(string name, Transform canvas) where T : Deal
        {
            // A trading panel is an inactive UIPanel with a title label, an amount label and a
            // button that calls the virtual OnClickButton, so Buy and Sell can each override it.
            T deal = Panel(name, canvas, false, "UIPanel").AddComponent<T>();
            deal.title = Label(name + "Title", deal.transform);
            deal.dealText = Label(name + "Text", deal.transform);
            Btn(name + "Button", deal.transform, deal, "OnClickButton");
            return deal;
        }

        /// <summary>A grid's inactive "Template" cell, with its button on the same object.</summary>
        static T CellTemplate<T>(Transform grid) where T : Cell
        {
            // The button and the cell component share one object, and cell.button points back at
            // it; the object is made inactive before the cell component is added.
            Button button = Btn("Template", grid);
            button.gameObject.SetActive(false);
            T cell = button.gameObject.AddComponent<T>();
            cell.button = button;
            return cell;
        }
    }
}
