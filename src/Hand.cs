/*
 * Drives a draggable hand icon over the farm. Once a second it shows itself only while the ground
 * nearest the camera has a mature item. While dragged, it follows the pointer and calls
 * OnClickButton with UIMgr.instance.icon on each object tagged Cell under it. Beginning a drag
 * pauses the tween, stops the repeating check and clears MoveScene.isMove so the camera does not
 * scroll. Ending the drag restores the start position, the tween, the camera flag and the check.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 实现的思路是由拖拽的手，拖到的物品，作为点击物品的keyword，代用物品的点击方法
/// </summary>
public class Hand : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler{

    Image image;
    Vector3 InitPosition;
    TweenPosition tp;
    void Awake()
    {
        InitPosition = transform.localPosition;
        image = transform.GetComponent<Image>();
        tp = transform.GetComponent<TweenPosition>();
        InvokeRepeating("Show", 0, 1);
    }
    
    /// <summary>
    /// Raises the begin drag event.
    /// 开始拖拽时的回调
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnBeginDrag(PointerEventData eventData)
    {
        // Turning off raycasting on the hand's own image lets pointerCurrentRaycast report the
        // object underneath instead of the hand.
        image.raycastTarget = false;
        tp.Pause();
        MoveScene.isMove = false;
        CancelInvoke();
    }
    
    /// <summary>
    /// Raises the drag event.
    /// 正在拖拽时的回调
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnDrag(PointerEventData eventData)
    {
        //跟随鼠标
        Vector3 v = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        transform.position = new Vector3(v.x, v.y, transform.position.z);
        
        //如果正在选取
        {
            GameObject gObject = eventData.pointerCurrentRaycast.gameObject;

            // This runs on every drag event, so an item is clicked again for each event while the
            // pointer stays over it.
            if (gObject != null && gObject.tag == "Cell")
            {
                GroundItem item = gObject.GetComponent<GroundItem>();
                
                //将点击效果作用到点到的物品
                item.OnClickButton(UIMgr.instance.icon);
            }
        }

    }
    
    /// <summary>
    /// Raises the end drag event.
    /// 结束拖拽时的回调
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnEndDrag(PointerEventData eventData)
    {
        image.raycastTarget = true;
        transform.localPosition = InitPosition;
        tp.Play();
        MoveScene.isMove = true;
        InvokeRepeating("Show", 0, 1);
    }
    
    void Show()
    {
        Ground ground = getNearestGround();
        
        // The loop returns at the first mature item, so one is enough to show the hand; only when
        // none is mature is it hidden.
        for (int i = 0; i < ground.groundItemList.Count; i++)
        {
            if (ground.groundItemList[i].isMature())
            {
                gameObject.SetActive(true);
                return;
            } 
        }
        
        gameObject.SetActive(false);
    }
    
    Ground getNearestGround()
    {
        // Starting bound for the search; a Ground farther than 100000 units from the camera is
        // never picked.
        float MinDis = 100000;
        GameObject minObj = null;
        GameObject[] gObjectList = GameObject.FindGameObjectsWithTag("Ground");
        
        if (gObjectList.Length > 0)
        {
            for (int i = 0; i < gObjectList.Length; i++)
            {
                float dis = Vector3.Distance(gObjectList[i].transform.position, Camera.main.transform.position);
                if (dis < MinDis)
                {
                    MinDis = dis;
                    minObj = gObjectList[i];
                }
            }
        }
        else
        {
            Debug.LogError("error");
        }
        return minObj.GetComponent<Ground>();
    }
}
