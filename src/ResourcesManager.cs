/*
 * Acts as the scene's shared store: Awake sets the static instance, loads net prefabs and bullet
 * textures from Resources, and picks a random background. Bezier adds every moving fish to
 * moveInfoList, and AI weapons scan it for targets.
 */
using UnityEngine;
using System.Collections.Generic;
using FishGame;

public class ResourcesManager : MonoBehaviour
{
    public List<GameObject> netList = new List<GameObject>();
    public List<Texture2D> bulletList = new List<Texture2D>();
    public List<Smoke> smokeList = new List<Smoke>();
    public Bullet bullet;
    public Number number;

    public SpriteRenderer background;
    public Sprite[] backgrounds;
    public MoveGold moveGold;

    public List<MoveInfo> moveInfoList = new List<MoveInfo>();

    public static ResourcesManager instance;

    bool isLoadPrefabs = false;
    bool isLoadImages = false;

    void Awake()
    {
        // smokeList keeps its inspector entries, which Bullet indexes by bullet id.
        netList.Clear();
        bulletList.Clear();
        moveInfoList.Clear();
        instance = this;
        LoadPrefabs();
        LoadImages();
        if (backgrounds.Length > 0)
        {
            background.sprite = backgrounds[Random.Range(0, backgrounds.Length)];
        }
    }

    void LoadPrefabs()
    {
        if (!isLoadPrefabs)
        {
            // Missing prefabs are logged and skipped, so later entries shift down and netList can
            // hold fewer than 11; AIWenpon clamps its grade to this count.
            for (int i = 1; i <= 11; i++)
            {
                GameObject objPrefab = (GameObject)Resources.Load("Prefabs/net_" + i);
                if (objPrefab != null)
                {
                    netList.Add(objPrefab);
                }
                else
                {
                    Debug.LogError("objPrefab == null");
                }
            }
            isLoadPrefabs = true;
        }
    }

    void LoadImages()
    {
        if (!isLoadImages)
        {
            for (int i = 1; i <= 11; i++)
            {
                // The path is "bullet0" plus the number, so 10 and 11 load "bullet010" and
                // "bullet011".
                Texture2D image = (Texture2D)Resources.Load("Images/bullet0" + i);
                if (image != null)
                {
                    bulletList.Add(image);
                }
                else
                {
                    Debug.LogError("image == null");
                }
            }
            isLoadImages = true;
        }
    }

    /// <summary>
    /// Needs instance to be set, which Awake does before any Start runs.
    /// </summary>
    public static void addMoveInfoList(List<MoveInfo> moveInfoList)
    {
        for (int i = 0; i < moveInfoList.Count; i++)
        {
            instance.moveInfoList.Add(moveInfoList[i]);
        }
    }
}
