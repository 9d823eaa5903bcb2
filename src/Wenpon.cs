/*
 * A fishing-game cannon. Each cannon registers its position in a shared static list through
 * AwakeInit. Init then moves each one to a random remaining slot, places its gold display and
 * builds the barrel for its grade. Aiming turns a click into a radian angle for setWenponRotation.
 * Shooting spends gold and spawns a bullet along the barrel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 渔场大炮类
/// </summary>
public class Wenpon : MonoBehaviour {

	public FishGame.Gold gold;

    //动画，此动画持有父节点
    Animator animator;
    //默认炮编号
    const int defaultWenponGrade = 1;
    //当前炮编号
    int wenponGrade = defaultWenponGrade;
    //炮对象，包含子节点动画对象
    GameObject wenponGameObject;

    bool isAI = false;

    /// <summary>
    /// Shared across all cannons: every AwakeInit must run before any Init, because each Init
    /// consumes one entry.
    /// </summary>
    public static List<Vector3> wenponPositionList = new List<Vector3>();

    public void AwakeInit()
    {
        wenponPositionList.Add(transform.position);
    }

    public void Init() {
        positionRandom();
        setGoldPosition();
        setWenponGrade(wenponGrade);
    }
    //从列表中随机选择一个位置坐标，并删除此位置
    void positionRandom() {

        // An empty list makes the index read throw. Removal is by value, so equal positions remove
        // the first match.
        int positionIndex = Random.Range(0, wenponPositionList.Count);
        Vector3 position = wenponPositionList[positionIndex];
        transform.position = position;
        wenponPositionList.Remove(position);

    }

    public void setWenponRotation(float radAngle) {
		// The angle comes in radians, and Rad2Deg turns it into degrees. The -90 is because the
		// barrel points along local +y, so a pi/2 shot becomes 0 degrees.
		transform.eulerAngles = new Vector3 (0, 0, radAngle*Mathf.Rad2Deg - 90);
    }
    //播放发射动画
    public void Play() {
        if (animator != null)
        {
            animator.SetTrigger("isPlay");
        }
        else {
            Debug.LogError("animator == null");
        }
    }

    public void shootBullet() {
		// Cost is grade times the game multiple, so grade 2 with multiple 10 costs 20. When the
		// charge fails, no bullet is made.
		if (gold.changeGold (-wenponGrade*FishGame.Config.gameMultiple) == false) {
			return;
		}
        //创建子弹
        Bullet bullet = Instantiate(ResourcesManager.instance.bullet);
        //设置角度
        bullet.transform.position = transform.TransformPoint(new Vector3(0, 0.65f, 0));
        float angle = transform.eulerAngles.z;
        bullet.transform.eulerAngles = new Vector3(0, 0, angle);
        // Adding 90 turns the cannon's z rotation back into a heading measured from +x.
        bullet.move(angle+90);
        //bullet渔网相关设置
        bullet.setBulletId(wenponGrade - 1);
        bullet.setIsAI(isAI);
		bullet.setGold (gold);
        //显示子弹
        bullet.gameObject.SetActive(true);
    }

    //当前等级加一
    public void upGrade() {
        // Cycles through the grades. With 3 nets: 1, 2, 3, then back to 1.
        if (wenponGrade < ResourcesManager.instance.netList.Count) {
            wenponGrade++;
        }
        else
        {
            wenponGrade = 1;
        }
        setWenponGrade(wenponGrade);
    }

    //设置当前等级，等级从1开始
    public void setWenponGrade(int grade) {

        wenponGrade = grade;
        int index = grade - 1;

        // An out-of-range grade is still stored, but the barrel and animator keep the previous
        // grade's objects.
        if (index < ResourcesManager.instance.netList.Count)
        {

            if (wenponGameObject != null)
            {
                Destroy(wenponGameObject);
            }
            wenponGameObject = Instantiate(ResourcesManager.instance.netList[index]);
            //设置当前父节点
            wenponGameObject.transform.SetParent(transform);
            wenponGameObject.transform.localPosition = new Vector3(0, 0.1f, 0);
            wenponGameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
            //获取动画组件
            animator = wenponGameObject.GetComponent<Animator> ();
        }
        else
        {
            Debug.Log("下标越界index:" + index);
        }
    }

    public float calAngle(Vector2 clickPointInWorld) {
		
        Vector3 position2 = transform.position;
        //求偏移量
        Vector2 delta = clickPointInWorld - new Vector2(position2.x, position2.y);
        //求角度
        float angle = Mathf.Atan2(delta.y, delta.x);

        return angle;
    }

	public void setGoldPosition() {
		// Scales screen pixels into canvas units by CanvasY over the screen height. The display
		// then sits 100 units right of the cannon at a fixed height of 20.
		Vector3 position = Util.WorldToScreenPoint (transform.position) * FishGame.Config.CanvasY / Screen.height;
		gold.getGoldRectTransform ().anchoredPosition = new Vector2(position.x+100, 20);
	}


    public void setIsAI(bool isAI) {
        this.isAI = isAI;
    }
}
