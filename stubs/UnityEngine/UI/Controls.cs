// Stand-ins for UnityEngine.UI's controls: Selectable, Button, Toggle, ToggleGroup, Slider, Dropdown, InputField
// and ScrollRect. They hold their state and raise their events when it changes; a test or the host presses a
// button with button.onClick.Invoke().
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;

		/// <summary>
		/// Does nothing here, while Unity makes this control the EventSystem's selected object.
		/// </summary>
		public void Select()
		{
		}

		public virtual void OnSelect(BaseEventData eventData)
		{
		}
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		bool _isOn;
		ToggleGroup _group;

		public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

		// Turning a toggle on turns the others of its group off.
		public bool isOn
		{
			get { return _isOn; }
			set
			{
				if (_isOn == value)
					return;
				_isOn = value;
				if (value && _group != null)
					_group.TurnOthersOff(this);
				onValueChanged.Invoke(value);
			}
		}

		public ToggleGroup group
		{
			get { return _group; }
			set
			{
				_group = value;
				if (value != null)
					value.RegisterToggle(this);
			}
		}
	}

	public class ToggleGroup : UIBehaviour
	{
		readonly List<Toggle> _toggles = new List<Toggle>();

		public void RegisterToggle(Toggle toggle)
		{
			if (!_toggles.Contains(toggle))
				_toggles.Add(toggle);
		}

		internal void TurnOthersOff(Toggle on)
		{
			foreach (Toggle toggle in _toggles.ToArray())
			{
				if (toggle != on && toggle.group == this)
					toggle.isOn = false;
			}
		}
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float>
		{
		}

		[SerializeField] RectTransform m_FillRect;
		float _value;

		public SliderEvent onValueChanged { get; set; } = new SliderEvent();

		public float value
		{
			get { return _value; }
			// Any float is stored as given here, while Unity first clamps the value to the
			// slider's minimum and maximum (0 to 1 by default).
			set
			{
				if (_value == value)
					return;
				_value = value;
				onValueChanged.Invoke(value);
			}
		}

		public RectTransform fillRect
		{
			get { return m_FillRect; }
			set { m_FillRect = value; }
		}
	}

	public class Dropdown : Selectable
	{
		public class OptionData
		{
			public OptionData(string text)
			{
				this.text = text;
			}

			public string text { get; set; }
		}

		public class DropdownEvent : UnityEvent<int>
		{
		}

		int _value;

		public List<OptionData> options { get; set; } = new List<OptionData>();

		public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

		// As in Unity: kept within the options, and ignored while there are none.
		public int value
		{
			get { return _value; }
			set
			{
				if (value == _value || options.Count == 0)
					return;
				_value = Mathf.Clamp(value, 0, options.Count - 1);
				onValueChanged.Invoke(_value);
			}
		}

		public void ClearOptions()
		{
			options.Clear();
			_value = 0;
		}

		public void AddOptions(List<string> options)
		{
			foreach (string option in options)
				this.options.Add(new OptionData(option));
		}
	}

	public class InputField : Selectable
	{
		public class OnChangeEvent : UnityEvent<string>
		{
		}

		string _text = "";

		public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();

		public string text
		{
			get { return _text; }
			set
			{
				value = value ?? "";
				if (_text == value)
					return;
				_text = value;
				onValueChanged.Invoke(value);
			}
		}

		/// <summary>
		/// Does nothing here, while Unity gives the field keyboard focus so it starts taking typed
		/// text.
		/// </summary>
		public void ActivateInputField()
		{
		}
	}

	public class ScrollRect : UIBehaviour
	{
		public RectTransform content { get; set; }

		public bool horizontal { get; set; } = true;

		public bool vertical { get; set; } = true;
	}
}
