/*
 * Rocks the object each frame. It rolls about its own forward axis at a randomly varied rate that
 * reverses once the tilt from world up exceeds left_rightRange degrees (at most every half
 * second), and it adds a small random pitch kept within about up_downRange degrees either way.
 */
using UnityEngine;

public class ShipWaveComponent : MonoBehaviour {
    private float waveTime;
    private Transform myTransform;
    // 飘动的幅度
    public float left_rightRange = 1.5F;
    public float up_downRange = 1F;
    // 飘动的初始方向
    private int lr_d = 1;
    private int ud_d = 1;
    
    void Awake(){
        myTransform = transform;
    }
    // Use this for initialization
    void Start ()
	{
		
	}
	// Update is called once per frame
	void Update ()
	{
        wave();
	}
    
    private void wave()
    { 
        float earlierFactor = UnityEngine.Random.Range(1f, 3f) * Time.deltaTime * (0.5F);
        myTransform.Rotate(Vector3.forward, Mathf.Abs((float)((Mathf.Sin(Time.time) + 1.5))) * earlierFactor * lr_d);
        waveTime += Time.deltaTime;
        if (Vector3.Angle(Vector3.up,myTransform.up) > left_rightRange && waveTime > 0.5){  
            lr_d = -lr_d;
            waveTime = 0;
        }  
           
        float rang = UnityEngine.Random.Range(0,up_downRange/3);
        myTransform.localRotation = Quaternion.Euler(new Vector3(myTransform.localRotation.eulerAngles.x + ud_d*rang*Time.deltaTime,myTransform.localRotation.eulerAngles.y,myTransform.localRotation.eulerAngles.z));
        float curRang = myTransform.localRotation.eulerAngles.x;
        // eulerAngles.x wraps into 0–360, so values above 180 are pitch below zero. The pitch is
        // pushed up once it passes -up_downRange and pushed down once it reaches +up_downRange.
        if (curRang > 180 && curRang <= 360 - up_downRange ){  
            ud_d = 1;
        } else if (curRang < 180){
            if (myTransform.localRotation.eulerAngles.x >= up_downRange) {
                ud_d = -1;
            }
        }
    }
}
