using UnityEngine;

// The fog of war over the sea: the one instance hides its fog while the feature camera shows, and shows it
// again after.
public class WarFog : MonoBehaviour
{
	public static WarFog Instance;

	public GameObject fog;

	void Awake()
	{
		Instance = this;
	}

	void FadeOut()
	{
		fog.SetActive(false);
	}

	void FadeIn()
	{
		fog.SetActive(true);
	}
}
