/*
 * Each frame, keeps a TextMesh label turned to the rotation of the camera transform from
 * Game.getOpCamT and hovering over a bound target, offset in x and z at a fixed height of 5;
 * ShowText sets its text and material colour.
 */
using UnityEngine;

/// <summary>
/// Override text-mesh transform value
/// 绑定到TextMesh组件
/// TextMesh 组合mesh文本UI
/// </summary>
[RequireComponent(typeof(TextMesh))]
[RequireComponent(typeof(MeshRenderer))]
public class StayText : MonoBehaviour
{
	private Transform myTransform;      //动态文本的位置
	private Transform camTransform;     //指向摄像机
	private Transform targetTransform;  //绑定的对象对象

	private Vector2 offset;             //相对绑定对象的偏移量

	public StayText()
	{}
	void Awake() 
	{
		myTransform = transform;		
	}
	
	void Update()
	{
		camTransform = Game.getGame().getOpCamT();
		if(camTransform != null)
		{
			myTransform.rotation = camTransform.rotation;  //面向摄像机
		}
		if(targetTransform != null)
		{
			// The Vector2 offset maps its x to world x and its y to world z.
			myTransform.position=new Vector3(targetTransform.position.x + offset.x, 5, targetTransform.position.z + offset.y);  //始终在对象头顶上
		}
	}
	/**设置名称绑定的对象和位置*/
	public void setTarget(Transform tt, Vector2 offv)
	{
		targetTransform = tt;
		offset = offv;
	}

	public void ShowText(string text,Color col)
	{
		renderer.material.color = col;
		gameObject.GetComponent<TextMesh>().text = text;
	}
}
