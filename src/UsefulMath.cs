/*
 * Static helpers for color scaling, percentages, planar geometry, timed travel along a point path,
 * time formatting and conversion, and input checks. Several geometry helpers drop the y component
 * or measure angles around the world up axis, treating positions as points on the ground plane.
 * The distance and turn-angle helpers build on angleAroundAxis.
 */
using UnityEngine;
using System.Collections;

public class UsefulMath{
    /// <summary>
    /// Takes channels on a 0-255 scale, and alpha defaults to 255, which gives 1. For example,
    /// (255, 51, 0) becomes (1, 0.2, 0, 1).
    /// </summary>
    public static Color color256(float r, float g, float b, float a = 255)
    {
        return new Color(r / 255, g / 255, b / 255, a / 255);
    }

    /// <summary>
    /// Truncates toward zero, so 1 of 3 gives 33. A non-positive total or a negative num gives 0,
    /// and a num above the total gives more than 100.
    /// </summary>
    public static int countPercent(double num,double totalNum)
    {
        if (totalNum <= 0 || num < 0)
            return 0;

     
        return (int)((num/totalNum)*100);
    }

    /// <summary>
    /// Unlike countPercent, a num of 0 also returns 0, and the result keeps its fraction minus
    /// 0.005: 1 of 3 gives about 33.3283.
    /// </summary>
    public static double countPercentFloat(double num, double totalNum)
    {
        double value;
        if (totalNum <= 0 || num <= 0){
            return 0;
        }
        else
        {
            value= ((num / totalNum) * 100.0)-0.005;
        }

     

        
        return value;
    }

	/// <summary>
	/// Removes each vector's component along axis, takes the unsigned angle between the remainders
	/// (0 to 180), and negates it unless axis·(v1×v2) is positive. With v1=(1,0,0), v2=(0,0,1) and
	/// axis up, the cross product is (0,-1,0), so the result is -90. Parallel inputs give a zero
	/// cross product and thus 0 or -180.
	/// </summary>
	public static float angleAroundAxis(Vector3 v1, Vector3 v2, Vector3 axis) 
    {
		v1 -= Vector3.Project(v1, axis);
		v2 -= Vector3.Project(v2, axis);

		float angle = Vector3.Angle(v1, v2);
		return angle * (Vector3.Dot(axis, Vector3.Cross(v1, v2)) > 0 ? 1 : -1);
	}

	/// <summary>
	/// The success flag from Raycast is not checked, so the point comes from whatever distance
	/// Raycast wrote, even when the ray misses the plane.
	/// </summary>
	public static Vector3 PlaneRayIntersection(Plane plane, Ray ray){
		float dist;
		plane.Raycast (ray, out dist);
		return ray.GetPoint (dist);
	}
	
	public static Vector3 ScreenPointToWorldPointOnPlane(Vector3 screenPoint, Plane plane, Camera camera) {
		//Set up a ray corresponding to the screen position
		Ray ray = camera.ScreenPointToRay(screenPoint);
		
		//Find out where the ray intersects with the plane
		return PlaneRayIntersection(plane, ray);
	}
	
	/// <summary>
	/// Shifts the angle by at most one turn, then clamps: with limits -90 to 90, 370 becomes 10 and
	/// -400 becomes -40.
	/// </summary>
	public static float ClampAngle(float angle,float min,float max){
		if (angle < -360F)
			angle += 360F;
		if (angle > 360F)
			angle -= 360F;
		return Mathf.Clamp (angle, min, max);
	}

	/// <summary>
	/// Distance from point to the infinite line through the segment: |point - lineEnd| times the
	/// sine of the angle, taken around the up axis, between that offset and the line direction. For
	/// a line from (0,0,0) to (10,0,0) and point (10,0,5), the angle is 90 and the result is 5. The
	/// angle ignores height but the range does not.
	/// </summary>
	public static float distanceFromPointToLine(Vector3 point, Vector3 lineStart, Vector3 lineEnd)
	{
		Vector3 pointDir = point - lineEnd;
		Vector3 lineDir = lineEnd - lineStart;
		float angle = Mathf.Abs(angleAroundAxis(pointDir, lineDir, new Vector3(0f, 1f, 0f)));
		float range = Vector3.Distance(lineEnd, point);
		float distance = range * Mathf.Sin(angle * Mathf.PI / 180);
		return Mathf.Abs(distance);
	}

