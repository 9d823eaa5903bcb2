/*
 * Builds a grid of button cells by cloning a child named Template, one clone for each entry
 * reported by getButtonSpriteLength. It keeps each button's image in step with a sprite store that
 * subclasses supply through getButtonSprite and setButtonSprite. Subclasses fill a slot with
 * UpdateImage(sprite, position) or clear it with RemoveImage, which restores the template's
 * sprite. OnClickButtons attaches a callback that receives each cell's index.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 网格系统基类
/// </summary>
public class GridSystem : MonoBehaviour {

	private Cell Template;
	protected Cell[] cellArray;
	protected Sprite TemplateSprite;

    

	public delegate void EachClick(int index);

	public void Awake () {
		Template = transform.Find("Template").GetComponent<Cell>();
		// The template's own sprite is kept as the empty look that RemoveImage restores.
		TemplateSprite = Template.button.image.sprite;
		cellArray = new Cell[this.getButtonSpriteLength()];
		for (int i = 0; i < this.getButtonSpriteLength(); i++)
		{
			var newCell = Instantiate<Cell>(Template);
			int j = i;
			cellArray[j] = newCell;
			var trans = newCell.button.transform;
			Sprite sprite = this.getButtonSprite(j);
			UpdateImage(j);

			if (sprite != null)
			{
				trans.name = sprite.name;
			}
			else
			{
				trans.name = "" + j;
			}

			// Each clone is placed under the template's parent, at its position and with unit
			// scale, and is then activated.
			trans.SetParent(Template.transform.parent);
			trans.localScale = Vector3.one;
			trans.position = Template.transform.position;
			trans.gameObject.SetActive(true);
		}
    }

	public void Start()
	{

	}

	/// <summary>
	/// 更改单元格图片
	/// </summary>
	/// <param name="sprite">Sprite.</param>
	/// <param name="position">Position.</param>
	protected void UpdateImage(Sprite sprite, int position)
	{
		this.setButtonSprite(position, sprite);
		UpdateImage(position);
    }

	/// <summary>
	/// 更新图片
	/// </summary>
	/// <param name="position">Position.</param>
	private void UpdateImage(int position)
	{
		if (position >= 0 && position < cellArray.Length)
		{
			Sprite sprite = getButtonSprite(position);
			var cell = cellArray[position];
			// A null sprite leaves the current image as it is.
			if (sprite != null)
			{
				cell.button.image.sprite = sprite;
			}
		}
		else
		{
			Debug.Log("下标越界");
		}
    }

	/// <summary>
	/// 移除图片
	/// </summary>
	/// <param name="position">Position.</param>
	protected void RemoveImage(int position)
	{
		if (position >= 0 && position < cellArray.Length)
		{
			Sprite sprite = getButtonSprite(position);
			var cell = cellArray[position];
			// Only a slot that still has a sprite is reset, so clearing an empty slot does
			// nothing.
			if (sprite != null)
			{
				cell.button.image.sprite = TemplateSprite;
				setButtonSprite(position, null);
			}
		}
		else
		{
			Debug.Log("下标越界");
		}
	}

	/// <summary>
	/// 绑定所有按钮事件
	/// </summary>
	public void OnClickButtons(EachClick eachClick)
	{
		for (int i = 0; i < this.cellArray.Length; i++)
		{
			// Copying i gives each listener its own index; capturing i itself would make every
			// button report cellArray.Length.
			int index = i;
            

			this.cellArray[index].button.onClick.AddListener(() =>
			{
				if (eachClick != null)
				{
					eachClick(index);
				}
			});

		}
	}

	public virtual Sprite getButtonSprite(int index, Sprite defaultSprite = null)
    {
		return null;
    }

	public virtual void setButtonSprite(int index, Sprite sprite)
	{

	}

	public virtual int getButtonSpriteLength()
	{
		return 0;
	}

	public void OnClose()
	{
		transform.parent.gameObject.SetActive(false);
	}
}
