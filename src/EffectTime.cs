/*
 * Spawns each effect prefab in turn at the matching transform's position and rotation after
 * waiting its own effectTime entry, so the arrays run in parallel. The waits add up: times 1 and 2
 * put the second spawn at 3 seconds. Scale applies only when that array is non-empty.
 */
using UnityEngine;
using System.Collections;

public class EffectTime : MonoBehaviour {
    public GameObject[] effect;
    public float[] effectTime;
    public Transform[] effectPosition;
    public float[] scale;

    // Use this for initialization
	void Start () {
        StartCoroutine(InsEffect());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator InsEffect()
    {
        for (int i = 0; i < effect.Length; i++)
        {
            yield return new WaitForSeconds(effectTime[i]);
            GameObject spawned = (GameObject)Instantiate(effect[i], effectPosition[i].position, effectPosition[i].rotation);
            if (scale.Length > 0)
            {
                spawned.transform.localScale = new Vector3(scale[i], scale[i], scale[i]);
            }
        }
    }
}
