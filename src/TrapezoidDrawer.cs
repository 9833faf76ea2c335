/*
 * Draws a trapezoid in the y=0 plane from four LineRenderers. Its wide edge sits at z=22 and spans
 * x from -15 to 15, and its narrow edge sits at z=-9 and spans -7 to 7, all multiplied by the
 * factor given to setFactor. Each side line joins the matching ends of the two edges, so the
 * outline closes. Start deactivates the whole object when Game.ISEDITOR is true.
 */
using UnityEngine;

public class TrapezoidDrawer : MonoBehaviour {
    public float scaleFactor;
    public Color color;
    public float lineWidth;
    public LineRenderer upLine;
    public LineRenderer downLine;
    public LineRenderer leftLine;
    public LineRenderer rightLine;



    // Use this for initialization
    void Start()
    {
        if (Game.ISEDITOR)
        {
            gameObject.SetActiveRecursively(false);
        }
    }



    /// <summary>
    /// With fac=2 the top edge runs from (30,0,44) to (-30,0,44).
    /// </summary>
    public void setFactor(float fac)
    {
        scaleFactor = fac;
        if (upLine)
        {
            upLine.SetPosition(0, new Vector3(15 * scaleFactor, 0f, 22 * scaleFactor));
            upLine.SetPosition(1, new Vector3(-15 * scaleFactor, 0f, 22 * scaleFactor));
        }
        if (downLine)
        {
            downLine.SetPosition(0, new Vector3(7 * scaleFactor, 0f, -9 * scaleFactor));
            downLine.SetPosition(1, new Vector3(-7 * scaleFactor, 0f, -9 * scaleFactor));
        }
        if (leftLine)
        {
            leftLine.SetPosition(0, new Vector3(-7 * scaleFactor, 0f, -9 * scaleFactor));
            leftLine.SetPosition(1, new Vector3(-15 * scaleFactor, 0f, 22 * scaleFactor));
        }
        if (rightLine)
        {
            rightLine.SetPosition(0, new Vector3(7 * scaleFactor, 0f, -9 * scaleFactor));
            rightLine.SetPosition(1, new Vector3(15 * scaleFactor, 0f, 22 * scaleFactor));
        }
    }

    /// <summary>
    /// Needs all four renderers assigned, while setFactor skips missing ones.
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
