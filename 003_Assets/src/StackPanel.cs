using System;
using UnityEngine;

/// <summary>
/// Организует дочерние элементы RectTransform в стек.
/// </summary>
public class StackPanel : MonoBehaviour
{
	public Vector4 Padding;
	public StackPanelOrientation Orientation;
	public VerticalContentAlignment VerticalContentAlignment;
	public HorizontalContentAlignment HorizontalContentAlignment;

	private RectTransform _rect;
	private bool _measured;

	private void Awake()
	{
		_rect = GetComponent<RectTransform>();
	}

	private void Start()
	{
		// Упорядочить панель сразу после загрузки.
		Layout();
	}

	/// <summary>
	/// Упорядочить панель.
	/// </summary>
	public void Layout()
	{
		// Только для самого верхнего элемента
		if (transform.parent.GetComponent<StackPanel>() == null && transform.childCount > 0)
		{
			// Измерить суммарную длину вложенных элементов.
			Measure();

			// Расположить все дочерние элементы в соответствии с их размером.
			ReplaceChildren();
		}
	}
	
	/// <summary>
	/// Расположить элементы.
	/// </summary>
	private void ReplaceChildren()
	{
		// Padding is x=left, y=top, z=right, w=bottom, matching how Measure adds x+z to width and
		// y+w to height.
		float left = Padding.x;
		float bottom = Padding.w;

		if (Orientation == StackPanelOrientation.Horizontal)
		{
			// Элементы выровнены горизонтально.

			foreach (RectTransform child in transform)
			{
				switch (VerticalContentAlignment)
				{
					// Offsets come from the panel's sizeDelta, so they assume Measure has already
					// sized this panel and the children share a bottom-left anchor.
					case VerticalContentAlignment.Top: child.anchoredPosition = new Vector2(left, _rect.sizeDelta.y - child.sizeDelta.y); break;
					case VerticalContentAlignment.Middle: child.anchoredPosition = new Vector2(left, _rect.sizeDelta.y/2f - child.sizeDelta.y/2f); break;
					case VerticalContentAlignment.Bottom: child.anchoredPosition = new Vector2(left, Padding.w); break;
					case VerticalContentAlignment.Stretch: child.anchoredPosition = new Vector2(left, _rect.sizeDelta.y/2f - child.sizeDelta.y/2f); break;
					default: child.anchoredPosition = new Vector2(left, bottom); break;
				}

				// Children are laid end to end along the stacking axis with no spacing between
				// them.
				left += child.sizeDelta.x;

				// Если элемент является StackPanel, то обработать и его.
				StackPanel element = child.GetComponent<StackPanel>();
				if (element != null)
				{
					// Nested panels are positioned recursively here; their own Layout does nothing
					// because their parent is a StackPanel.
					element.ReplaceChildren();
				}
			}
		}
		else if (Orientation == StackPanelOrientation.Vertical)
		{
			// Элементы выровнены вертикально.

			foreach (RectTransform child in transform)
			{
				switch (HorizontalContentAlignment)
				{
					case HorizontalContentAlignment.Left: child.anchoredPosition = new Vector2(Padding.x, bottom); break;
					case HorizontalContentAlignment.Center: child.anchoredPosition = new Vector2(_rect.sizeDelta.x/2f - child.sizeDelta.x/2f, bottom); break;
					case HorizontalContentAlignment.Right: child.anchoredPosition = new Vector2(_rect.sizeDelta.x - child.sizeDelta.x - Padding.z, bottom); break;
					case HorizontalContentAlignment.Stretch: child.anchoredPosition = new Vector2(_rect.sizeDelta.x/2f - child.sizeDelta.x/2f, bottom); break;
					default: child.anchoredPosition = new Vector2(_rect.sizeDelta.x/2f - child.sizeDelta.x/2f, bottom); break;
				}

				// Vertical stacking grows upward from the bottom padding, so the first child ends
				// up lowest.
				bottom += child.sizeDelta.y;

                // Если элемент является StackPanel, то обработать и его.
			    StackPanel element = child.GetComponent<StackPanel>();
				if (element != null)
				{
					element.ReplaceChildren();
				}
			}
		}
	}

	/// <summary>
	/// Измерить размеры дочерних элементов.
	/// </summary>
	public Vector2 Measure()
	{
		// Size is cached after the first measure, so later changes to children are not picked up
		// by Measure or Layout.
		if (_measured)
		{
			return new Vector2(_rect.sizeDelta.x, _rect.sizeDelta.y);
		}

		if (Orientation == StackPanelOrientation.Horizontal)
		{
			// Размер панели устанавливается как сумма размеров дочерних элементов и отступов.
			float width = 0f;
			float height = 0f;
			
			// Измерить размер элементов.
			foreach (RectTransform child in transform)
			{
				// Если элемент является StackPanel, то измерить и его.
				StackPanel element = child.GetComponent<StackPanel>();

				if (element != null)
				{
					// Nested panels report their measured size, which also sets their own
					// sizeDelta before this panel sums it.
					Vector2 size = element.Measure();
					width += size.x;
					height = Math.Max(height, size.y);
				}
				else
				{
					width += child.rect.width;
					height = Math.Max(height, child.rect.height);
				}
			}

			// Example: children 100 and 50 wide, 30 and 40 high, padding (5,5,5,5) give a 160 by
			// 50 panel.
			_rect.sizeDelta = new Vector2(width + Padding.x + Padding.z, height + Padding.y + Padding.w);
			_measured = true;

			// Задать размеры элементам StackPanel.
			if (VerticalContentAlignment == VerticalContentAlignment.Stretch)
			{
				foreach (RectTransform child in transform)
				{
					if (child.GetComponent<StackPanel>() != null)
					{
						// Stretch only resizes nested StackPanels, giving them the full padded
						// height of this panel.
						child.sizeDelta = new Vector2(child.sizeDelta.x, _rect.sizeDelta.y);
					}
				}
			}

			return _rect.sizeDelta;
		}
		else
		{
			// Размер панели устанавливается как сумма размеров дочерних элементов и отступов.
			float width = 0f;
			float height = 0f;

			// Измерить размер элементов.
			foreach (RectTransform child in transform)
			{
				// Если элемент является StackPanel, то измерить и его.
				StackPanel element = child.GetComponent<StackPanel>();

				if (element != null)
				{
					Vector2 size = element.Measure();
					height += size.y;
					width = Math.Max(width, size.x);
				}
				else
				{
					height += child.rect.height;
					width = Math.Max(width, child.rect.width);
				}
			}

			_rect.sizeDelta = new Vector2(width + Padding.x + Padding.z, height + Padding.y + Padding.w);
			// This panel is repositioned by its own size, shifting it left by its full width and
			// down by half its height.
			_rect.anchoredPosition = new Vector2(-_rect.sizeDelta.x, -_rect.sizeDelta.y/2f);
			_measured = true;

			// Задать размеры элементам StackPanel.
			if (HorizontalContentAlignment == HorizontalContentAlignment.Stretch)
			{
			    foreach (RectTransform child in transform)
			    {
			        if (child.GetComponent<StackPanel>() != null)
			        {
			            child.sizeDelta = new Vector2(_rect.sizeDelta.x, child.sizeDelta.y);
			        }
			    }
			}

		    return _rect.sizeDelta;
		}
	}
}
