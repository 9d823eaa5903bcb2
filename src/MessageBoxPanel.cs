/*
 * Shows a single message box reached through a static instance. ShowMessage sets the text, shows
 * the box and schedules Hide after a delay. Both buttons also hide it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MessageBoxPanel : MonoBehaviour {
    
    public static MessageBoxPanel instance;
    public GameObject MessageBox;
    public Text messageText;
    public Button PositiveButton;
    public Button NegativeButton;
	// Use this for initialization
    void Awake()
    {
        instance = this;
        InitButton();
    }
	
    void InitButton()
    {
        PositiveButton.onClick.RemoveAllListeners();
        PositiveButton.onClick.AddListener(() => {
            Hide();
        });
        NegativeButton.onClick.RemoveAllListeners();
        NegativeButton.onClick.AddListener(() => {
            Hide();
        });
    }
    
    public MessageBoxPanel ShowMessage(string msg, float time = 3f)
    {
		messageText.text = msg;
        
        Show();
        // Cancelling first drops a pending Hide from an earlier message, so a new message gets its
        // full delay. A negative time keeps the box open until a button is pressed.
        CancelInvoke();
        if (time >= 0)
        {
            Invoke("Hide", time);
        }
        
		return this;
	}
    
    public MessageBoxPanel PositiveButtonAddListener(UnityEngine.Events.UnityAction call)
    {
        PositiveButton.onClick.RemoveAllListeners();
        PositiveButton.onClick.AddListener(call);
        return this;
    }
    
    void Show()
    {
        // Show resets both buttons to plain Hide. A listener from PositiveButtonAddListener must
        // therefore be added after ShowMessage returns, and it then replaces the hiding.
        InitButton();
        MessageBox.SetActive(true);
    }
    
    public void Hide()
    {
        CancelInvoke();
        MessageBox.SetActive(false);
    }


}
