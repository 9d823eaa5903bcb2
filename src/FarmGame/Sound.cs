/*
 * Persistent sound manager. The first instance becomes the static singleton, survives scene loads
 * and indexes its clip array by clip name, while any later duplicate destroys its own GameObject.
 * Callers play a clip by enum or by string through PlayOneShot, which looks the name up in that
 * index and plays the clip on the shared audioSource, or prints a message when the name is
 * unknown.
 */
using System.Collections.Generic;
using UnityEngine;
namespace FarmGame
{
    public class Sound : MonoBehaviour
    {
        /**
         * 简单单例
         * 声音管理指示器
         */
        public static Sound instance;


        /*
         * 播放声音方式
         *  包括枚举类型 SoundName,字符类型：audioClipName;
         * PlayOneShot( SoundName soundName)             等效于   PlayOneShot(soundName.ToString())
         * PlayOneShot(string audioClipName)      
         */
        private void Awake()
        {
            if (instance == null)
            {

                instance = this;

                for (int i = 0; i < audioClipArray.Length; i++)
                {
                    // Dictionary.Add throws on a duplicate key, so two clips with the same name
                    // would stop this loop partway.
                    audioClipDic.Add(audioClipArray[i].name, audioClipArray[i]);
                }

                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        //声音文件  (所有声音文件必须放在这里)
        public AudioSource audioSource;
        public AudioClip[] audioClipArray;


        /*
         * 枚举声音名  (名称对应声音文件的名称)
         */
        public enum SoundName
        {
            /// <summary>
            /// Member names must match clip names exactly, because the enum overload converts with
            /// ToString; for example, Click becomes the lookup key "Click".
            /// </summary>
            Plant,
            Harvest,

            Cow,
            Chicken,
            Click,
            Dog,

        }


        Dictionary<string, AudioClip> audioClipDic = new Dictionary<string, AudioClip>();
        public void PlayOneShot(SoundName soundName)
        {
            PlayOneShot(soundName.ToString());
        }
        public void PlayOneShot(string audioClipName)
        {
            if (audioClipDic.ContainsKey(audioClipName))
            {
                audioSource.PlayOneShot(audioClipDic[audioClipName]);
            }
            else
            {
                print("声音不存在");
            }


        }
    }

}
