/*
 * Settings panel controller whose public handlers show and hide the panel, start or pause the
 * background music with a matching on/off label, mute the shared sound-effect source and return to
 * the login scene. The effect toggle reaches into the Sound singleton, so a Sound object must
 * already have run Awake before that handler fires.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace FarmGame
{
    public class Setting : MonoBehaviour
    {
        public Button close;        //关闭设置界面
        public Button changeUser;
        public Button about;        //关于
        public Button ServiceContract;      //服务合同
        public Button PrivacyPolicy;        //隐私政策
        public Button TermsOfService;       //用户协议

        public Toggle ToggleMusic;              //控制背景音乐的开关
        public Toggle EffectToggle;             //控制音效的开关
        public Toggle ToggleStop;

        public GameObject settingPanel;

        public AudioSource backgroundMusic;         //背景音乐

        public Text textOfMusic;


        // Use this for initialization
        void Start()
        { }
        // Update is called once per frame
        void Update()
        { }

        #region 点击右下角齿轮设置按钮
        public void onCloseClick()
        {
            settingPanel.SetActive(false);
        }


        public void onSetButtonClick()
        {
            settingPanel.SetActive(true);
        }

        #endregion

        #region 音乐开关
        public void onMusicToggleClick()
        {
            if (ToggleMusic.isOn)
            {
                // On turns the label to 开 aligned left and starts the music; off turns it to 关
                // aligned right and pauses it.
                textOfMusic.alignment = TextAnchor.MiddleLeft;
                textOfMusic.text = "开";
                //播放背景音乐
                backgroundMusic.Play();
            }
            else
            {
                textOfMusic.alignment = TextAnchor.MiddleRight;
                textOfMusic.text = "关";
                //暂停背景音乐
                backgroundMusic.Pause();
            }
        }


        #endregion
        #region 音效开关
        public void onEffectToggleClick()
        {
            //开关音效
            Sound.instance.audioSource.mute = !EffectToggle.isOn;
        }


        #endregion

        public void onClickChangeUser()
        {
            // Setting isAutoLogin to 0 before switching scenes means whatever reads that key in
            // the login scene finds 0.
            PlayerPrefs.SetInt("isAutoLogin", 0);
            SceneManager.LoadScene("login");
        }
    }
}
