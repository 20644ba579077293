/*
 * Shows one VideoItem in a reused scroller row and reports the user's actions on it. UpdateContent
 * and the parallel BindItem methods copy the item's path, index, check state, name and time into
 * the UI, and take the type color, type label and panel color from the item. Start connects the
 * toggle and the button to handlers that raise onCheckChanged and onPlay with dataIndex. Update
 * and OnClick share clickCount and lastClickTime, so that two clicks within CLICK_DELAY seconds
 * become a single play request. Clicks and toggles are reported only after Start has run, because
 * Start adds the listeners.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ReuseScroller
{
	public class VideoCell : BaseCell<VideoItem>
	{
		public Text textTime;

		public Text textName;

		public Text textType;

		public Image imageType;

		public Toggle toggleCheck;

		public Button button;

		/// <summary>
		/// Copy of the bound item's index; the click and toggle handlers report dataIndex instead.
		/// </summary>
		public int index;

		public string path;

		public bool playing;

		/// <summary>
		/// Window in seconds, compared against Time.time, within which a second click counts as a
		/// double click.
		/// </summary>
		public const float CLICK_DELAY = 0.5f;

		/// <summary>
		/// 0 means no click is pending; OnClick sets it to 1 after a first click and back to 0 once
		/// a play request fires or the window lapses.
		/// </summary>
		private int clickCount;

		/// <summary>
		/// Time.time of the first click of a possible pair; only a first click sets it.
		/// </summary>
		private float lastClickTime;

		public VideoToggleEvent onCheckChanged;

		public VideoPlayEvent onPlay;

		private void Start()
		{
			// Events are created only when none was assigned, so existing listeners are kept and
			// later Invoke calls have an object to run on.
			if (onCheckChanged == null)
			{
				onCheckChanged = new VideoToggleEvent();
			}
			if (onPlay == null)
			{
				onPlay = new VideoPlayEvent();
			}
			toggleCheck.onValueChanged.AddListener(OnToggleValueChanged);
			button.onClick.AddListener(OnButtonClicked);
			clickCount = 0;
		}

		private void Update()
		{
			// A strict comparison checked once per frame: after a click at t=10.0, a frame at 10.6
			// resets the count, so a click at 10.7 starts a new pair; a click at 10.3 still
			// completes the pair.
			if (Time.time - lastClickTime > CLICK_DELAY)
			{
				clickCount = 0;
			}
		}

		/// <summary>
		/// Fills every widget from itemData in the order the scroller expects; the base class calls
		/// it when this cell is reused for another item.
		/// </summary>
		public override void UpdateContent(VideoItem itemData)
		{
			path = itemData.path;
			index = itemData.index;
			// Setting isOn through the property raises onValueChanged when the value changes, so
			// binding can itself fire onCheckChanged.
			toggleCheck.isOn = itemData.check;
			textName.text = itemData.name;
			textTime.text = itemData.time;
			imageType.color = itemData.GetTypeColor6();
			textType.text = itemData.GetTypeLabel22();
			// ColorBlock is a struct, so it has to be copied, edited and assigned back; changing
			// button.colors.normalColor directly would not compile.
			ColorBlock colors = button.colors;
			colors.normalColor = itemData.GetPanelColor28();
			button.colors = colors;
		}

		/// <summary>
		/// Same steps as UpdateContent, but with a different choice of getters for the type label
		/// and panel color.
		/// </summary>
		public void BindItem1(VideoItem itemData)
		{
			path = itemData.path;
			index = itemData.index;
			toggleCheck.isOn = itemData.check;
			textName.text = itemData.name;
			textTime.text = itemData.time;
			imageType.color = itemData.GetTypeColor6();
			textType.text = itemData.GetTypeLabel10();
			ColorBlock colors = button.colors;
			colors.normalColor = itemData.GetPanelColor6();
			button.colors = colors;
		}

		/// <summary>
		/// Same binding steps; the three getter choices differ from those used by UpdateContent.
		/// </summary>
		public void BindItem13(VideoItem itemData)
		{
			path = itemData.path;
			index = itemData.index;
			toggleCheck.isOn = itemData.check;
			textName.text = itemData.name;
			textTime.text = itemData.time;
			imageType.color = itemData.GetTypeColor7();
			textType.text = itemData.GetTypeLabel12();
			ColorBlock colors = button.colors;
			colors.normalColor = itemData.GetPanelColor33();
			button.colors = colors;
		}

		public void BindItem7(VideoItem itemData)
		{
			path = itemData.path;
			index = itemData.index;
			toggleCheck.isOn = itemData.check;
			textName.text = itemData.name;
			textTime.text = itemData.time;
			imageType.color = itemData.GetTypeColor1();
			textType.text = itemData.GetTypeLabel1();
			ColorBlock colors = button.colors;
			colors.normalColor = itemData.GetPanelColor35();
			button.colors = colors;
		}

		public void BindItem12(VideoItem itemData)
		{
			path = itemData.path;
			index = itemData.index;
			toggleCheck.isOn = itemData.check;
			textName.text = itemData.name;
			textTime.text = itemData.time;
			imageType.color = itemData.GetTypeColor10();
			textType.text = itemData.GetTypeLabel1();
			ColorBlock colors = button.colors;
			colors.normalColor = itemData.GetPanelColor13();
			button.colors = colors;
		}

		public void BindItem5(VideoItem itemData)
		{
			path = itemData.path;
			index = itemData.index;
			toggleCheck.isOn = itemData.check;
			textName.text = itemData.name;
			textTime.text = itemData.time;
			imageType.color = itemData.GetTypeColor10();
			textType.text = itemData.GetTypeLabel23();
			ColorBlock colors = button.colors;
			colors.normalColor = itemData.GetPanelColor11();
			button.colors = colors;
		}

		public void BindItem10(VideoItem itemData)
		{
			path = itemData.path;
			index = itemData.index;
			toggleCheck.isOn = itemData.check;
			textName.text = itemData.name;
			textTime.text = itemData.time;
			imageType.color = itemData.GetTypeColor2();
			textType.text = itemData.GetTypeLabel11();
			ColorBlock colors = button.colors;
			colors.normalColor = itemData.GetPanelColor30();
			button.colors = colors;
		}

		public void BindItem14(VideoItem itemData)
		{
			path = itemData.path;
			index = itemData.index;
			toggleCheck.isOn = itemData.check;
			textName.text = itemData.name;
			textTime.text = itemData.time;
			imageType.color = itemData.GetTypeColor9();
			textType.text = itemData.GetTypeLabel25();
			ColorBlock colors = button.colors;
			colors.normalColor = itemData.GetPanelColor14();
			button.colors = colors;
		}

		public void BindItem8(VideoItem itemData)
		{
			path = itemData.path;
			index = itemData.index;
			toggleCheck.isOn = itemData.check;
			textName.text = itemData.name;
			textTime.text = itemData.time;
			imageType.color = itemData.GetTypeColor22();
			textType.text = itemData.GetTypeLabel10();
			ColorBlock colors = button.colors;
			colors.normalColor = itemData.GetPanelColor2();
			button.colors = colors;
		}

		public void BindItem11(VideoItem itemData)
		{
			path = itemData.path;
			index = itemData.index;
			toggleCheck.isOn = itemData.check;
			textName.text = itemData.name;
			textTime.text = itemData.time;
			imageType.color = itemData.GetTypeColor13();
			textType.text = itemData.GetTypeLabel25();
			ColorBlock colors = button.colors;
			colors.normalColor = itemData.GetPanelColor26();
			button.colors = colors;
		}

		public void BindItem9(VideoItem itemData)
		{
			path = itemData.path;
			index = itemData.index;
			toggleCheck.isOn = itemData.check;
			textName.text = itemData.name;
			textTime.text = itemData.time;
			imageType.color = itemData.GetTypeColor22();
			textType.text = itemData.GetTypeLabel25();
			ColorBlock colors = button.colors;
			colors.normalColor = itemData.GetPanelColor15();
			button.colors = colors;
		}

		/// <summary>
		/// Same binding steps; only the parameter name and the getters differ.
		/// </summary>
		public void BindItem4(VideoItem itemHaveData)
		{
			path = itemHaveData.path;
			index = itemHaveData.index;
			toggleCheck.isOn = itemHaveData.check;
			textName.text = itemHaveData.name;
			textTime.text = itemHaveData.time;
			imageType.color = itemHaveData.GetTypeColor3();
			textType.text = itemHaveData.GetTypeLabel17();
			ColorBlock colors = button.colors;
			colors.normalColor = itemHaveData.GetPanelColor22();
			button.colors = colors;
		}

		public void BindItem16(VideoItem itemData)
		{
			path = itemData.path;
			index = itemData.index;
			toggleCheck.isOn = itemData.check;
			textName.text = itemData.name;
			textTime.text = itemData.time;
			imageType.color = itemData.GetTypeColor7();
			textType.text = itemData.GetTypeLabel16();
			ColorBlock colors = button.colors;
			colors.normalColor = itemData.GetPanelColor5();
			button.colors = colors;
		}

		public void BindItem15(VideoItem itemData)
		{
			path = itemData.path;
			index = itemData.index;
			toggleCheck.isOn = itemData.check;
			textName.text = itemData.name;
			textTime.text = itemData.time;
			imageType.color = itemData.GetTypeColor5();
			textType.text = itemData.GetTypeLabel13();
			ColorBlock colors = button.colors;
			colors.normalColor = itemData.GetPanelColor29();
			button.colors = colors;
		}

		public void BindItem2(VideoItem itemData)
		{
			path = itemData.path;
			index = itemData.index;
			toggleCheck.isOn = itemData.check;
			textName.text = itemData.name;
			textTime.text = itemData.time;
			imageType.color = itemData.GetTypeColor3();
			textType.text = itemData.GetTypeLabel23();
			ColorBlock colors = button.colors;
			colors.normalColor = itemData.GetPanelColor26();
			button.colors = colors;
		}

		public void BindItem3(VideoItem itemData)
		{
			path = itemData.path;
			index = itemData.index;
			toggleCheck.isOn = itemData.check;
			textName.text = itemData.name;
			textTime.text = itemData.time;
			imageType.color = itemData.GetTypeColor12();
			textType.text = itemData.GetTypeLabel20();
			ColorBlock colors = button.colors;
			colors.normalColor = itemData.GetPanelColor32();
			button.colors = colors;
		}

		public void BindItem6(VideoItem itemData)
		{
			path = itemData.path;
			index = itemData.index;
			toggleCheck.isOn = itemData.check;
			textName.text = itemData.name;
			textTime.text = itemData.time;
			imageType.color = itemData.GetTypeColor20();
			textType.text = itemData.GetTypeLabel3();
			ColorBlock colors = button.colors;
			colors.normalColor = itemData.GetPanelColor23();
			button.colors = colors;
		}

		/// <summary>
		/// Trace: a first click with clickCount 0 stores the time and sets the count to 1; a second
		/// click before Update resets the count reaches Invoke and sets the count back to 0.
		/// </summary>
		private void OnClick(int itemIndex)
		{
			if (clickCount == 0)
			{
				lastClickTime = Time.time;
				clickCount++;
				return;
			}
			if (clickCount > 2)
			{
				clickCount = 0;
				return;
			}
			// itemIndex comes from OnButtonClicked, so the data index is reported rather than the
			// local index field.
			onPlay.Invoke(itemIndex);
			clickCount = 0;
		}

		private void OnButtonClicked()
		{
			// Passes dataIndex from the base class, the position of the bound item in the data,
			// not the cell's own index field.
			OnClick(dataIndex);
		}

		private void OnToggleValueChanged(bool isOn)
		{
			// The bool parameter is ignored; NotifyCheckChanged reads toggleCheck.isOn again,
			// which holds the same new value.
			NotifyCheckChanged(toggleCheck, dataIndex);
		}

		private void NotifyCheckChanged(Toggle toggleItem, int indexItem)
		{
			// Listeners receive the data index first and the toggle state second.
			onCheckChanged.Invoke(indexItem, toggleItem.isOn);
		}
	}
}
