/*
 * Moves a fired bullet along its local up axis each physics step, reflecting it off the screen
 * edge up to Config.bulletBounceTimes times before destroying it. On touching a fish it rolls a
 * catch chance from its bullet id, a rate and the fish's score, calls Catch with the owner's Gold,
 * and swaps itself for a smoke effect. setIsAI must run before Start for the AI rates to be
 * chosen.
 */
using UnityEngine;
using FishGame;

public class Bullet : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public Animator animator;

    bool isAI;
    bool isMove;
    int bulletBounceTimes;
    int bulletId = -1;
    float rate = 1.5f;
    Gold gold;
    void Start()
    {
        if (isAI)
        {
            if (Config.gameMultiple < 5)
            {
                rate = 1.5f;
            }
            else
            {
                rate = 1.2f;
            }
        }
        else
        {
            if (Config.gameMultiple < 5)
            {
                rate = 1.4f;
            }
            else
            {
                rate = 0.95f;
            }
        }
    }

    void FixedUpdate()
    {
        if (isMove)
        {
            if (Util.isInScreen(transform.position))
            {
                transform.Translate(new Vector3(0, 0.08f, 0));
            }
            else
            {
                if (bulletBounceTimes < Config.bulletBounceTimes)
                {
                    bulletBounce();
                    bulletBounceTimes++;
                }
                else
                {
                    Destroy(gameObject);
                }
            }
        }
    }

    void bulletBounce()
    {
        float normalAngle = Util.bulletBounceNormalAngle(transform.position);
        // The reversed heading θ = z + 180 is reflected about the normal angle n as 2n − θ.
        // Example: n = 90 and z = 30 give 180 − 210 = −30.
        transform.eulerAngles = new Vector3(0, 0, 2 * normalAngle - (180 + transform.eulerAngles.z));
        transform.position = Util.bulletBounce(transform.position);
    }

    public void move(float angle)
    {
        // The heading comes from the transform's current rotation, since FixedUpdate translates in
        // local space.
        isMove = true;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        switch (other.tag)
        {
            case "fish":
                Fish fish = other.gameObject.GetComponent<Fish>();
                if (fish != null)
                {
                    int score = fish.score;
                    // Float Random.Range includes both ends, so the catch chance is about p /
                    // score, and a fish whose score is at most p is always caught. Example: bullet
                    // id 2 at rate 1.4 gives p = 4.2, so a score-50 fish is caught about 8% of the
                    // time.
                    float random = Random.Range(0f, score);
                    float p = (bulletId + 1) * rate;
                    if (random <= p)
                    {
                        fish.Catch(isAI, gold);
                    }
                }
                hitFish();break;
            case "bg": break;
        }
    }
    //子弹撞击鱼群时的特效
    void hitFish()
    {
        // A copy of the smoke prefab matching the bullet id plays where the bullet hit; with no
        // such prefab the bullet keeps flying.
        Smoke smoke = getBulletSmokeById(bulletId);
        if (smoke != null)
        {
            smoke.transform.position = transform.position + new Vector3(0, 0.24f, 0);
            smoke.gameObject.SetActive(true);
            isMove = false;
            Destroy(gameObject);
        }
        else
        {
            Debug.Log("smoke==null");
        }
    }

    void setBulletImage(int index)
    {
        if (index < ResourcesManager.instance.bulletList.Count)
        {
            Texture2D image = ResourcesManager.instance.bulletList[index];
            Sprite sprite = Sprite.Create(image, new Rect(0, 0, image.width, image.height), new Vector2(0.5f, 0.5f));
            spriteRenderer.sprite = sprite;
            animator.enabled = false;
        }
    }

    Smoke getBulletSmokeById(int id)
    {
        if (id < ResourcesManager.instance.smokeList.Count)
        {
            return Instantiate(ResourcesManager.instance.smokeList[id]);
        }
        return null;
    }

    public void setBulletId(int id)
    {
        if (id != bulletId)
        {
            // The last id in bulletList keeps the prefab's own animated look instead of a static
            // sprite; repeating the current id does nothing.
            if (id != ResourcesManager.instance.bulletList.Count - 1)
            {
                setBulletImage(id);
            }
            bulletId = id;
        }
    }

    public void setIsAI(bool isAI)
    {
        this.isAI = isAI;
    }

    public void setGold(Gold gold)
    {
        this.gold = gold;
    }

    public Gold getGold()
    {
        return gold;
    }
}
