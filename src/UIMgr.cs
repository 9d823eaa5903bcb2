/*
 * Scene-wide holder for shared UI panels. It exposes itself through a static instance set in
 * Awake, where it also calls Init on the popup, animal popup and frame timer, ahead of the Start
 * methods of scripts active at load.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMgr : MonoBehaviour {

    public static UIMgr instance;
    public Buy buyPanel;
    public Sell sellPanel;
    public Popup popup;
    public AnimalPopup animalPopup;
    public FrameTimer frameTimer;
    public Image icon;
	// Use this for initialization
	void Awake () {
        instance = this;
        popup.Init();
        animalPopup.Init();
        frameTimer.Init();
	}
    private void Start()
    {
    }

}
