/*
 * Shows blood overlays for the own and opponent player: each display call waits 0.2 seconds,
 * activates the overlay and fades it toward half alpha, then iTween's oncomplete callback sets
 * alpha to 0 and deactivates it. One instance is kept in a static field, and any later copy
 * destroys its own GameObject in Awake.
 */
using UnityEngine;

public class InGameEffectsMenuManager : MonoBehaviour {
    
	public GameObject ownPlayerBlood;
	public GameObject opponentPlayerBlood;
    public GameObject ownPlayerLowPowerBlood;
    
	private static InGameEffectsMenuManager mInstance = null;
    public static InGameEffectsMenuManager instance{
        get{
            return mInstance;
        }
    }
    public void Awake(){
        if (mInstance == null) {
            mInstance = this;
        }else{
            Debug.Log("DESTROY");
            Destroy(gameObject);
        }
    }


	// Use this for initialization
	void Start () {
	}

	public void displayOwnPlayerBoold()
	{
		Invoke("showOwnPlayerBoold",0.2f);
	}
	
	void showOwnPlayerBoold()
	{
		ownPlayerBlood.SetActive(true);
		iTween.FadeTo(ownPlayerBlood, iTween.Hash("alpha", 0.5f,"Time",0.7f,"oncompletetarget",this.gameObject,"oncomplete","hideOwnPlayerBoold"));
	}

	void hideOwnPlayerBoold()
	{
		iTween.FadeTo(ownPlayerBlood, iTween.Hash("alpha", 0,"Time",0f));
		ownPlayerBlood.SetActive(false);
	}

	public void displayOpponentPlayerBoold()
	{
		Invoke ("showOpponentPlayerBoold",0.2f);
	}

	void showOpponentPlayerBoold()
	{
		opponentPlayerBlood.SetActive (true);
		iTween.FadeTo(opponentPlayerBlood, iTween.Hash("alpha", 0.5f,"Time",0.7f,"oncompletetarget",this.gameObject,"oncomplete","hideOpponentPlayerBoold"));
	}
	
	void hideOpponentPlayerBoold()
	{
		iTween.FadeTo(opponentPlayerBlood, iTween.Hash("alpha", 0,"Time",0f));
		opponentPlayerBlood.SetActive(false);
	}
	
	/// <summary>
	/// The low-power overlay has no fade or timer; it stays active until hideOwnLowPowerSprite is
	/// called.
	/// </summary>
	public void displayOwnLowPowerSprite()
	{
		ownPlayerLowPowerBlood.SetActive (true);
	}
	
	public void hideOwnLowPowerSprite()
	{
		ownPlayerLowPowerBlood.SetActive (false);
	}


}
