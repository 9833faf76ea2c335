/*
 * Rolls a number label over: the upper label fades out while the lower one, showing the next
 * number, fades in, and iTween lifts the object by y over the same time. When the elapsed time
 * reaches the total, AniTextCallBack is sent to the given target and the object destroys itself.
 */
using UnityEngine;

public class AniTextController : MonoBehaviour {
    float curTime;
	public UILabel labelUp;
	public UILabel labelDown;

	private float timetotal;//动画总时间
	private float v;//移动速度
	private bool isAni;//是否动画
	private float useTime;
	GameObject target;//结束对象
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (isAni == false) 
		{
			return;		
		}

		float time = CTimer.getDeltaTime();

		// The check comes before this frame's time is added, so the callback and Destroy happen on
		// the frame after the total is reached.
		if (curTime >= timetotal) 
		{
			isAni = false;
				
			if(target)
				target.gameObject.SendMessage("AniTextCallBack",SendMessageOptions.DontRequireReceiver);
				
			GameObject.Destroy(gameObject);
			return ;
		}

		curTime += time;

		float v1 = labelUp.color.a-1/timetotal*Time.deltaTime;
		labelUp.color = new Color(labelUp.color.r,labelUp.color.g,labelUp.color.b,v1);
		
		float v2 = labelDown.color.a+1/timetotal*Time.deltaTime;
			
		labelDown.color = new Color(labelDown.color.r,labelDown.color.g,labelDown.color.b,v2);
	}


	public void  AniBegin(GameObject obj,int text,float time,float y)
	{
         target = obj;
		 isAni = true;
		 curTime = 0;
		 timetotal = time;
		 v = y/time;

		 labelUp.text = text.ToString();
		 labelUp.color = new Color(labelUp.color.r,labelUp.color.g,labelUp.color.b,1);

		 labelDown.text = (text+1).ToString();
		 labelDown.color = new Color(labelDown.color.r,labelDown.color.g,labelDown.color.b,0);
		iTween.MoveTo(this.gameObject,iTween.Hash("position",transform.position+Vector3.up*y,
		                                          "time",time,"easetype","linear","oncomplete","toNext"));
	}


	
}
