/*
 * Handles the player's weapon: a click within 0.3 world units of the weapon upgrades it, and any
 * other click aims at the click point and fires.
 */
using UnityEngine;
using FishGame;

public class PlayerWenpon : Wenpon 
{
    void Awake()
    {
        AwakeInit();
    }

    // Use this for initialization
    void Start()
    {
        Init();
    }

    // Update is called once per frame
    void Update()
    {
        if (MyInput.GetMouseButtonDown(0))
        {
            // The distance is measured in 2D, so the camera's z doesn't affect it.
            if (Vector2.Distance(getMousePositionInWorld(), transform.position) < 0.3)
            {
                upGrade();
            }
            else
            {
                setWenponRotation(calAngle());
                Play();
                shootBullet();
                Sound.instance.Play(Sound.soundName.fire);
            }
        }
    }

    float calAngle()
    {
        return calAngle(getMousePositionInWorld());
    }

    Vector3 getMousePositionInWorld()
    {
        return Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
}
