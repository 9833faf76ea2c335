using UnityEngine;

// The fog of war over the sea: the one instance fades out while the feature camera shows, and back in.
public class WarFog : MonoBehaviour
{
	public static WarFog Instance;

	void Awake()
	{
		Instance = this;
	}

	void FadeOut()
	{
		gameObject.SetActive(false);
	}

	void FadeIn()
	{
		gameObject.SetActive(true);
	}
}
