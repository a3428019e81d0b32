/*
 * Moves a horizontal scroll strip at a speed set from outside and recycles its elements so the
 * strip appears endless. GetNowElement maps the scrollbar value to the element under the pointer.
 */
using UnityEngine;
using UnityEngine.UI;

public class RouletteScroll : MonoBehaviour
{
	[SerializeField]
	private ScrollRect scroll;

	[SerializeField]
	private RouletteElement[] scrollElements;

	private int nowFirstElement;

	private float speed;

	[SerializeField]
	private float roulleteValueeee = 0.362f;

	public float Speed
	{
		set
		{
			this.speed = value;
		}
	}

	public void Update()
	{
		this.scroll.horizontalScrollbar.value += this.speed * Time.deltaTime;
		// The scrollbar value clamps at 1. On reaching it, a third of the elements move to the
		// back and the value jumps to 0.5. With 18 elements, nowFirstElement goes 0, 6, 12 and
		// then wraps to 0.
		if (this.scroll.horizontalScrollbar.value == 1f)
		{
			for (int i = 0; i < this.scrollElements.Length / 3; i++)
			{
				this.scrollElements[this.nowFirstElement].transform.SetAsLastSibling();
				this.nowFirstElement++;
			}
			this.scroll.horizontalScrollbar.value = 0.5f;
			if (this.nowFirstElement >= this.scrollElements.Length)
			{
				this.nowFirstElement = 0;
			}
		}
	}

	public RouletteElement GetNowElement()
	{
		int nowIndex = this.GetNowIndex();
		Debug.Log(nowIndex);
		if (nowIndex == -1)
		{
			return null;
		}
		return this.scrollElements[nowIndex];
	}

	public int GetNowIndex()
	{
		float value = this.scroll.horizontalScrollbar.value;
		for (int i = 0; i < this.scrollElements.Length; i++)
		{
			// Slot i spans (0.03+0.09i, 0.093+0.09i), and values in the gaps return -1. The base
			// of 3, 9 or 15 follows nowFirstElement; for example, value 0.5 is slot 5, which gives
			// element 8 when nowFirstElement is below 6.
			if (0.03f + i * 0.09f < value && value < 0.093f + i * 0.09f)
			{
				if (this.nowFirstElement < 6)
				{
					return 3 + i;
				}
				if (this.nowFirstElement < 12)
				{
					return (9 + i <= this.scrollElements.Length - 1) ? (9 + i) : (9 + i - this.scrollElements.Length);
				}
				return (15 + i <= this.scrollElements.Length - 1) ? (15 + i) : (15 + i - this.scrollElements.Length);
			}
		}
		return -1;
	}
}
