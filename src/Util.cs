/*
 * Converts between screen and world through the main camera and tests points against the visible
 * world rectangle. It also reflects bullets off the screen edges. Every call recomputes the edges
 * from the current screen size.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 渔场工具类，提供鱼相关的一些方法
/// </summary>
public class Util
{

    public Util()
	{
        
	}

    public static bool isInScreen(Vector3 position) {
        Vector3 minWorldPoint = Camera.main.ScreenToWorldPoint(Vector3.zero);
        Vector3 maxWorldPoint = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));

        // The rectangle is built from the world positions of the bottom-left and top-right screen
        // corners, and only x and y are tested.
        Rect rect = new Rect(minWorldPoint.x, minWorldPoint.y, maxWorldPoint.x - minWorldPoint.x, maxWorldPoint.y - minWorldPoint.y);
        return rect.Contains(position);
    }

    public static Vector3 bulletBounce(Vector3 position)
    {
        Vector3 minWorldPoint = Camera.main.ScreenToWorldPoint(Vector3.zero);
        Vector3 maxWorldPoint = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));

        float minX = minWorldPoint.x;
        float maxX = maxWorldPoint.x;
        float maxY = maxWorldPoint.y;
        float minY = minWorldPoint.y;

        float x = position.x;
        float y = position.y;

        // Positions outside are mirrored across the crossed edge. With minX = -5, x = -5.3 becomes
        // -4.7. Both axes are checked, so a corner reflects on both.
        if (x < minX)
        {
            x = 2 * minX - x;
        }

        if (x > maxX)
        {
            x = 2 * maxX - x;
        }

        if (y < minY)
        {
            y = 2 * minY - y;
        }

        if (y > maxY)
        {
            y = 2 * maxY - y;
        }


        // z is always reset to 0.
        return new Vector3(x, y, 0);
    }

    public static Vector3 ScreenToWorldPoint(Vector3 position) {
        return Camera.main.ScreenToWorldPoint(position);
    }

    public static Vector3 WorldToScreenPoint(Vector3 position)
    {
        return Camera.main.WorldToScreenPoint(position);
    }

    public static float bulletBounceNormalAngle(Vector3 position)
    {
        Vector3 minWorldPoint = Camera.main.ScreenToWorldPoint(Vector3.zero);
        Vector3 maxWorldPoint = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));

        float minX = minWorldPoint.x;
        float maxX = maxWorldPoint.x;
        float maxY = maxWorldPoint.y;
        float minY = minWorldPoint.y;

        float normalAngle = 0;

        float x = position.x;
        float y = position.y;


        // Later checks overwrite earlier ones, so at a corner the side edge's angle wins. A point
        // inside returns 0, the same as the bottom edge.
        if (y > maxY)
        {
            normalAngle = 180;
        }

        if (y < minY)
        {
            normalAngle = 0;
        }

        if (x < minX)
        {
            normalAngle = 270;
        }

        if (x > maxX)
        {
            normalAngle = 90;
        }


        return normalAngle;
    }
}