	/// <summary>
	/// Same computation, but it also returns the absolute angle in degrees and logs range and
	/// angle.
	/// </summary>
	public static float distanceFromPointToLine(Vector3 point, Vector3 lineStart, Vector3 lineEnd, out float angle)
	{
		Vector3 pointDir = point - lineEnd;
		Vector3 lineDir = lineEnd - lineStart;
		angle = Mathf.Abs(angleAroundAxis(pointDir, lineDir, new Vector3(0f, 1f, 0f)));
		float range = Vector3.Distance(lineEnd, point);
		Debug.Log("distance::" + range + "angle::" + angle);
		float distance = range * Mathf.Sin(angle * Mathf.PI / 180);
        return Mathf.Abs(distance);
	}

    /// <summary>
    /// Returns the first point where the segment p1→p2, flattened to y=0, enters the circle. It
    /// returns p2 when radius is negative, when the center is at or behind p1 along the segment,
    /// when the line misses or only touches the circle, or when the entry lies past p2.
    /// </summary>
    public static  Vector3 intersectionOfLineAndCircle(Vector3 p1, Vector3 p2, Vector3 center, float radius)
    {
        p1.y = 0f;
        p2.y = 0f;
        center.y = 0f;
        if (radius < 0f)
        {
            return p2;
        }
        Vector3 lineDir = p2 - p1;
        Vector3 pointDir = center - p1;

        if (Vector3.Dot(lineDir, pointDir) <= 0f)
        {
            return p2;
        }

        Vector3 projId = Vector3.Project(pointDir, lineDir);
        Vector3 projVe = pointDir - projId;

        if (projVe.magnitude >= radius)
        {
            return p2;
        }

        // projId reaches the foot of the perpendicular from the center and dis is half the chord,
        // so shortening projId by dis reaches the near crossing. With p1=(0,0,0), p2=(10,0,0),
        // center (6,0,0) and radius 2, the result is (4,0,0). If p1 is already inside, the scale
        // turns negative and the point lies behind p1.
        float dis = Mathf.Sqrt(radius * radius - projVe.sqrMagnitude);
        Vector3 projVe2 = projId * (1 - dis / projId.magnitude);

        if (projVe2.magnitude > lineDir.magnitude)
        {
            return p2;
        }

        Vector3 closepoint = p1 + projVe2;
        return closepoint;
    }

    /// <summary>
    /// Pushes a point inside the circle out to the rim along the line from the center and returns
    /// true. A point on or outside the rim comes back flattened, with false. A point exactly at the
    /// center normalizes to zero, so pf is the center.
    /// </summary>
    public static bool intersectionOfPointAndCircle(Vector3 p1, Vector3 center, float radius, out Vector3 pf)
    {
        p1.y = 0f;
        center.y = 0f;
        if (Vector3.Distance(p1, center) >= radius)
        {
            pf = p1;
            return false;
        }
        else
        {
            Vector3 dir = (p1 - center).normalized;
            pf = center + dir * radius;
            return true;
        }
    }

    public static void printVec3(ArrayList ary)
    {
        Debug.Log("ArrayListCount = " + ary.Count);
        string str = "smith:";
        for (int i = 0; i < ary.Count; i++)
        {
            Vector3 pos = (Vector3)ary[i];
            // The value printed after y= is the z component.
            str=str + "   x="+pos.x+ "y=" + pos.z;
        }

        Debug.Log(str);
    }

    public static void printVec2(ArrayList ary)
    {
        Debug.Log("ArrayListCount = " + ary.Count);
        string str = "sm:";
        for (int i = 0; i < ary.Count; i++)
        {
            Vector2 pos = (Vector2)ary[i];
            str =str+ "   x=" + pos.x + "y=" + pos.y;
        }
        Debug.Log(str);
    }

    /// <summary>
    /// Adds the turn time (angle/180*rT) at each interior point, then travel time (distance/v), and
    /// returns the first point where the total reaches t. An empty list throws on array[0].
    /// </summary>
    public static Vector3 CalcNeedTimeToPoint(ArrayList array, float v, float rT, float t)
    {
        float allTime = 0;
        int arrLen = array.Count;
        for (int i = 0; i < arrLen; i++)
        {
            if (i == 0) continue;
            if (i == 1)
            {
                Vector3 p0 = (Vector3)array[i - 1];
                Vector3 p1 = (Vector3)array[i];
                allTime += Vector3.Distance(p0, p1) / v;
                if (allTime >= t)
                {
                    return p1;
                }
            }
            else
            {
                Vector3 p0 = (Vector3)array[i - 2];
                Vector3 p1 = (Vector3)array[i - 1];
                Vector3 p2 = (Vector3)array[i];
                float arg = CalcArgF(p0, p1, p2);
                // A full 180-degree reversal costs rT seconds, and smaller turns cost
                // proportionally less.
                float turningTime = arg / 180 * rT;
                allTime += turningTime;

                if (allTime >= t)
                {
                    // Example: points (0,0,0),(10,0,0),(10,0,10) with v=5, rT=2, t=2.5: the first
                    // leg takes 2 s and the turn 1 s, so (10,0,0) is returned.
                    return p1;
                }
                float moveTime = Vector3.Distance(p1, p2) / v;
                allTime += moveTime;
                if (allTime >= t)
                {
                    return p2;
                }

            }
        }

        // Reached when the total never gets to t, including for a single point.
        return (Vector3)array[0];
    }



