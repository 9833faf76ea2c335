/*
 * Draws a width-by-height rectangle from four two-point LineRenderers lying in the y=0 plane and
 * centered on the origin. Start gives each renderer two vertices and its width before setWaH
 * writes positions 0 and 1, then applies the serialized size and color.
 */
using UnityEngine;

public class RectangleDrawer : MonoBehaviour {
    public float width;
    public float height;
    public Color color;
    public float lineWidth;
    public LineRenderer upLine;
    public LineRenderer downLine;
    public LineRenderer leftLine;
    public LineRenderer rightLine;

    // Use this for initialization
	void Start () {
        upLine.SetVertexCount(2);
        downLine.SetVertexCount(2);
        leftLine.SetVertexCount(2);
        rightLine.SetVertexCount(2);
        upLine.SetWidth(lineWidth, lineWidth);
        downLine.SetWidth(lineWidth, lineWidth);
        leftLine.SetWidth(lineWidth, lineWidth);
        rightLine.SetWidth(lineWidth, lineWidth);
        setWaH(width, height);
        setColor(color);
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void setWaH(float w, float h)
    {
        width = w;
        height = h;
        if (upLine)
        {
            upLine.SetPosition(0, new Vector3(-w / 2, 0f, h / 2));
            upLine.SetPosition(1, new Vector3(w / 2, 0f, h / 2));
        }
        if (downLine)
        {
            downLine.SetPosition(0, new Vector3(-w / 2, 0f, -h / 2));
            downLine.SetPosition(1, new Vector3(w / 2, 0f, -h / 2));
        }
        // The left and right sides reach half a line width past the top and bottom edges: with
        // w=4, h=2 and lineWidth=0.2 the left side runs from (-2,0,1.1) to (-2,0,-1.1).
        if (leftLine)
        {
            leftLine.SetPosition(0, new Vector3(-w / 2, 0f, h / 2 + lineWidth / 2));
            leftLine.SetPosition(1, new Vector3(-w / 2, 0f, -(h / 2 + lineWidth / 2)));
        }
        if (rightLine)
        {
            rightLine.SetPosition(0, new Vector3(w / 2, 0f, h / 2 + lineWidth / 2));
            rightLine.SetPosition(1, new Vector3(w / 2, 0f, -(h / 2 + lineWidth / 2)));
        }
    }

    /// <summary>
    /// Unlike setWaH, this needs all four renderers assigned.
    /// </summary>
    public void setColor(Color col)
    {
        color = col;
        upLine.renderer.material.color = color;
        downLine.renderer.material.color = color;
        leftLine.renderer.material.color = color;
        rightLine.renderer.material.color = color;
    }
}
