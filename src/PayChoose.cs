/*
 * A panel that offers two payment choices. Picking one calls its callback with the charge id, and
 * any choice or close destroys the panel.
 */
using UnityEngine;

public class PayChoose : MonoBehaviour
{
	public OnEventWithStr _chooseSZF;
	public OnEventWithStr _chooseZFB;
	public GameObject _SZF;
	public string _chargeId;
	
	public void init(OnEventWithStr chooseSZF, OnEventWithStr chooseZFB,string chargeId , bool szfshow = true)
	{
		_chooseSZF = chooseSZF;
		_chooseZFB = chooseZFB;
		transform.localPosition = new Vector3(0, 0, -650);
		// When szfshow is false the _SZF choice is hidden, and the other choice stays.
		_SZF.SetActive(szfshow);
		_chargeId = chargeId;
	}
	
	void selectZFB()
	{
		if(_chooseZFB != null)
		{
			_chooseZFB(_chargeId);
		}
		Destroy(this.gameObject);
	}
	
	void selectSZF()
	{
		if(_chooseSZF != null)
		{
			_chooseSZF(_chargeId);
		}
		Destroy(this.gameObject);
	}
	
	void close()
	{
		Destroy(this.gameObject);
	}
}
