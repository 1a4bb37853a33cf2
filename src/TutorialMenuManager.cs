/*
 * Runs a timed, step-by-step tutorial. Awake hides every attack button and the HUD canvas, then
 * schedules the first step. Each StartFor method shows one button with its pointer and sets the
 * instruction text. The matching Performed method checks state and its attacks flag, marks the
 * step done, hides the buttons and uses Invoke to schedule the next method by name. The chain runs
 * jab, kick, cut punches, combo, end message, closeButtonCliced, which tears down the tutorial and
 * loads the main menu. Invoke finds methods by their string names, so renaming any of them
 * silently breaks the chain.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// HeadText    - tutorial
/// Description - help label to direct the user
/// How it Work - when a given action is performed we get a message to lead to the next label
///             , this should go till the end of the tutorial
/// </summary>
public class TutorialMenuManager : MonoBehaviour
{

    /// <summary>
    /// distroyInstructionPanel hides this label's parent object, which takes down the whole
    /// instruction box.
    /// </summary>
    public Text instructionLabel;
    // InstructionBar is used for animation to apear and hide.
    public GameObject InstructionBar;
    public GameObject closeButton;
    // attackButtons are reference to the buttons 
    public GameObject punchesButton;
    public GameObject kicksButton;
    public GameObject doublePunchButton;
    public GameObject cutPunchesButton;
    public GameObject comboButton;
    public GameObject switchButton;
    // pointers are reference to the pointer view
    public GameObject pointer_punchesButton;
    public GameObject pointer_kicksButton;
    public GameObject pointer_doublePunchButton;
    public GameObject pointer_cutPunchesButton;
    public GameObject pointer_comboButton;
    public GameObject pointer_switchButton;
    // Arrow is reference to the object arrow UI
    public GameObject arrow;
    //  This tells any creation will only happen one time no duplication
    public bool[] attacks;
    // The end of tutorial
    public bool tutorialEnded = false;
   //  following are the different states of the tutorial that would be important
    // to determine what button to enable for each state
    private enum TutorialState
    {
        /// <summary>
        /// State is set only to JAB or CROSS in this class. The Performed guards reject the other
        /// listed values, so in practice the attacks flags tell the steps apart.
        /// </summary>
        JAB,
		CROSS,
		UPPER_CUT_RIGHT,
		UPPER_CUT_LEFT,
		HOOK_RIGHT,
		HOOK_LEFT,
		DOUBLE_TAP,
		COMBO,
		Move_Up,
		Move_Right,
		Move_Left,
		Move_Down,
		Switch_Player,
		FINISHED
	};
	
	/// <summary>
	/// This holds JAB, the first member, until a StartFor method assigns it.
	/// </summary>
	private TutorialState state;
	/// <summary>
	/// Only the first instance to wake is kept here. Later instances leave it unchanged.
	/// </summary>
	public static TutorialMenuManager instance;
	/// <summary>
	/// The wait in seconds between a completed step and the next one. displayPracticeMessage
	/// doubles it.
	/// </summary>
	private int delayBetweenNextAction = 3;

    void Awake()
    {
        if (instance == null)
            instance = this;
        // initializing the static controll variable to false
        tutorialEnded = false;
        // initializing some varaibles
        attacks = new bool[7];
        // Each index marks one step as done: 0 jab, 1 kick, 2 cut punches, 3 double punch, 4
        // combo, 5 switch, 6 weapon.
        for(int i = 0; i< attacks.Length; i++){
        attacks[i] = false;
        }
        if (HUDMenu.Share)
        {
        }
        comboButton.gameObject.SetActive(false);

        SetAllButton_Inactive();
        // The first prompt appears 4 seconds after the scene wakes.
        Invoke("StartForJab", 4);
        // Needs an active object tagged HUD with a Canvas. Without one, FindWithTag returns null
        // and this line throws.
        GameObject.FindWithTag("HUD").GetComponent<Canvas>().enabled = false;
        // initializing some varaibles
        GameConstants.inTutorialAttackWithWeapon = false;
        GameConstants.inTutotialSubstitute = false;
    }
    /// <summary>
    /// Called after every completed step, so only the button of the next scheduled step becomes
    /// visible.
    /// </summary>
    void SetAllButton_Inactive()
    {
        punchesButton.gameObject.SetActive(false);
        kicksButton.gameObject.SetActive(false);
        doublePunchButton.gameObject.SetActive(false);
        cutPunchesButton.gameObject.SetActive(false);
        comboButton.gameObject.SetActive(false);
        switchButton.gameObject.SetActive(false);

        pointer_punchesButton.gameObject.SetActive(false);
        pointer_kicksButton.gameObject.SetActive(false);
        pointer_doublePunchButton.gameObject.SetActive(false);
        pointer_cutPunchesButton.gameObject.SetActive(false);
        pointer_comboButton.gameObject.SetActive(false);
        pointer_switchButton.gameObject.SetActive(false);
    }
    void PressAgain() {
        instructionLabel.text = "Press Again to Perform another Attack";
    }
    void StartForJab()
	{
        // If the step is already flagged done, a late or repeated Invoke does nothing.
        if (attacks[0] == true)
            return;
		state = TutorialState.JAB;
        punchesButton.gameObject.SetActive(true);
        pointer_punchesButton.gameObject.SetActive(true);
        instructionLabel.text = " Tap button to Perform a Jab or Hook";
    }


    public void JabPerformed()
    {
        // Unlike the other handlers, this one rejects the LEFT variants of the states.
        if (state == TutorialState.FINISHED || state == TutorialState.UPPER_CUT_LEFT || state == TutorialState.HOOK_LEFT || state == TutorialState.DOUBLE_TAP)
            return;
        if (attacks[0] == true)
            return;

        instructionLabel.text = "Great!!!";
        animateLabel();
        SetAllButton_Inactive();
        
        // The flag is set before scheduling, so taps during the 3-second delay return at the check
        // above.
        attacks[0] = true;
        Invoke("StartForKick", delayBetweenNextAction);
    }

    void StartForKick()
	{
        if (attacks[1] == true)
            return;

       
        // Every step from here on uses CROSS, so state stays the same between steps.
        state = TutorialState.CROSS;
        kicksButton.gameObject.SetActive(true);
        pointer_kicksButton.gameObject.SetActive(true);
        instructionLabel.text = "Tap this button to Perform Kick";
        
    }

     void KicksPerformed()
    {
        if (state == TutorialState.FINISHED || state == TutorialState.UPPER_CUT_RIGHT || state == TutorialState.HOOK_RIGHT || state == TutorialState.DOUBLE_TAP)
            return;
        if (attacks[1] == true)
            return;


        instructionLabel.text = "Great!!!";
        animateLabel();
        SetAllButton_Inactive();
        
        attacks[1] = true;
        // Kick leads to cut punches after delayBetweenNextAction seconds (3).
        Invoke("StartForCutPunches", delayBetweenNextAction);
    }

    void StartForCutPunches()
    {
        if (attacks[2] == true)
            return;

        state = TutorialState.CROSS;
        cutPunchesButton.gameObject.SetActive(true);
        pointer_cutPunchesButton.gameObject.SetActive(true);
        instructionLabel.text = "Tap, To Perform a Cross Punch!";
    }
    void CutPunchesPerformed()
    {
        if (state == TutorialState.FINISHED || state == TutorialState.UPPER_CUT_RIGHT || state == TutorialState.HOOK_RIGHT || state == TutorialState.DOUBLE_TAP)
            return;
        if (attacks[2] == true)
            return;


        instructionLabel.text = "Great!!!";
        animateLabel();
        SetAllButton_Inactive();
        
        attacks[2] = true;
        // This goes to the combo step, not the double punch step.
        Invoke("StartForCombo", delayBetweenNextAction);
    }

    /// <summary>
    /// No button or pointer is activated here; only the state and text change.
    /// </summary>
    void StartForDoublePunch()
    {
        if (attacks[3] == true)
          return;

        state = TutorialState.CROSS;
        instructionLabel.text = "Tap, To Perform Double Punch!";
        

    }

    void DoublePunchPerformed()
    {
        if (state == TutorialState.FINISHED || state == TutorialState.UPPER_CUT_RIGHT || state == TutorialState.HOOK_RIGHT || state == TutorialState.DOUBLE_TAP)
            return;

        if (attacks[3] == true)
          return;
      
        instructionLabel.text = "Great!!!";
        animateLabel();
        SetAllButton_Inactive();
        
        attacks[3] = true;
        Invoke("StartForCombo", delayBetweenNextAction);
    }

    void StartForCombo()
    {
        if (attacks[4] == true)
            return;

        state = TutorialState.CROSS;
        comboButton.gameObject.SetActive(true);
        pointer_comboButton.gameObject.SetActive(true);
        instructionLabel.text = "Tap, To Perform Combo!";
    }

    void ComboPerformed()
    {
        if (state == TutorialState.FINISHED || state == TutorialState.UPPER_CUT_RIGHT || state == TutorialState.HOOK_RIGHT || state == TutorialState.DOUBLE_TAP)
            return;
        if (attacks[4] == true)
            return;


        instructionLabel.text = "Great!!!";
        animateLabel();
        SetAllButton_Inactive();
      
        attacks[4] = true;
        // The end message follows 8 seconds after the combo, not the usual 3.
        Invoke("endOfTutorialMessage", 8);
    }

    void StartForSwitch()
    {
        if (attacks[5] == true)
            return;

        state = TutorialState.CROSS;
        switchButton.gameObject.SetActive(true);
        ActionSwipeListener.instance.EnableAllSubs();
        pointer_switchButton.gameObject.SetActive(true);
        instructionLabel.text = "Tap button To Substitute!";
    }

    void SwitchPerformed()
    {
		if(state== TutorialState.FINISHED || state == TutorialState.UPPER_CUT_RIGHT || state == TutorialState.HOOK_RIGHT || state == TutorialState.DOUBLE_TAP)
			return;
		if (attacks[5] == true)
        return;

        instructionLabel.text = "Great! You called to Substitute the player";
        animateLabel();
        SetAllButton_Inactive();
       
        attacks[5] = true;
        // This also ends the tutorial, after 8 seconds.
        Invoke("endOfTutorialMessage", 8);
    }

    /// <summary>
    /// Resets the shared game values and clears the weapon flag, leaving punch and kick visible for
    /// moving to a weapon. StartAttackWeapon later sets the flag and shows the arrow.
    /// </summary>
    public void StartForWeapon()
    {
        if (attacks[6] == true)
            return;

        GameConstants.ResetNecessaryValues();
        state = TutorialState.CROSS;
        GameConstants.inTutorialAttackWithWeapon = false;
        arrow.gameObject.SetActive(false);
        punchesButton.gameObject.SetActive(true);
        kicksButton.gameObject.SetActive(true);
        comboButton.gameObject.SetActive(false);
        switchButton.gameObject.SetActive(false);
        instructionLabel.text = "Use Joystick to Move towards any weapon to attack with";
    }

    public void StartAttackWeapon()
    {
        if (attacks[6] == true)
            return;

      
        state = TutorialState.CROSS;
        GameConstants.inTutorialAttackWithWeapon = true;
        arrow.gameObject.SetActive(true);
        punchesButton.gameObject.SetActive(true);
        kicksButton.gameObject.SetActive(true);
        comboButton.gameObject.SetActive(false);
        switchButton.gameObject.SetActive(false);
        instructionLabel.text = "Tap Button to attack with this Weapon";
    }

    /// <summary>
    /// Unlike the other steps, punch and kick stay visible afterwards, and the end message follows
    /// after 3 seconds.
    /// </summary>
    void WeaponAttackPerformed()
    {
        if (state == TutorialState.FINISHED || state == TutorialState.UPPER_CUT_RIGHT || state == TutorialState.HOOK_RIGHT || state == TutorialState.DOUBLE_TAP)
            return;
        
        if (attacks[6] == true)
            return;

        instructionLabel.text = "Great!!!";
        animateLabel();
        arrow.gameObject.SetActive(false);
        punchesButton.gameObject.SetActive(true);
        kicksButton.gameObject.SetActive(true);
        comboButton.gameObject.SetActive(false);
        switchButton.gameObject.SetActive(false);
        attacks[6] = true;
        Invoke("endOfTutorialMessage", delayBetweenNextAction);
        
    }


    /// <summary>
    /// Needs an ActionSwipeListener on this same GameObject. It clears combo play, sets
    /// tutorialEnded and closes the tutorial 3 seconds later.
    /// </summary>
    void endOfTutorialMessage()
    {
        GameConstants.ResetNecessaryValues();
        GetComponent<ActionSwipeListener>().playingCombo = false;
        GameConstants.ComboCheck = false;
        instructionLabel.text =  "Thats it for NOW !!!";
         tutorialEnded = true;
        Invoke("closeButtonCliced",  delayBetweenNextAction);
    }

    /// <summary>
    /// With the delay at 3, the panel hides at 6 seconds and the tutorial closes at 7.
    /// </summary>
    void displayPracticeMessage()
    {
        instructionLabel.text = "Do some practice and get your hands on";
        closeButton.SetActive(true);
       
        // instruction bar should close and distroy instruction cliced
        Invoke("distroyInstructionPanel", delayBetweenNextAction * 2);
        Invoke("closeButtonCliced", 7);
    }
    void distroyInstructionPanel()
    {
        // instruction bar should close and distroy instruction box
        instructionLabel.gameObject.transform.parent.gameObject.SetActive(false);
    }
    void animateLabel() {
	}

	  //This function deals with the close button clicked
    public void closeButtonCliced()
    {
        // Destroy takes effect at the end of the frame, so the unlock and scene load below still
        // run.
        Destroy(transform.root.gameObject);
        //Unlock the training item since the tutorial will be displayed once
        GameConstants.unlockItem("Tutorial");
        ControllerScript.LoadMainMenuScene();
    }

    public void settingButtonCliced()
    {
        // Opens the settings menu as a new instance of the shared prefab.
        Instantiate(PrefabsContainer.instance.SettingsMenu);
    }
    
}
