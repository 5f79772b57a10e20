/*
 * Draws a grid of lines as a UI mesh and resizes its RectTransform to match. Each line is a quad
 * whose two triangles share the first and third vertex: columns+1 vertical lines, then rows+1
 * horizontal lines, centred on the rect's pivot. PassColumnsAndRows only stores the counts, and
 * they are used at the next mesh rebuild.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasRenderer))]
public class UIGridRenderer : MaskableGraphic
{
    [SerializeField] private int columns = 1;
    [SerializeField] private int rows = 2;
    [SerializeField] private float cellHeight = 20.0f;
    /// <summary>
    /// Integer width, so cellWidth * columns / 2 below is integer division: a total width of 31
    /// puts the left edge at -15, not -15.5.
    /// </summary>
    [SerializeField] private int cellWidth = 30;
    [SerializeField] private int thickness = 2;

    /// <summary>
    /// This does not mark the graphic dirty, so nothing is redrawn until something else triggers
    /// OnPopulateMesh.
    /// </summary>
    public void PassColumnsAndRows(int _columns, int _rows)
    {
        columns = _columns;
        rows = _rows;
    }


    protected override void OnPopulateMesh(VertexHelper vh)
    {
        raycastTarget = false;
        (transform as RectTransform).sizeDelta = new Vector2(columns * cellWidth, rows * cellHeight);
        vh.Clear();

        UIVertex vertex = UIVertex.simpleVert;
        vertex.color = color;

        for (int c = 0; c < columns + 1; c++)
        {
            int startingPoint = vh.currentVertCount;

            // With the defaults (1 column, 2 rows, 30 by 20 cells, thickness 2), c = 0 gives a
            // line from x -17 to -13 and c = 1 a line from 13 to 17, both running from y 20 down
            // to -20.
            vertex.position = new Vector2(-(cellWidth * columns / 2) + c * cellWidth - thickness, rows * cellHeight / 2);
            vh.AddVert(vertex);

            vertex.position = new Vector2(-(cellWidth * columns / 2) + c * cellWidth + thickness, rows * cellHeight / 2);
            vh.AddVert(vertex);

            vertex.position = new Vector2(-(cellWidth * columns / 2) + c * cellWidth + thickness, -(rows * cellHeight) / 2);
            vh.AddVert(vertex);

            vertex.position = new Vector2(-(cellWidth * columns / 2) + c * cellWidth - thickness, -(rows * cellHeight) / 2);
            vh.AddVert(vertex);


            vh.AddTriangle(startingPoint, startingPoint + 1, startingPoint + 2);
            vh.AddTriangle(startingPoint + 2, startingPoint + 3, startingPoint);
        }

        for (int r = 0; r < rows + 1; r++)
        {
            int startingPoint = vh.currentVertCount;

            // Row line centres are r * cellHeight minus half the grid height, so the defaults give
            // y = -20, 0 and 20, each spanning x -15 to 15.
            vertex.position = new Vector2(-(cellWidth * columns / 2) , (r * cellHeight) - ((rows * cellHeight) / 2) - thickness);
            vh.AddVert(vertex);

            vertex.position = new Vector2(-(cellWidth * columns / 2), (r * cellHeight) - ((rows * cellHeight) / 2) + thickness);
            vh.AddVert(vertex);

            vertex.position = new Vector2(((cellWidth * columns) / 2), (r * cellHeight) - ((rows * cellHeight) / 2) + thickness);
            vh.AddVert(vertex);

            vertex.position = new Vector2(((cellWidth * columns) / 2), (r * cellHeight) - ((rows * cellHeight) / 2) - thickness);
            vh.AddVert(vertex);


            vh.AddTriangle(startingPoint, startingPoint + 1, startingPoint + 2);
            vh.AddTriangle(startingPoint + 2, startingPoint + 3, startingPoint);
        }

    }

}
