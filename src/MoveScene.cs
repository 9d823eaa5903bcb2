/*
 * Scrolls the camera sideways over a repeating field. Awake lays three copies of the template side
 * by side. A mouse press starts a coroutine that moves the camera with the pointer and wraps
 * copies that fall too far behind. When the press ends, it slides to the copy now in view. The
 * static isMove flag, cleared by Hand while dragging, blocks new scrolls and stops the running
 * coroutine until the button is released.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveScene : MonoBehaviour {
    public static bool isMove = true;
    public SpriteRenderer Template;
    float width;
    List<SpriteRenderer> FieldList = new List<SpriteRenderer>();

	// Use this for initialization
	void Awake () {
        width = Template.bounds.size.x;
        for (int i = 0; i < 3; i++)
        {
            SpriteRenderer field = Instantiate(Template);
            Vector3 fieldPosition = field.transform.position;
            // The offsets width*(i-1) place the copies at -width, 0 and +width from the template's
            // position.
            field.transform.position = new Vector3(fieldPosition.x + width * (i - 1), fieldPosition.y, fieldPosition.z);
            field.transform.SetParent(Template.transform.parent);
            FieldList.Add(field);
        }
        Template.gameObject.SetActive(false);
	}
    
    /// <summary>
    /// Visible world width, measured at each press in OnMouseDown; it stays 0 until the first
    /// press.
    /// </summary>
    float worldWidth;
    
	// Update is called once per frame
	void Update () {
        
        if (isMove)
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (!MyInput.IsPointerOverGameObject())
                {
                    MyInput.HideAllUIPanel();
                }
                OnDrag();
            }
        }
        else
        {
            if (Input.GetMouseButton(0))
            {}
            else
            {
                isMove = true;
            }
            StopAllCoroutines();
        }
	}
    
    public void Move(float x)
    {
        float targetx = Camera.main.transform.position.x + x;
        
        // Keeps the camera centre within half of (field width minus visible width) of zero. For
        // example, width 20 and visible width 10 allow targets strictly between -5 and 5.
        if (targetx > -(width - worldWidth) / 2 && targetx < (width - worldWidth) / 2)
        {
            Camera.main.transform.position += new Vector3(x, 0, 0);
            
            Vector2 mainPos = Camera.main.transform.position;
            for (int i = 0; i < FieldList.Count; i++)
            {
                Vector2 fieldPos = FieldList[i].transform.position;
                float dis = mainPos.x - fieldPos.x;
                
                // With three copies, one more than 1.5 widths behind the camera is shifted 3
                // widths forward, which keeps a copy on each side of the view.
                if (dis > 1.5 * width)
                {
                    FieldList[i].transform.position += new Vector3(3 * width, 0, 0);
                }
                if (dis < -1.5 * width)
                {
                    FieldList[i].transform.position -= new Vector3(3 * width, 0, 0);
                }
            }
        }
        
    }
    
    public int getCurFieldIndex()
    {
        Vector2 mainPos = Camera.main.transform.position;
        for (int i = 0; i < FieldList.Count; i++)
        {
            Vector2 fieldPos = FieldList[i].transform.position;
            float dis = mainPos.x - fieldPos.x;
            
            dis = Mathf.Abs(dis);
            if (dis <= 0.5 * width)
                return i;
        }
        return -1;
    }
    
    IEnumerator OnMouseDown()
    {
        Vector3 LastPosition = Input.mousePosition;
        
        Vector3 leftDownPosition = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
        Vector3 rightUpPosition = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
        
        worldWidth = rightUpPosition.x - leftDownPosition.x;

        int firstFieldIndex = getCurFieldIndex();
        float dx = 0;
        while (Input.GetMouseButton(0)) 
        {
            Vector3 CurPosition = Input.mousePosition;
            dx = CurPosition.x - LastPosition.x;
            // Converts the pointer's screen movement to world units and inverts it, so dragging
            // right moves the camera left and the field follows the finger.
            Move(- dx / Screen.width * worldWidth);
            LastPosition = CurPosition;
            yield return new WaitForFixedUpdate();
        }
        
        int curFieldIndex = getCurFieldIndex();
        // This is the offset the camera must travel to line up with the current copy, measured
        // relative to the template's x. The loop below covers it in 30 equal steps.
        dx = FieldList[curFieldIndex].transform.position.x - Template.transform.position.x - Camera.main.transform.position.x;
        
        

        if (curFieldIndex != firstFieldIndex)
        {
            for (int i = 0; i < 30; i++)
            {
                Move(dx / 30);
                yield return new WaitForFixedUpdate();
            }
        }
    }
    
    void OnDrag()
    {
        StartCoroutine(OnMouseDown());
    }
}
