/*
 * Guides a first-time player through the combo screen while ComboSelectionMenuManager.state is
 * Tutorial: first the combo list, then the add button, then the inventory. It lifts the UI being
 * taught under tutorialPanel and puts it back under originToMoveTo afterwards, and toggles the
 * three pointers so at most one shows. The menu manager drives the steps: its attack coroutine
 * calls PlayingCombo with the clip length, and BuyCombo calls PointInventoryItems. ExitTutorial
 * switches the shared state to Default and hides this object five seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ComboTutorialManager : MonoBehaviour
{
    public GameObject combosContainer;
    public GameObject addButton;
    public GameObject removeButton;
    public GameObject itemsContainer;
    public GameObject priceDisplayer;
    public GameObject tutorialPanel;
    /// <summary>
    /// Parent that lifted objects go back to; tutorialPanel is the parent while they are being
    /// taught.
    /// </summary>
    public GameObject originToMoveTo;
    public GameObject combosPointer;
    public GameObject addPointer;
    public GameObject inventoryPointer;
    public Text descriptionText;
    /// <summary>
    /// The pending wait started by PlayingCombo, stopped by PointAddButton.
    /// </summary>
    Coroutine comboWaitCoroutine;

    private void Start()
    {
        // Start and OnShow make the same choice, at first show and on each reopening.
        if(ComboSelectionMenuManager.state == ComboSelectionMenuManager.ComboMenuStates.Tutorial)
        {
            ShowCombos();
        }
        else
        {
            HideTutorial();
        }
    }
    public void OnShow()
    {
        if (ComboSelectionMenuManager.state == ComboSelectionMenuManager.ComboMenuStates.Tutorial)
        {
            ShowCombos();
        }
        else
        {
            HideTutorial();
        }
    }
    public void ShowCombos()
    {
        // Lifts the combo list into the panel so the first step can highlight it.
        combosContainer.transform.parent = tutorialPanel.transform;
        descriptionText.text = "Select any combo from the list";
        iTween.ScaleFrom(descriptionText.gameObject, iTween.Hash("x", 0f, "y", 0f, "z", 0, "Time", 0.6f, "ignoretimescale", true
          , "EaseType", "easeOutBounce"));

        iTween.ScaleTo(descriptionText.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "Time", 0.6f, "ignoretimescale", true
       , "EaseType", "easeOutBounce", "delay", 1));

        combosPointer.SetActive(true);
        addPointer.SetActive(false);
        inventoryPointer.SetActive(false);
        // The add button only pulses during its own step.
        addButton.GetComponent<TweenScale>().enabled = false;
    }

    public void PlayingCombo(float ofSeconds)
    {
        // The timer starts first, then the panel and list are hidden while the preview attack
        // plays; the add button and price are lifted for the next step.
        comboWaitCoroutine = StartCoroutine(WaitForComboToPlay(ofSeconds));

        combosContainer.transform.parent = originToMoveTo.transform;
        addButton.transform.parent = tutorialPanel.transform;
        priceDisplayer.transform.parent = tutorialPanel.transform;
        combosPointer.SetActive(false);
        priceDisplayer.SetActive(false);
        tutorialPanel.SetActive(false);
        originToMoveTo.SetActive(false);
        itemsContainer.SetActive(false);
    }
    IEnumerator WaitForComboToPlay(float ofSeconds)
    {
        // Ends 0.25 seconds before the clip length. Added to the caller's 0.2 second wait, a 1.5
        // second clip brings the add step 1.45 seconds after the attack starts.
        yield return new WaitForSeconds(ofSeconds - 0.25f);
        priceDisplayer.SetActive(true);
        tutorialPanel.SetActive(true);
        originToMoveTo.SetActive(true);
        itemsContainer.SetActive(true);
        PointAddButton();
    }
    public void PointAddButton()
    {
        // PointAddButton can be called directly, so the pending wait is stopped to keep the add
        // step from showing twice, and what it would have shown again is shown here.
        if (comboWaitCoroutine != null)
        {
            StopCoroutine(comboWaitCoroutine);
            priceDisplayer.SetActive(true);
            tutorialPanel.SetActive(true);
            originToMoveTo.SetActive(true);
            itemsContainer.SetActive(true);
        }
        addButton.GetComponent<TweenScale>().enabled = true;
        descriptionText.text = "Click button to add combo for its price";
        iTween.ScaleFrom(descriptionText.gameObject, iTween.Hash("x", 0f, "y", 0f, "z", 0, "Time", 0.6f, "ignoretimescale", true
          , "EaseType", "easeOutBounce"));

        iTween.ScaleTo(descriptionText.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "Time", 0.6f, "ignoretimescale", true
       , "EaseType", "easeOutBounce", "delay", 1));
        combosPointer.SetActive(false);
        addPointer.SetActive(true);
        inventoryPointer.SetActive(false);
    }
    public void PointInventoryItems()
    {
        // The add button and price go back under the origin, and the start button begins
        // animating.
        addButton.transform.parent = originToMoveTo.transform;
        priceDisplayer.transform.parent = originToMoveTo.transform;

        addButton.GetComponent<TweenScale>().enabled = false;
        descriptionText.text = "Combo is added to your inventory";
        iTween.ScaleFrom(descriptionText.gameObject, iTween.Hash("x", 0f, "y", 0f, "z", 0, "Time", 0.6f, "ignoretimescale", true
          , "EaseType", "easeOutBounce"));

        iTween.ScaleTo(descriptionText.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "Time", 0.6f, "ignoretimescale", true
       , "EaseType", "easeOutBounce", "delay", 1));
        combosPointer.SetActive(false);
        addPointer.SetActive(false);
        inventoryPointer.SetActive(true);
        ComboSelectionMenuManager.instance.startMatchButton.GetComponent<Animator>().enabled = true;
        // The follow-up text appears after 1.5 seconds.
        Invoke("ChangeText", 1.5f);
    }
    void ChangeText()
    {
        descriptionText.text = "You can add upto 3 combos now";
        iTween.ScaleFrom(descriptionText.gameObject, iTween.Hash("x", 0f, "y", 0f, "z", 0, "Time", 0.6f, "ignoretimescale", true
          , "EaseType", "easeOutBounce"));

        iTween.ScaleTo(descriptionText.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "Time", 0.6f, "ignoretimescale", true
       , "EaseType", "easeOutBounce", "delay", 1));
    }

    public void ExitTutorial()
    {
        itemsContainer.transform.parent = originToMoveTo.transform;
        combosPointer.SetActive(false);
        addPointer.SetActive(false);
        inventoryPointer.SetActive(false);
        
        addButton.GetComponent<TweenScale>().enabled = true;
        // Once Default is set, the menu's attack coroutine and BuyCombo stop calling into this
        // object.
        ComboSelectionMenuManager.state = ComboSelectionMenuManager.ComboMenuStates.Default;

        descriptionText.text = "Selected combo will be used by Player to Hit Enemy";
        iTween.ScaleFrom(descriptionText.gameObject, iTween.Hash("x", 0f, "y", 0f, "z", 0, "Time", 0.6f, "ignoretimescale", true
          , "EaseType", "easeOutBounce"));

        iTween.ScaleTo(descriptionText.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "Time", 0.6f, "ignoretimescale", true
       , "EaseType", "easeOutBounce", "delay", 1));

        // The closing text stays for five seconds before the object is hidden.
        Invoke("HideTutorial", 5f);
    }

    public void HideTutorial()
    {
        transform.gameObject.SetActive(false);
    }
}
