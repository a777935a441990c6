// Stand-in for the Unity UI Extensions library that the sample scripts build on: scroll views that
// make one cell per item from a cell template, menus that show and hide, a cooldown button, a soft
// mask, a paged snap view and a radial slider. Nothing is drawn or animated.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions
{
	public class FancyScrollViewNullContext { }

	public class FancyScrollView<TData, TContext> : MonoBehaviour where TContext : class
	{
		[SerializeField] protected GameObject cellBase;
		protected List<TData> cellData = new List<TData>();
		protected TContext context;
		private float position;
		public readonly List<FancyScrollViewCell<TData, TContext>> cells = new List<FancyScrollViewCell<TData, TContext>>();

		/// <summary>The cell template stays hidden; its copies show the items.</summary>
		protected void Awake() => cellBase.SetActive(false);

		protected void SetContext(TContext context) => this.context = context;

		protected void UpdateContents()
		{
			for (int i = cells.Count; i < cellData.Count; i++)
				cells.Add(Instantiate(cellBase, transform).GetComponent<FancyScrollViewCell<TData, TContext>>());
			for (int i = 0; i < cells.Count; i++)
			{
				FancyScrollViewCell<TData, TContext> cell = cells[i];
				cell.gameObject.SetActive(i < cellData.Count);
				if (i >= cellData.Count) continue;
				cell.DataIndex = i;
				cell.SetContext(context);
				cell.UpdateContent(cellData[i]);
			}
			UpdatePosition(position);
		}

		/// <summary>Each cell's position is its distance from the scroll position, in items.</summary>
		protected void UpdatePosition(float position)
		{
			this.position = position;
			foreach (FancyScrollViewCell<TData, TContext> cell in cells) cell.UpdatePosition(cell.DataIndex - position);
		}
	}

	public class FancyScrollView<TData> : FancyScrollView<TData, FancyScrollViewNullContext> { }

	public class FancyScrollViewCell<TData, TContext> : MonoBehaviour where TContext : class
	{
		public int DataIndex { get; set; }
		public TData Data { get; private set; }
		protected TContext Context { get; private set; }

		public void SetContext(TContext context) => Context = context;
		public virtual void UpdateContent(TData itemData) => Data = itemData;
		public virtual void UpdatePosition(float position) => transform.localPosition = new Vector3(0, -position);
	}

	public class ScrollPositionController : MonoBehaviour
	{
		public UnityEvent<float> OnUpdatePosition = new UnityEvent<float>();
		public int DataCount { get; private set; }

		public void SetDataCount(int dataCount) => DataCount = dataCount;

		public void JumpToIndex(int index) => OnUpdatePosition.Invoke(System.Math.Clamp(index, 0, DataCount - 1));
	}

	public abstract class Menu<T> : MonoBehaviour where T : Menu<T>
	{
		public static T Instance { get; private set; }

		private void Awake() => Instance = (T)this;

		protected static void Open() => Instance.gameObject.SetActive(true);
		protected static void Close() => Instance.gameObject.SetActive(false);
	}

	public abstract class SimpleMenu<T> : Menu<T> where T : SimpleMenu<T> { }

	public class SoftMaskScript : MonoBehaviour
	{
		public float CutOff;
	}

	/// <summary>A click starts the cooldown; the elapsed time counts up to the timeout.</summary>
	public class CooldownButton : MonoBehaviour, IPointerClickHandler
	{
		public float CooldownTimeout = 1;
		public float CooldownTimeElapsed;
		private bool coolingDown;

		public void OnPointerClick(PointerEventData eventData)
		{
			CooldownTimeElapsed = 0;
			coolingDown = true;
		}

		private void Update()
		{
			if (!coolingDown) return;
			CooldownTimeElapsed = System.Math.Min(CooldownTimeElapsed + Time.deltaTime, CooldownTimeout);
			coolingDown = CooldownTimeElapsed < CooldownTimeout;
		}
	}

	/// <summary>Its children are the pages; GoToScreen moves to one of them.</summary>
	public class HorizontalScrollSnap : MonoBehaviour
	{
		public int CurrentPage { get; private set; }

		public void GoToScreen(int screenIndex)
		{
			if (screenIndex >= 0 && screenIndex < transform.childCount) CurrentPage = screenIndex;
		}
	}

	/// <summary>Value runs from 0 to 1 and Angle from 0 to 360, kept in step.</summary>
	public class RadialSlider : MonoBehaviour
	{
		private float value;

		public float Value
		{
			get => value;
			set => this.value = System.Math.Clamp(value, 0, 1);
		}

		public float Angle
		{
			get => value * 360;
			set => Value = value / 360;
		}
	}
}
