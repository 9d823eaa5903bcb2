using UnityEngine;

public class MoveInfo
{
    /// <summary>
    /// 游戏物体
    /// </summary>
    public GameObject moveGameObject;
    /// <summary>
    /// 当前曲线序号
    /// </summary>
    public int moveCurveIndex;
    /// <summary>
    /// 每秒的T
    /// </summary>
    public float addTPerSecond = -1;
    /// <summary>
    /// 当前时间
    /// </summary>
    public float lastTime = -1;
    /// <summary>
    /// 当前T
    /// </summary>
    public float t;
    /// <summary>
    /// 速度
    /// </summary>
    public float speed = 1;
    /// <summary>
    /// 延迟，与x值有关
    /// </summary>
    public float delay;
    /// <summary>
    /// 鱼想y值偏移量
    /// </summary>
    public float dy;

    /// <summary>
    /// Copied once at construction, after Fish.Awake has worked it out from the name.
    /// </summary>
    public float score = 1;

    public MoveInfo(GameObject moveGameObject)
    {
        this.moveGameObject = moveGameObject;
        score = moveGameObject.GetComponent<Fish>().score;
    }

    public MoveInfo(GameObject moveGameObject, float dx, float dy)
    {
        this.moveGameObject = moveGameObject;
        score = moveGameObject.GetComponent<Fish>().score;
        // Swarm members farther along x start later. Because speed is still 1 here, the delay
        // equals dx.
        this.delay = dx / speed;
        this.dy = dy;
    }

    public void changeSpeed(float speed)
    {
        // Rescales the current rate so a speed change does not jump t.
        this.addTPerSecond = addTPerSecond * speed / this.speed;
        this.speed = speed;
    }

    public void Reset()
    {
        lastTime = -1;
        moveCurveIndex = 0;
        speed = 1;
        t = 0;
        addTPerSecond = -1;
        //延迟在Idle动画加载完毕之后出来
        moveGameObject.transform.position = new Vector3(-1000, -1000, 0);
        moveGameObject.SetActive(true);
    }
}
