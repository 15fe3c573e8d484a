/*
 * Base behaviour for a panel or window. Init stores the canvas and wires a child close button.
 * ShowElement and CloseElement switch the GameObject and the IsVisible flag. ShowWindow and
 * CloseWindow pass the element and its Type to the global interface manager. The other virtual
 * methods do nothing here and are left for subclasses to override, and ResizeElement keeps the
 * aspect ratio when one size is negative.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ScenarioManagerLibrary.LocalizationNamespace;

namespace Assets.Scripts.UI
{
	public class UIElement : MonoBehaviour
	{
		public bool IsVisible { get; private set; }
		public Managers.PanelTypes Type { get; set; }
		public Transform CloseButton { get; set; }
		public bool IsWindow;

		protected Canvas Canvas { get; private set; }

		public void Init(Canvas canvas)
		{
			Canvas = canvas;
			// Type must be set before Init, because the close button is looked up as a direct
			// child named "Close_" plus Type.
			CloseButton = transform.Find("Close_" + Type);

			if (CloseButton != null)
			{
				CloseButton.GetComponent<Button>().onClick.AddListener(() =>
				{
					PlayButtonSound.PlaySound1Static();
					CloseWindow();
				});
			}

		}

		public virtual void ShowElement()
		{
			IsVisible = true;
			gameObject.SetActive(true);
			transform.SetAsLastSibling();
		}

		public virtual void CloseElement()
		{
			IsVisible = false;
			gameObject.SetActive(false);
		}

		public void ShowWindow()
		{
			if (KarmaManagers.InterfaceManager != null)
			{
				KarmaManagers.InterfaceManager.ShowWindow(Type, this);
			}
		}

		public virtual void CloseWindow()
		{
			if (KarmaManagers.InterfaceManager != null)
			{
				KarmaManagers.InterfaceManager.CloseWindow(Type, this);
			}
		}
		
		public virtual void SetViewElement()
		{
			return;
		}

		public virtual void ToggleButtons(bool isEnabled, List<string> buttonExecs)
		{
			return;
		}
		
		public virtual void SetViewElement(StudentAvatar sa, List<ActionButton> buttons)
		{
			return;
		}
		
		public virtual Vector2 ResizeElement(float width, float height)
		{
			RectTransform rect = GetComponent<RectTransform>();
			
			Vector2 lastSize = new Vector2(rect.rect.width, rect.rect.height);

			// A negative size keeps the aspect ratio. A 200x100 rect resized with (-1, 50) gets a
			// width of 50 / 100 * 200 = 100, and the old size (200, 100) is returned.
			if (width < 0)
				width = height / rect.rect.height * rect.rect.width;
			if (height < 0)
				height = width / rect.rect.width * rect.rect.height;

			rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
			rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);

			return lastSize;
		}
		
		public virtual void Animate()
		{
			return;
		}
	}
}
