/*
 * Shows a value from 0 to 1 as a row of slot images: the first share of slots gets the filled
 * colour and the rest get the empty colour. Reading the value returns the index of the first empty
 * slot divided by the slot count, or 1 when no slot is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class OceanSlider : MonoBehaviour
{
    public float Value
    {
        get
        {
            if (Slots.Length == 0)
                return 0;
            for (int i = 0; i < Slots.Length; i++)
            {
                if (Slots[i].color == EmptySlotColor)
                {
                    return ((float)i / Slots.Length);
				}
			}
            return 1;
		}
        set
        {
            // The count is truncated, so 0.55 with 4 slots fills 2 slots and reads back as 0.5.
            int n = (int)(Mathf.Clamp01(value) * Slots.Length);
            for (int i = 0; i < n; i++)
                Slots[i].color = FilledSlotColor;
            for (int i = n; i < Slots.Length; i++)
                Slots[i].color = EmptySlotColor;
        }
    }

    public Image[] Slots;
    public Color EmptySlotColor;
    public Color FilledSlotColor;
}
