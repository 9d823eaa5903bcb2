/*
 * Moves fish along a chain of cubic Bézier segments set by scene control points, or only draws the
 * chain in debug mode. Start wraps the object, or each child of a swarm, in a MoveInfo, registers
 * it with ResourcesManager and mirrors the joint handles. FixedUpdate waits the curve's delay,
 * then calls move for each fish whose own delay has passed. move advances t at the rate from
 * initMove, steps to the next segment when t passes 1, and after the last segment starts
 * WaitForReset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(LineRenderer))]
public class Bezier : MonoBehaviour
{
    /// <summary>
    /// Speed in world units per second for segment i; a segment without an entry keeps the
    /// MoveInfo's current speed.
    /// </summary>
    public float[] speedArray;			//贝塞尔曲线的速度
    public Transform[] controlPoints;	//控制点
    public LineRenderer lineRenderer;

    public GameObject moveGameObject;			//移动的物体
    public bool isDebug;                //调试模式用于观察曲线
    public float delay;

    private int SEGMENT_COUNT = 30;		//曲线分为30段 可以在这调整 获得不同的单位长度
    private int curveCount;				//控制点有多少段
    private int layerOrder;				//显示层级顺序
    private float startTime;
    private List<MoveInfo> moveInfoList = new List<MoveInfo>();

    private bool isStart;
    void Start()
    {
        startTime = Time.time;
        if (!lineRenderer)
        {
            lineRenderer = GetComponent<LineRenderer>();
        }
        lineRenderer.sortingLayerID = layerOrder;
        //添加游戏物体
        if (moveGameObject.tag == "fishSwarm")
        {
            foreach(Transform item in moveGameObject.transform)
            {
                moveInfoList.Add(new MoveInfo(item.gameObject, item.localPosition.x, item.localPosition.y));
            }
        }
        else
        {
            moveInfoList.Add(new MoveInfo(moveGameObject));
        }
        ResourcesManager.addMoveInfoList(moveInfoList);

        curveCount = controlPoints.Length / 3;				//曲线段数 3的倍数+1段 4个控制点为一段

        // Each joint's outgoing handle is mirrored from the incoming one through the joint, so the
        // direction doesn't jump between segments. Example with 7 points: i = 0 sets point 4 to
        // 2·p3 − p2; i = 1 reaches index 6, the last point, and is skipped.
        if (controlPoints.Length % 3 == 1)
        {
            //中间点对称
            for (int i = 0; i < curveCount; i++)
            {
                int index = i * 3 + 3;
                if ((index + 1) < controlPoints.Length)
                {
                    controlPoints[index + 1].position = 2 * controlPoints[index].position - controlPoints[index - 1].position;
                }
            }
        }
        else
        {
            Debug.LogError("控制点数量错误！应该为3n+1");
            // Only this component is removed; the MoveInfos were already registered above.
            Object bezier = GetComponent("Bezier");
            Destroy(bezier);
        }
    }
    void FixedUpdate()
    {
        if (isDebug)
        {
            DrawCurve();
        }
        else
        {
            if (isStart)
            {
                for (int i = 0; i < moveInfoList.Count; i++)
                {
                    MoveInfo moveInfo = moveInfoList[i];
                    if ((moveInfo.moveGameObject != null) && (moveInfo.moveGameObject.tag == "fish"))
                    {
                        if (Time.time - startTime > moveInfo.delay)
                        {
                            move(moveInfo);
                        }
                    }
                }
            }
            else
            {
                if (Time.time - startTime > delay)
                {
					// From here on, startTime is the moment each fish's own delay counts from.
					startTime = Time.time;
                    isStart = true;
                }
            }
        }
    }

    void DrawCurve()
    {
        // Vertices start at t = 1/SEGMENT_COUNT, so the first control point is not drawn. Example:
        // j = 1, i = 1 sets 31 vertices and writes index 30.
        for (int j = 0; j < curveCount; j++)
        {
            for (int i = 1; i <= SEGMENT_COUNT; i++)
            {
                float t = i / (float)SEGMENT_COUNT;
                Vector3 pixel = CalculateCubicBezierPoint(t, j);
                lineRenderer.SetVertexCount(j * SEGMENT_COUNT + i);
                lineRenderer.SetPosition(j * SEGMENT_COUNT + (i - 1), pixel);
            }
        }
    }

    /// <summary>
    /// Sums SEGMENT_COUNT straight chords per segment as an approximate length, measured in 2D so z
    /// is ignored.
    /// </summary>
    float CalculateCubicBezierLength()
    {
        float length = 0;
        Vector3 startPoint = Vector3.zero;
        if (controlPoints.Length > 0)
        {
            startPoint = controlPoints[0].position;
        }
        else
        {
            Debug.LogError("controlPoints.Length为0");
            return 0;
        }

        for (int j = 0; j < curveCount; j++)
        {
            for (int i = 1; i <= SEGMENT_COUNT; i++)
            {
                float t = i / (float)SEGMENT_COUNT;
                Vector3 pixel = CalculateCubicBezierPoint(t, j);
                length += Vector2.Distance(startPoint, pixel);
                startPoint = pixel;
            }
        }
        Debug.Log("length:" + length);
        return length;
    }

    /// <summary>
    /// Single-segment version of the chord sum; initMove uses it to turn a speed into a t rate.
    /// </summary>
    float CalculateCubicBezierLength(int curveIndex)
    {
        float length = 0;
        Vector3 startPoint = Vector3.zero;
        if (controlPoints.Length > curveIndex * 3)
        {
            startPoint = controlPoints[curveIndex * 3].position;
        }
        else
        {
            Debug.LogError("controlPoints.Length为0");
            return 0;
        }

        for (int i = 1; i <= SEGMENT_COUNT; i++)
        {
            float t = i / (float)SEGMENT_COUNT;
            Vector3 pixel = CalculateCubicBezierPoint(t, curveIndex);
            length += Vector2.Distance(startPoint, pixel);
            startPoint = pixel;
        }
        return length;
    }
    
     /// <summary>
     /// Closed-form arc length from 0 to t of the quadratic Bézier p0, p1, p2: (a, b) and (c, d)
     /// give the derivative 2(a, b)t + (c, d), so the squared speed is A·t² + B·t + C and Sabc is
     /// the speed at t.
     /// </summary>
     float BezierLength(float t, Vector2 p0, Vector2 p1, Vector2 p2) {
        float a = p0.x - 2 * p1.x + p2.x;
        float b = p0.y - 2 * p1.y + p2.y;
        float c = 2 * p1.x - 2 * p0.x;
        float d = 2 * p1.y - 2 * p0.y;

        float A = 4 * (a * a + b * b);
        float B = 4 * (a * c + b * d);
        float C = c * c + d * d;

        float Sabc = Mathf.Sqrt(C + t * (B + A * t));
        float First = 2 * A * t*Sabc + B*(Sabc - Mathf.Sqrt(C));
        float Second = Mathf.Log(B + 2 * Mathf.Sqrt(A)*Mathf.Sqrt(C));
        float Third = Mathf.Log(B + 2 * A * t + 2 * Mathf.Sqrt(A)*Sabc);
        float Numerator = 2 * Mathf.Sqrt(A) * First + (B * B - 4 * A * C) * (Second - Third);
        float Denominator = 8 * Mathf.Pow(A, 1.5f);
        
        return (Numerator) / (Denominator);
    }

    float BezierLength(int curveIndex) {
        int index = curveIndex * 3;
       return BezierLength(1f, controlPoints[index].position, controlPoints[index + 1].position, controlPoints[index + 3].position);
    }

    /// 贝塞尔曲线公式
    Vector3 CalculateCubicBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
    {
        // The weights (1−t)³, 3(1−t)²t, 3(1−t)t² and t³ sum to 1. Example: t = 0.5 gives 1/8, 3/8,
        // 3/8, 1/8; t = 0 returns p0 and t = 1 returns p3.
        float u = 1 - t;
        float tt = t * t;
        float uu = u * u;
        float uuu = uu * u;
        float ttt = tt * t;

        Vector3 p = uuu * p0; //first term 
        p += 3 * uu * t * p1; //second term 
        p += 3 * u * tt * p2; //third term 
        p += ttt * p3;        //fourth term 

        return p;
    }

    Vector3 CalculateCubicBezierPoint(float t, int curveIndex)
    {
        int index = curveIndex * 3;
        return CalculateCubicBezierPoint(t, controlPoints[index].position, controlPoints[index + 1].position, controlPoints[index + 2].position, controlPoints[index + 3].position);
    }

    //通过调整角度，使物体朝向跟随曲线走向
    Vector2 CalculateQuadraticBezierPoint(float t, Vector2 p1, Vector2 p2, Vector2 p3)
    {
        float u = 1 - t;
        float tt = t * t;
        float uu = u * u;

        Vector2 p = uu * p1;
        p += 2 * u * t * p2;
        p += tt * p3;

        return p;
    }

    /// <summary>
    /// One de Casteljau step: the quadratic points of p0..p2 and p1..p3 at t lie on the cubic's
    /// tangent at t, so the line between them gives its direction in degrees.
    /// </summary>
    float CalculateCubicBezierTangent(float t, int curveIndex)
    {
        int index = curveIndex * 3;
        Vector2 p0 = controlPoints[index].position;
        Vector2 p1 = controlPoints[index + 1].position;
        Vector2 p2 = controlPoints[index + 2].position;
        Vector2 p3 = controlPoints[index + 3].position;

        Vector2 tangentPoint1 = CalculateQuadraticBezierPoint(t, p0, p1, p2);
        Vector2 tangentPoint2 = CalculateQuadraticBezierPoint(t, p1, p2, p3);
        return Mathf.Atan2(tangentPoint2.y - tangentPoint1.y, tangentPoint2.x - tangentPoint1.x) * Mathf.Rad2Deg;
    }

    void initMove(MoveInfo moveInfo)
    {
        if (moveInfo.moveCurveIndex < curveCount)
        {
            if (moveInfo.moveCurveIndex < speedArray.Length)
            {
                moveInfo.speed = speedArray[moveInfo.moveCurveIndex];
            }
            float curveLength = CalculateCubicBezierLength(moveInfo.moveCurveIndex);
            // t runs from 0 to 1 over the segment. Example: 6 units at speed 2 take 3 s, so t
            // grows by 1/3 per second.
            float time = curveLength / moveInfo.speed;
            moveInfo.addTPerSecond = 1 / time;
            moveInfo.lastTime = Time.time;
            moveInfo.t = 0;
        }
    }

    void move(MoveInfo moveInfo)
    {
        if (moveInfo.moveCurveIndex < curveCount)
        {
            // A negative rate marks a new or reset MoveInfo, so the segment is set up first.
            if (moveInfo.addTPerSecond < 0)
            {
                initMove(moveInfo);
            }
            float curTime = Time.time;
            float time = curTime - moveInfo.lastTime;
            moveInfo.lastTime = curTime;
            moveInfo.t += moveInfo.addTPerSecond * time;
            float t = moveInfo.t;
            if (t <= 1)
            {
                if (moveInfo.moveGameObject != null)
                {
                    moveInfo.moveGameObject.transform.position = CalculateCubicBezierPoint(t, moveInfo.moveCurveIndex) + new Vector3(0, moveInfo.dy, moveInfo.moveGameObject.transform.position.z);
                    moveInfo.moveGameObject.transform.eulerAngles = new Vector3(0, 0, CalculateCubicBezierTangent(t, moveInfo.moveCurveIndex) + 180);
                }
            }
            else
            {
                // The part of t beyond 1 is dropped: the next segment restarts at t = 0 and the
                // fish isn't moved this step.
                moveInfo.moveCurveIndex++;
                initMove(moveInfo);
            }
        }
        else if (moveInfo.addTPerSecond >= 0)
        {
            // The reset starts once when the path ends: the negative rate marks it as started until
            // Reset sets up the path again.
            moveInfo.addTPerSecond = -1;
            StartCoroutine(WaitForReset(moveInfo));
        }
    }

    IEnumerator WaitForReset(MoveInfo moveInfo)
    {
        moveInfo.moveGameObject.SetActive(false);
        yield return new WaitForSeconds(10);
        // startTime is shared by every MoveInfo of this curve, so each fish's delay check in
        // FixedUpdate counts again from now.
        startTime = Time.time;
        if ((moveInfo.moveGameObject != null) && (moveInfo.moveGameObject.tag == "fish"))
        {
            moveInfo.Reset();
        }
    }
}
