using UnityEngine;
using AssemblyCSharp;
using UnityEngine.Purchasing;

#pragma warning disable 219

public class CashScript : MonoBehaviour {	
	public static CashScript instance;
	public UILabel valueLabel;
	public int cashValue;
	public GameObject cashBg;
	// Use this for initialization
	void Start () {
		// Set before deactivating, so enableNow stays reachable through instance in every mode.
		instance = this;
		if ( GameConstants.mode == GameConstants.GameMode.DAILY_CHALLENGE )
		{
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	public void enableNow()
	{
		cashBg.SetActive(true);	
		cashValue = cashValue+1;
		valueLabel.text = string.Empty+cashValue;
		iTween.MoveTo(cashBg , iTween.Hash("y", 0 , "easetype" ,iTween.EaseType.easeInOutSine, "time" , 0.5f , "islocal" , true));
		// Each point restarts the three-second timer, so the box hides 3 s after the last point.
		CancelInvoke("hideNow");
		Invoke("hideNow" , 3);
	}

	void OnEnable()
	{
		
	}
	
	void hideNow()
	{
		iTween.MoveTo(cashBg , iTween.Hash("y", -200 , "easetype" ,iTween.EaseType.easeInOutSine, "time" , 1f , "islocal" , true));
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
