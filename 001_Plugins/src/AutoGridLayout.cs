/*
 * Recomputes the grid's cell size whenever horizontal layout input is calculated, so the children
 * fill this rect in either a fixed number of columns or a fixed number of rows. The base
 * calculation runs first. Then cellSize is overwritten with the width and height left after
 * padding and spacing, split evenly.
 */
using UnityEngine;
using UnityEngine.UI;


[ExecuteInEditMode]
[AddComponentMenu("Layout/Auto Grid Layout Group", 152)]
public class AutoGridLayout : GridLayoutGroup
{
    [SerializeField] private bool m_IsColumn;
    [SerializeField] private int m_Column = 1;
    [SerializeField] private int m_Row = 1;

    public override void CalculateLayoutInputHorizontal()
    {
        base.CalculateLayoutInputHorizontal();

        float rowOrColumn;
        float maxCount;

        if (m_IsColumn)
        {
            rowOrColumn = m_Column;
            if (rowOrColumn <= 0) 
                rowOrColumn = 1; //There must be at least 1 column, otherwise, a division by 0 will raised.

            // Rows needed for the fixed column count. For example, 7 children over 3 columns is
            // ceil(2.33) = 3 rows.
            maxCount = Mathf.CeilToInt(transform.childCount / rowOrColumn);
        }
        else
        {
            maxCount = m_Row;
            if (maxCount <= 0)
                maxCount = 1; //There must be at least 1 row, otherwise, a division by 0 will raised.

            // Columns needed for the fixed row count, rounded up in the same way as the column
            // case.
            rowOrColumn = Mathf.CeilToInt(transform.childCount / maxCount);
        }


        float cellHeight = (rectTransform.rect.height - ((maxCount - 1) * spacing.y) - (padding.top + padding.bottom)) / maxCount;
        float cellWidth = (rectTransform.rect.width - ((rowOrColumn - 1) * spacing.x) - (padding.right + padding.left)) / rowOrColumn;

        Vector2 size = new Vector2(cellWidth, cellHeight);

        cellSize = size;
    }
}
