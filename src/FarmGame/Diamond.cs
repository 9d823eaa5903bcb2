/*
 * Shows the stored diamond count in goldText at Start. Other code can refresh it through the
 * static instance after the count changes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FarmGame {
    public class Diamond : MonoBehaviour
    {

        public Text goldText;

        public static Diamond instance;
        void Awake()
        {
            instance = this;
        }

        // Use this for initialization
        void Start()
        {
            Show();
        }

        public void Show()
        {
            goldText.text = "" + MyPlayerPrefs.getDiamondNum();
        }
    }
}
