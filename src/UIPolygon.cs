/*
 * Builds a polygon mesh for the UI in three parts. A triangle fan runs from CenterPoint through
 * points in the Graphic colour. An outline band runs out to outerPoints in outlineColor, and a
 * second band runs out to outerPointsFade, whose outer edge is gray, so colour blends across it.
 * Vertices go in a fixed order that the triangle index arithmetic depends on: centre, fill ring, a
 * second copy of points, outer ring, then fade ring. outerPoints and outerPointsFade are read at
 * every index of points, so each needs at least as many entries.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasRenderer))]

public class UIPolygon : MaskableGraphic
{
    public Color outlineColor;
    Color edgeColor;


    [SerializeField]
    Vector2[] points = new Vector2[0];

    [SerializeField]
    Vector2[] outerPoints = new Vector2[0];

    [SerializeField]
    public Vector2[] outerPointsFade = new Vector2[0];

    [HideInInspector]
    public Vector2 CenterPoint;

    [SerializeField]
    Vector2[] startingPositions;


    bool outline = true;

    float fadeEdgeValue = 1;
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();

        UIVertex vert = UIVertex.simpleVert;
        vert.color = color;
        vert.position = CenterPoint;
        
        vh.AddVert(vert);

        for (int i = 0; i < points.Length; i++)
        {
            vert.position = points[i];
            vh.AddVert(vert);
        }

        // Fan triangles (i, 0, i+1) join neighbouring fill vertices to the centre, and the extra
        // triangle closes the gap between the last vertex and the first.
        for (int i  = 1; i < points.Length; i++)
        {
            vh.AddTriangle(i, 0, i + 1);
        }
        vh.AddTriangle(points.Length, 0, 1);

        if(outline)
        {
            // Call order fixes the index blocks: with n points, the copies sit at n+1..2n, the
            // outer points at 2n+1..3n and the fade points at 3n+1..4n.
            SetOutlineVerts(vh);
            SetFadeEdgeVerts(vh);

            CreateFadeTriangles(vh);
            CreateOutlineTriangles(vh);
        }

    }


    void SetFadeEdgeVerts(VertexHelper _vh)
    {
        int numberOfItemsInFirstArray = points.Length;
        UIVertex vert = UIVertex.simpleVert;
        edgeColor = outlineColor;
        edgeColor.a = fadeEdgeValue;
        vert.color = Color.gray;


        for (int i = 0; i < numberOfItemsInFirstArray; i++)
        {
            vert.position = outerPointsFade[i];
            _vh.AddVert(vert);

        }
        CreateFadeTriangles(_vh);

    }
    void CreateFadeTriangles(VertexHelper _vh)
    {
        int numberOfPointsInArray = points.Length;

        // For n = 4 and i = 1, this joins edge vertices 5 and 6 to fade vertices 13 and 14 as
        // triangles (5,6,13) and (6,13,14).
        for (int i = 1; i < numberOfPointsInArray; i++)
        {
            //1st
            _vh.AddTriangle(i + numberOfPointsInArray, i + 1 + numberOfPointsInArray, i + numberOfPointsInArray * 3);
            //2nd
            _vh.AddTriangle(i + 1 + numberOfPointsInArray, i + numberOfPointsInArray * 3, i + numberOfPointsInArray * 3 + 1);
        }

        // Closes the band between the last and first edge vertices: for n = 4, (5,8,13) and
        // (8,16,13).
        _vh.AddTriangle(numberOfPointsInArray + 1, numberOfPointsInArray * 2, numberOfPointsInArray * 3 + 1);
        _vh.AddTriangle(2 * numberOfPointsInArray, numberOfPointsInArray * 4, 3 * numberOfPointsInArray + 1);
    }


    void SetOutlineVerts(VertexHelper _vh)
    {
        int numberOfItemsInFirstArray = points.Length;
        UIVertex vert = UIVertex.simpleVert;
        vert.color = outlineColor;

        for (int i = 0; i < numberOfItemsInFirstArray; i++)
        {
            vert.position = points[i];
            _vh.AddVert(vert);
        }

        vert.color = outlineColor;

        for (int i = 0; i < numberOfItemsInFirstArray; i++)
        {
            vert.position = outerPoints[i];
            _vh.AddVert(vert);
        }


    }


    void CreateOutlineTriangles(VertexHelper _vh)
    {
        int numberOfPointsInArray = points.Length;

        for (int i = 1; i < numberOfPointsInArray; i++)
        {
            //1st
            _vh.AddTriangle(i + numberOfPointsInArray, i + 1 + numberOfPointsInArray, i + numberOfPointsInArray * 2 );
            //2nd
            _vh.AddTriangle(i + 1 + numberOfPointsInArray, i + numberOfPointsInArray * 2, i + numberOfPointsInArray * 2 + 1);
        }

        // Same closing step for the outline band: for n = 4, (5,8,9) and (8,12,9).
        _vh.AddTriangle(numberOfPointsInArray + 1, numberOfPointsInArray * 2, numberOfPointsInArray * 2 + 1);
        _vh.AddTriangle(2 * numberOfPointsInArray, numberOfPointsInArray * 3, 2 * numberOfPointsInArray + 1);

    }


}
