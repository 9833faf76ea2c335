// Stand-in for the iTween library (not to be had here): each call adds a tween to the target that moves a
// position, a colour or a value over "time" seconds after "delay", then sends "oncomplete" by message.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInOutQuad = 0, linear = 1 }

	enum Kind { Move, Value, Color, Shake }

	Kind kind;
	Hashtable args;
	float elapsed;
	Vector3 start;
	Color startColor;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Add(target, Kind.Move, args); }
	public static void ValueTo(GameObject target, Hashtable args) { Add(target, Kind.Value, args); }
	public static void ColorTo(GameObject target, Hashtable args) { Add(target, Kind.Color, args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Add(target, Kind.Shake, args); }

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) Destroy(tween);
	}

	static void Add(GameObject target, Kind kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.start = target.transform.position;
		Renderer r = target.GetComponentInChildren<Renderer>();
		if (r != null) tween.startColor = r.material.color;
	}

	float Number(string key, float otherwise)
	{
		return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : otherwise;
	}

	void Update()
	{
		float delay = Number("delay", 0f), time = Number("time", 1f);
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		float t = Mathf.Clamp01((elapsed - delay) / Mathf.Max(time, 1e-4f));
		object ease = args["easetype"];
		// A missing easetype eases linearly in this stub, whereas iTween defaults to easeOutExpo.
		// Here only easeInOutQuad is eased, and any other type runs linearly.
		float e = ease != null && ease.ToString() == "easeInOutQuad" ? (t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t)) : t;
		if (kind == Kind.Move) transform.position = Vector3.Lerp(start, (Vector3)args["position"], e);
		else if (kind == Kind.Color)
			foreach (Renderer r in GetComponentsInChildren<Renderer>()) r.material.color = Color.Lerp(startColor, (Color)args["color"], e);
		else if (kind == Kind.Shake)
		{
			Vector3 amount = (Vector3)args["amount"];
			// The random offset keeps its full size until the end, whereas iTween's shake shrinks
			// over time. At t = 1 the object is put back at start.
			transform.position = t < 1f ? start + new Vector3(Random.Range(-1f, 1f) * amount.x, Random.Range(-1f, 1f) * amount.y, Random.Range(-1f, 1f) * amount.z) : start;
		}
		else if (args["onupdate"] != null)
		{
			float value = Number("from", 0f) + (Number("to", 0f) - Number("from", 0f)) * e;
			GameObject receiver = args["onupdatetarget"] as GameObject ?? gameObject;
			receiver.SendMessage((string)args["onupdate"], value, SendMessageOptions.DontRequireReceiver);
		}
		if (t < 1f) return;
		Destroy(this);
		if (args["oncomplete"] != null)
		{
			GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
			receiver.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
	}
}