    /// <summary>
    /// Unsigned turn at p1 in degrees, from 0 for straight on to 180 for a reversal, measured
    /// around the up axis.
    /// </summary>
    public static float CalcArgF(Vector3 p0, Vector3 p1, Vector3 p2)
    {
        Vector3 d1 = (p1 - p0).normalized;
        Vector3 d2 = (p2 - p1).normalized;
        return Mathf.Abs(angleAroundAxis(d1, d2, new Vector3(0f, 1f, 0f)));
    }

    /// <summary>
    /// Both points satisfy A*x + B*y + C = 0; for (0,0) and (2,2) this gives A=2, B=-2, C=0.
    /// </summary>
    public static XYline makeLine(Vector2 v1, Vector2 v2)
    {
        XYline result;
        result.A = v2.y - v1.y;//A=y2-y1
        result.B = v1.x - v2.x;//B=x1-x2
        result.C = v1.y * (v2.x - v1.x) + v1.x * (v1.y - v2.y);//C=y1*(x2-x1)+x1*(y1-y2)


        return result;
    }

    /// <summary>
    /// t is in milliseconds, so 125000 gives 02:05; minutes have no upper cap.
    /// </summary>
    public static string getTime(long t)
    {
        long m = t / 60000;
        long s = (t -  m*60000) / 1000;


        return System.String.Format("{0:00}:{1:00}", m, s);
    }

    public static bool VerifyName(string name, int minLen = 0, int maxLen = 100)
    {
        System.Text.RegularExpressions.RegexOptions options = System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.IgnorePatternWhitespace;
        //创建正则表达式。
        string pattern = "\\A[\\@A-Za-z0-9\\u4E00-\\uFA29\\uE7C7-\\uE7F3_]{" + minLen.ToString() + "," + maxLen.ToString() + "}\\z";
        // \A and \z anchor the whole input despite Multiline, so the full string must consist of
        // allowed characters, minLen to maxLen of them.
        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(pattern, options);

        //匹配是否符合规则
        if (regex.IsMatch(name))
        {
            //符合
            return true;
        }
        else
        {
            //不符合
            return false;
        }
    }

    //验证字符，4到16位字符
    public static bool WordsLen(string words, int minLen = 4, int maxLen = 16)
    {
        if (words == null)
            return false;
        int cnt = 0;
        int len = 0;
        for (int i = 0; i < words.Length; i++)
        {
            // Each character is UTF-8 encoded on its own; one that takes 3 bytes counts 2 and any
            // other counts 1, so "ab" plus one 3-byte character scores 4.
            cnt = System.Text.Encoding.UTF8.GetBytes(words.ToCharArray(), i, 1).Length;

            if (cnt == 3)
            {
                len += 2;
            }
            else
            {
                len++;
            }
        }
        if (len > maxLen || len < minLen)
            return false;
        return true;
    }

    public static bool VerifyNumberOnly(string num)
    {
        //创建正则表达式。
        string pattern = "^[0-9]\\d*$";
        // Requires one or more digits, so an empty string fails; \d also accepts other Unicode
        // decimal digits after the first.
        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(pattern);

        //匹配是否符合规则
        if (regex.IsMatch(num))
        {
            //符合
            return true;
        }
        else
        {
            //不符合
            return false;
        }
    }

    public static long javaCurrentTimeMillis()
    {
        // DateTime ticks are 100 ns, so dividing the ticks elapsed since the Unix epoch by 10000
        // gives milliseconds.
        return (System.DateTime.UtcNow.Ticks - new System.DateTime(1970, 1, 1, 0, 0, 0).Ticks) / 10000;
    }
    /// <summary>
    /// Inverse of javaCurrentTimeMillis; the resulting DateTime has Kind Unspecified, although the
    /// value counts from a UTC epoch.
    /// </summary>
    public static System.DateTime javaTimeToC(long javaTime)
    {
        long zero = new System.DateTime(1970, 1, 1, 0, 0, 0).Ticks;
        long ticksTime = zero + javaTime * 10000;
        System.DateTime dt = new System.DateTime(ticksTime);

        return dt;
    }

}
