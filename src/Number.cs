/*
 * Shows a score as digit sprites that rise for 60 physics steps and then destroy themselves; Awake
 * caches the renderers that setNum fills.
 */
using UnityEngine;
using System.Collections.Generic;

public class Number : MonoBehaviour
{
    public Sprite[] numberSprite;
    public GameObject[] numberGameObject;
    private SpriteRenderer[] numberSpriteRenderer;

    void Awake()
    {
        int num = numberGameObject.Length;
        numberSpriteRenderer = new SpriteRenderer[num];
        for (int i = 0; i < num; i++)
        {
            numberSpriteRenderer[i] = numberGameObject[i].GetComponent<SpriteRenderer>();
        }
    }

    private int stepCount;
    void FixedUpdate()
    {
        if (stepCount < 60)
        {
            // Sixty steps of 0.015 lift the number 0.9 units.
            transform.Translate(0f, 0.015f, 0);
        }
        else
        {
            Destroy(gameObject);
        }
        stepCount++;
    }

    public void setNum(int score)
    {
        // Digits are collected least significant first, then written in reverse so renderer 0 gets
        // the leading digit. Example: 305 gives [5, 0, 3], placing 3, 0, 5 in renderers 0, 1, 2; a
        // score of 0 shows a single 0.
        List<int> numList = new List<int>();
        for (int i = 0; i < 12; i++)
        {
            int num = score / Pow(10, i);
            if (num > 0)
            {
                numList.Add(num % 10);
            }
            else if (i == 0)
            {
                numList.Add(0);
                break;
            }
            else
            {
                break;
            }
        }
        for (int i = 0; i < numList.Count; i++)
        {
            setSprite(numList.Count - 1 - i, numList[i]);
        }
        for (int i = numList.Count; i < numberSpriteRenderer.Length; i++)
        {
            numberGameObject[i].SetActive(false);
        }
    }

    void setSprite(int numberSpriteRendererIndex, int numberSpriteIndex)
    {
        if ((numberSpriteRendererIndex < numberSpriteRenderer.Length) && numberSpriteIndex < numberSprite.Length)
        {
            numberSpriteRenderer[numberSpriteRendererIndex].sprite = numberSprite[numberSpriteIndex];
        }
        else
        {
            Debug.Log("下标越界");
        }
    }

    /// <summary>
    /// Integer power by repeated multiplication; b = 0 gives 1.
    /// </summary>
    int Pow(int a, int b)
    {
        int result = 1;
        for (int i = 0; i < b; i++)
        {
            result *= a;
        }
        return result;
    }
}
