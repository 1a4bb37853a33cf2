/*
 * Runs the combo selection screen: a row of combo buttons locked by level progress, an inventory
 * of bought combos saved as JSON through GameConstants, and a preview in which player1 plays the
 * chosen attack on player2. Awake picks Default or Tutorial mode once from an unlock flag. Start
 * reads the buttons, sets the locks and the allowed count, then rebuilds the inventory from saved
 * slots through InitialiseComboData, AddItem and UpdateExistingItem. comboNumber is shared state:
 * BuyCombo, Attack and MoveUpTheCombo set it, and AddItem, MoveSelectionSpriteTo, Impact and
 * MaintainDistance read it, so it must be set before those calls. BackButton, SaveEssentialData
 * and StartMatch pass the lists to GameConstants.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ComboSelectionMenuManager : MonoBehaviour
{
        public enum ComboMenuStates { Default, Tutorial }
        /// <summary>
        /// Static, so ComboTutorialManager reads it, and its ExitTutorial switches it back to
        /// Default.
        /// </summary>
        public static ComboMenuStates state;

        public enum ComboTutorialStates { Combos, AddCombos, Inventory }
        public static ComboTutorialStates tutorialStates;

        public GameObject combosTutorialManager;

        /// <summary>
        /// Ten save slots, allocated in Start; index i matches slot i in GameConstants.SelectCombo
        /// and GetCombo.
        /// </summary>
        public string[] savedToJson_String;
        /// <summary>
        /// One record per distinct combo owned, with counts holding how many copies it has.
        /// </summary>
        public List<ComboData> comboData = new List<ComboData>(10);
        /// <summary>
        /// One entry per copy, so a combo owned twice appears twice; its Count is what gets
        /// compared with the allowed total.
        /// </summary>
        public List<int> myCombos = new List<int>();
        /// <summary>
        /// Instantiated inventory rows, each named after its combo number so UpdateExistingItem can
        /// find it by name.
        /// </summary>
        public List<GameObject> inventoryItems = new List<GameObject>();

        public Transform player1;
        public Transform player2;
        Animator playerAnim;
        Animator enemyAnim;

        public Transform cameraObject;
        /// <summary>
        /// Index shared by combosList, ComboNames, ComboNamesAbreviations, CombosUnlock_AtLevel and
        /// Attacking_Distance_ComboGetup.
        /// </summary>
        public int comboNumber;
        /// <summary>
        /// Recomputed every frame in Update; MaintainDistance uses it as the current gap between
        /// the fighters.
        /// </summary>
        public float Distance;

        //Attack
        Vector3 playerPosition;
        Vector3 enemyPosition;
        Vector3 playerRotation;
        Vector3 enemyRotation;
        GameObject menuPlayer;
        PlayerInstantiationScript menuPlayerInstantiation;
        /// <summary>
        /// The running attack timer, stopped before a new attack starts or when one is forced to
        /// stop.
        /// </summary>
        Coroutine playerCR_GetLength;
        /// <summary>
        /// True from Attack until Reset runs.
        /// </summary>
        bool attacking;

        public Scrollbar mainCombosScrollBar;
        public GameObject goToUpdate;
        public GameObject startMatchButton;
        public GameObject addToInventoryButton;
        public GameObject combosContainer;
        public List<GameObject> combosList;
        public GameObject selectionSprite;
        GameObject insufficientAmountDialog;
        public Color32 colorforSelected;
        Color defaultColor;
        /// <summary>
        /// Index of the button currently tinted with colorforSelected.
        /// </summary>
        int lastComboSelected;
        /// <summary>
        /// Set by Attack when a different combo is asked for mid-attack; ResetAttack replays it.
        /// </summary>
        int resetComboNumber;
        /// <summary>
        /// Keeps Update easing the scrollbar until it reaches the end.
        /// </summary>
        bool animateStart = true;
        /// <summary>
        /// These track panel visibility so Show and Hide triggers are not sent twice.
        /// </summary>
        bool combosShown = true;
        bool inventoryShown = true;
        /// <summary>
        /// Delay before the panels auto-hide: set to 2 after a hide is scheduled, 3 by
        /// ShowInventory and 5 by OnShow.
        /// </summary>
        float invokeDelay = 2f;
        /// <summary>
        /// Placeholder appended by RetrieveDataFromJson before each slot is parsed over it.
        /// </summary>
        ComboData emptyElement = new ComboData();
        string emptyString = string.Empty;
        /// <summary>
        /// Set in Start to 3 or 4 from levelsUnlocked.
        /// </summary>
        public int totalCombosAllowed;
        public Text comboNameDisplayer;
        public Text inventoryRemainingCombos;

        [Header("Inventory Buttons and Panels")]
        public GameObject combosPanel;
        public GameObject myInventory;
        public GameObject inventoryContainer;
        public GameObject showCombosButton;
        public GameObject showInventoryButton;
        public GameObject priceDisplayer;
        public GameObject[] Locks;
        public UnityEngine.Events.UnityEvent OnCombosShown;
        public UnityEngine.Events.UnityEvent OnCombosHide;
        /// <summary>
        /// One past the highest unlocked combo index; MoveUpTheCombo uses it as the cursor's upper
        /// bound.
        /// </summary>
        int totalCombosUnlocked;
        bool initialisationCall = false;

    [Header("For Testing Purpose")]
    public string currentComboState;
        /// <summary>
        /// Set by the first instance to run Awake; ComboTutorialManager reaches the start button
        /// through it.
        /// </summary>
        public static ComboSelectionMenuManager instance;
        public int levelsUnlocked;
        public float distanceToMaintain;
        public Vector3 vect;

        /// <summary>
        /// The remove button disabled while one combo is left, with its text colour, so AddedButton
        /// can restore both.
        /// </summary>
        Button lastDisabledButton;
        Color colorOfRemoveText;

        private void Awake()
        {

            if (instance == null)
            {
                instance = this;
            }

            // Tutorial mode happens only once: the flag is set at once, so later openings start in
            // Default.
            string tutorialName = "ComboTutorial";

            if (GameConstants.isItemUnlocked(tutorialName))
            {
                state = ComboMenuStates.Default;
            }
            else
            {
                 state = ComboMenuStates.Tutorial;
                 GameConstants.unlockItem(tutorialName);
            }
        }
        void Start()
        {

            // Uses whatever GameConstants.TotalAllowedCombos held before it is recomputed below;
            // this only affects the initial capacity.
            myCombos = new List<int>(GameConstants.TotalAllowedCombos);
            // Child i becomes button i and gets abbreviation i, so the child count must not exceed
            // ComboNamesAbreviations.
            for (int i = 0; i < combosContainer.transform.childCount; i++)
            {
                combosList.Add(combosContainer.transform.GetChild(i).gameObject);
                combosList[i].transform.GetChild(0).GetComponent<Text>().text = GameConstants.ComboNamesAbreviations[i];
            }
            // The untinted colour is read from the first button, so the container needs at least
            // one child.
            defaultColor = combosList[0].GetComponent<Image>().color;

            // The slots must exist before InitialiseComboData reads into them.
            savedToJson_String = new string[10];

            playerPosition = player1.transform.position;
            enemyPosition = player2.transform.position;
            playerRotation = player1.transform.eulerAngles;
            enemyRotation = player2.transform.eulerAngles;
            playerAnim = player1.transform.GetComponent<Animator>();
            enemyAnim = player2.transform.GetComponent<Animator>();

            // In the GAME substate the preview fighters are hidden, and Attack only moves the
            // selection.
            if (MenuManager.subState == MenuManager.SubMenuState.MAIN_MENU)
            {
            }
            else if (MenuManager.subState == MenuManager.SubMenuState.GAME)
            {

                player1.gameObject.SetActive(false);
                player2.gameObject.SetActive(false);
            }
            // Must run before the allowed count below, because it sets levelsUnlocked.
            InitialiseLocks();

        // For example, 3 unlocked levels give 3 combos and 4 give 4. The value is also written to
        // GameConstants because BuyCombo and MoveUpTheCombo compare with that copy.
        if (levelsUnlocked < 4)
            {
                totalCombosAllowed = 3;
                GameConstants.TotalAllowedCombos = 3;
            }
            else
            {
                totalCombosAllowed = 4;
                GameConstants.TotalAllowedCombos = 4;
            }

            InitialiseComboData();

            // With nothing saved, the current comboNumber is bought; BuyCombo charges no coins for
            // combo 0.
            if (myCombos.Count < 1)
            {
                BuyCombo();
                Debug.Log("Buying our first Combo");
            }
        }
        /// <summary>
        /// Reopening: the highlight moves after the delay and hidden panels are shown again.
        /// </summary>
        public void OnShow(float delay)
        {
            Invoke("MoveToCurrentCombo", delay);
         if (!inventoryShown)
         {
             ShowInventory();
         }
    
     if (!combosShown)
        {
            ShowCombos();
        }

        // Set after the Show calls, so it applies to a later CheckIfCombosSelected and not to the
        // ones those calls make.
        invokeDelay = 5f;
    }
        void MoveToCurrentCombo()
        {
            MoveSelectionSpriteTo(combosList[comboNumber]);

        }
        void InitialiseLocks()
        {
            // The last match wins, so levelsUnlocked ends as the highest unlocked level among ten:
            // with levels 1 to 3 unlocked it is 3.
            for (int i = 0; i < 10; i++)
            {
                if (GameConstants.isItemUnlocked("1_Level_" + (i + 1)))
                {
                    levelsUnlocked = i + 1;
                }
            }
            if (levelsUnlocked <= 0)
                levelsUnlocked = 1;
            // Each lock is moved under button i, so Locks must not be longer than combosList.
            for (int i = 0; i < Locks.Length; i++)
            {
                Locks[i].transform.parent = combosList[i].transform;
                // A combo opens when its required level is strictly below levelsUnlocked: with
                // levelsUnlocked 3, a combo needing level 2 opens and one needing 3 stays locked.
                if (GameConstants.CombosUnlock_AtLevel[i] < levelsUnlocked)
                {
                    Locks[i].SetActive(false);
                    // With locks 0 to 2 open this ends as 3.
                    totalCombosUnlocked = i + 1;
                }
                else
                {
                    // A locked combo shows its required level and its button cannot be clicked.
                    Locks[i].transform.GetChild(0).GetComponent<Text>().text = "Complete Level " + GameConstants.CombosUnlock_AtLevel[i];
                    Locks[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -45);
                    Locks[i].transform.GetComponent<RectTransform>().localScale = Vector3.one;
                    combosList[i].GetComponent<Button>().interactable = false;
                }

            }

        }

        void InitialiseComboData()
        {
            RetrieveDataFromJson();

            // Each saved record is replayed counts times. For a record of combo 2 with counts 2,
            // the first pass adds a row and myCombos becomes [2]; the second finds 2 owned, so
            // UpdateExistingItem raises the row label to 2 and myCombos becomes [2, 2].
            for (int i = 0; i < comboData.Count; i++)
            {
                for (int j = 0; j < comboData[i].counts; j++)
                {
                    if (myCombos.Contains(comboData[i].comboNumber))
                    {
                        comboNumber = comboData[i].comboNumber;
                        UpdateExistingItem();
                    }
                    else
                    {
                        myCombos.Add(comboData[i].comboNumber);
                        comboNumber = comboData[i].comboNumber;
                    // An owned combo's button is hidden from the list.
                    combosList[comboNumber].gameObject.SetActive(false);
                        Debug.Log("Turning off Combonumber : " + comboNumber + "   Name:  " + combosList[comboNumber].name);
                        initialisationCall = true;
                        AddItem();
                        Debug.Log("Added Combo Number: " + comboNumber);
                    }
                }
            }
        // With one combo or none left, the remove button is disabled through the delayed
        // DisableRemoveButton.
        if (myCombos.Count <= 1)
        {
            Invoke("DisableRemoveButton", 0.3f);
        }
    }

        /// <summary>
        /// The tint moves from lastComboSelected to comboNumber rather than to target, so callers
        /// pass combosList[comboNumber].
        /// </summary>
        public void MoveSelectionSpriteTo(GameObject target)
        {
            selectionSprite.transform.parent = target.transform;
            selectionSprite.transform.localPosition = Vector3.zero;
            selectionSprite.gameObject.SetActive(false);

        if (lastComboSelected != comboNumber)
            {
                combosList[lastComboSelected].GetComponent<Image>().color = defaultColor;
                lastComboSelected = comboNumber;
            }
            combosList[comboNumber].GetComponent<Image>().color = colorforSelected;

            comboNameDisplayer.text = GameConstants.ComboNames[comboNumber];

        // The name pops in from zero scale and is scaled back to 1 after a one second delay;
        // ignoretimescale keeps both working when Time.timeScale is 0.
        iTween.ScaleFrom(comboNameDisplayer.gameObject, iTween.Hash("x", 0f, "y", 0f, "z", 0, "Time", 0.6f, "ignoretimescale", true
          , "EaseType", "easeOutBounce"));

        iTween.ScaleTo(comboNameDisplayer.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "Time", 0.6f, "ignoretimescale", true
       , "EaseType", "easeOutBounce", "delay", 1));

        // For example, two copies owned with three allowed shows "2 / 3".
        inventoryRemainingCombos.text = myCombos.Count + " / " + totalCombosAllowed;

            CheckIfCombosSelected();
        }
        public void CheckIfCombosSelected()
        {
            // Only an exact match counts as full: the add and price controls are hidden, the start
            // button animates, and hides are scheduled unless one is already pending.
            if (myCombos.Count == totalCombosAllowed)
            {
                addToInventoryButton.gameObject.SetActive(false);
                priceDisplayer.gameObject.SetActive(false);
                startMatchButton.GetComponent<Animator>().enabled = true;
                if (inventoryShown && !IsInvoking("HideInventory"))
                {
                    Invoke("HideInventory", invokeDelay);
                    Debug.Log("Hide Inventory");
                }
                if (combosShown && !IsInvoking("HideCombos"))
                {
                    Invoke("HideCombos", invokeDelay);
                    Debug.Log("Hide Combos");
                }
                // Put back to the default after scheduling, so later checks wait 2 seconds.
                invokeDelay = 2f;

            }
            else
            {
                addToInventoryButton.gameObject.SetActive(true);
                priceDisplayer.gameObject.SetActive(true);
                startMatchButton.GetComponent<Animator>().enabled = false;
                // CancelInvoke with no name cancels every pending Invoke on this behaviour,
                // including ShowBtn_* and DisableRemoveButton.
                if (IsInvoking("HideInventory") || IsInvoking("HideCombos"))
                {
                    CancelInvoke();
                }

                if (!inventoryShown)
                {
                    ShowInventory();
                }
                if (!combosShown)
                {
                    ShowCombos();
                }
            }
        }

        /// <summary>
        /// After an add, moves the cursor to another combo that can still be bought.
        /// </summary>
        void MoveUpTheCombo()
        {
            // No move once the inventory is full.
            if (myCombos.Count >= GameConstants.TotalAllowedCombos)
                return;

            // Past the last combo there is nothing above, so the cursor steps back.
            if (comboNumber + 1 >= GameConstants.CombosUnlock_AtLevel.Length || GameConstants.CombosUnlock_AtLevel[comboNumber + 1] >= levelsUnlocked || myCombos.Contains(comboNumber + 1))
            {
                // The next combo is blocked, so the cursor scans forward past owned combos within
                // the unlocked range if it can, else backward. With 3 unlocked, comboNumber 0 and
                // {0, 1} owned, it steps to 1, skips it as owned and stops at 2.
                if ((comboNumber + 1) < totalCombosUnlocked)
                {
                comboNumber++;
                    while (comboNumber < totalCombosUnlocked && myCombos.Contains(comboNumber))
                    {
                        comboNumber++;
                    }
                }
                else
                {
                    comboNumber--;
                while (comboNumber>0 && myCombos.Contains(comboNumber))
                {
                    comboNumber--;
                }
                }
            // A forward scan that ran off the unlocked range steps back down, skipping owned
            // combos.
            if(comboNumber == totalCombosUnlocked)
            {
                comboNumber--;
                while (comboNumber > 0 && myCombos.Contains(comboNumber))
                {
                    comboNumber--;
                }
            }
            MoveSelectionSpriteTo(combosList[comboNumber]);
            }
            else
            {
            // The next combo is unlocked and not owned, so the cursor just steps to it.
            comboNumber++;
            MoveSelectionSpriteTo(combosList[comboNumber]);

        }

        }
        void Update()
        {
            currentComboState = state.ToString();
            // Kept current for MaintainDistance.
            Distance = Vector3.Distance(player1.transform.position, player2.position);

            // Eases the scrollbar 10% of the remaining gap per frame, for example from 0.9 to
            // 0.91. Because the first branch runs below 0.999, the easing only stops once the
            // value reaches 0.999.
            if (animateStart && mainCombosScrollBar.value < 0.999f)
            {
                mainCombosScrollBar.value = Mathf.Lerp(mainCombosScrollBar.value, 1, 0.1f);
            }
            else if (animateStart && mainCombosScrollBar.value > 0.99f)
            {
                animateStart = false;
                selectionSprite.transform.localPosition = Vector3.zero;
            }

        }

        /// <summary>
        /// The reopen button appears one second after the Hide trigger.
        /// </summary>
        public void HideInventory()
        {
            myInventory.GetComponent<Animator>().SetTrigger("Hide");
            Invoke("ShowBtn_Inventory", 1f);
            inventoryShown = false;
        }
        private void ShowBtn_Inventory()
        {
            showInventoryButton.SetActive(true);
        }
        public void ShowInventory()
        {
            myInventory.GetComponent<Animator>().SetTrigger("Show");
            showInventoryButton.SetActive(false);
            inventoryShown = true;

            // If the inventory is still full, the check below hides it again after 3 seconds.
            invokeDelay = 3f;

            CheckIfCombosSelected();
        }
        public void HideCombos()
        {
            combosPanel.GetComponent<Animator>().SetTrigger("Hide");
            Invoke("ShowBtn_Combos", 1f);
            combosShown = false;
        }
        private void ShowBtn_Combos()
        {
            showCombosButton.gameObject.SetActive(true);
            // Raised only once the reopen button appears, one second after HideCombos.
            OnCombosHide.Invoke();
        }
        public void ShowCombos()
        {
            combosPanel.GetComponent<Animator>().SetTrigger("Show");
            showCombosButton.SetActive(false);
            combosShown = true;

            // OnCombosShown fires one second after the Show trigger.
            Invoke("RaiseCombosShown", 1f);
        }
        void RaiseCombosShown()
        {
            OnCombosShown.Invoke();
        }
        public void Attack(int cNumber)
        {
            // Mid-attack, a different combo forces a stop and is remembered in resetComboNumber;
            // the same combo is ignored.
            if (attacking)
            {
                if (cNumber != comboNumber)
                {
                    resetComboNumber = cNumber;
                    ForceStopAnimation();
                }
                return;
            }
            if (MenuManager.subState == MenuManager.SubMenuState.GAME)
            {
                comboNumber = cNumber;
                MoveSelectionSpriteTo(combosList[comboNumber]);
                return;
            }

            // Stops any earlier timer so that its Reset cannot cut this attack short.
            if (playerCR_GetLength != null)
            {
                StopCoroutine(playerCR_GetLength);
            }

            attacking = true; comboNumber = cNumber;
            // The animator parameters, MaintainDistance and Impact all read comboNumber, so it is
            // set first.
            playerAnim.SetFloat("AttackNum", comboNumber);
            playerAnim.SetTrigger("Attack_");
            MaintainDistance();
            Impact();
            playerCR_GetLength = StartCoroutine(getLengthOfAnimation_Attack());
            MoveSelectionSpriteTo(combosList[comboNumber]);
        }
        void Impact()
        {
            enemyAnim.SetFloat("ImpactNum", comboNumber);
            enemyAnim.SetTrigger("Impact_");
        }
        /// <summary>
        /// Waits 0.2 seconds so the Animator has entered the attack clip on layer 0 before its
        /// length is read. With a 1.5 second clip, Reset runs 0.2 + 1.2 = 1.4 seconds after the
        /// attack starts. In Tutorial mode the tutorial gets the clip length.
        /// </summary>
        IEnumerator getLengthOfAnimation_Attack()
        {
            yield return new WaitForSeconds(0.2f);
            var clipInfo = playerAnim.GetCurrentAnimatorClipInfo(0);
            float time = clipInfo[0].clip.length;

        if (state == ComboMenuStates.Tutorial)
            {
                combosTutorialManager.GetComponent<ComboTutorialManager>().PlayingCombo(time);
            }
            yield return new WaitForSeconds(time - 0.3f);

            Reset();
        }
        public void Reset()
        {
            player1.transform.position = playerPosition;
            player1.transform.eulerAngles = playerRotation;

            player2.transform.position = enemyPosition;
            player2.transform.eulerAngles = enemyRotation;

            attacking = false;
        }
        /// <summary>
        /// attacking stays true until the delayed Reset, so Attack calls within those 0.1 seconds
        /// are still treated as mid-attack.
        /// </summary>
        void ForceStopAnimation()
        {
            if (playerCR_GetLength != null)
            {
                StopCoroutine(playerCR_GetLength);
            }

            playerAnim.SetTrigger("ForceStop");
            enemyAnim.SetTrigger("ForceStop");
            float resetTiming = 0.1f;
            Invoke("Reset", resetTiming);

        }
        void ResetAttack()
        {
            Attack(resetComboNumber);
        }
        /// <summary>
        /// Moves player1 along the line to player2 by Distance minus the combo's target. With
        /// Distance 3 and a target of 1.2, it moves 1.8 closer, leaving 1.2; a target larger than
        /// Distance moves it away. Distance comes from the last Update.
        /// </summary>
        public void MaintainDistance()
        {
            distanceToMaintain = GameConstants.Attacking_Distance_ComboGetup[comboNumber];

            vect = player2.transform.position - player1.transform.position;
            vect = vect.normalized;
            vect *= (Distance - distanceToMaintain);
            player1.transform.position += vect;
        }
        public void BuyCombo()
        {
            // Buying stops when the inventory is full or this combo is already owned.
            if (myCombos.Count >= GameConstants.TotalAllowedCombos || myCombos.Contains(comboNumber))
            {
                return;
            }

        if (state == ComboMenuStates.Tutorial)
            {
                combosTutorialManager.GetComponent<ComboTutorialManager>().PointInventoryItems();
            }

        int coins = GameConstants.getCoins();
            // Combo 0 is free; any other needs at least CombosPrice coins. With 50 coins and a
            // price of 100, the dialog opens. It is instantiated only once while the field still
            // holds it.
            if ((coins <= 0 || coins < GameConstants.CombosPrice) && comboNumber > 0)
            {
                if (insufficientAmountDialog == null)
                {
                    insufficientAmountDialog = Instantiate(PrefabsContainer.instance.InsufficientAmountDialogue);
                }
                return;
            }

            if (comboNumber > 0)
            {
                coins -= GameConstants.CombosPrice;
                GameConstants.updateCoins(coins);
            }
            combosList[comboNumber].gameObject.SetActive(false);

            if (myCombos.Contains(comboNumber))
            {
                UpdateExistingItem();
            }
            else
            {
                myCombos.Add(comboNumber);
                // A new record starts with one copy.
                ComboData input = new ComboData();
                input.counts = 1;
                input.comboNumber = comboNumber;
                input.name = GameConstants.ComboNamesAbreviations[comboNumber];
                comboData.Add(input);
                AddItem();
            }
        }

        void UpdateExistingItem()
        {
            // Finds the row by the name AddItem gave it, the combo number as a string.
            goToUpdate = inventoryItems.Find(i => i.name == string.Empty + comboNumber);
            int counts = int.Parse(goToUpdate.GetComponent<InventoryItem>().counts.text);
            counts++;
            goToUpdate.GetComponent<InventoryItem>().counts.text = string.Empty;
            goToUpdate.GetComponent<InventoryItem>().counts.text = string.Empty + counts;
            myCombos.Add(comboNumber);

            // The record is raised only while it is below the label. During loading the record
            // already holds its full count, so replaying it does not count copies twice.
            for (int i = 0; i < comboData.Count; i++)
            {
                if (comboData[i].comboNumber == comboNumber && comboData[i].counts < counts)
                {
                    comboData[i].counts++;
                }
            }
        }
        public void AddItem()
        {
            myInventory.gameObject.SetActive(true);
            // The new row shows 1, with its count text hidden until UpdateExistingItem raises it.
            GameObject current = Instantiate(PrefabsContainer.instance.InventoryComboItem, inventoryContainer.transform);
            current.GetComponent<InventoryItem>().name.text = GameConstants.ComboNamesAbreviations[comboNumber];
            current.GetComponent<InventoryItem>().counts.text = string.Empty + 1;
            current.GetComponent<InventoryItem>().comboNumber = comboNumber;
            string eventName = "Combo";
            Dictionary<string, object> input = new Dictionary<string, object>();
            input.Add("Combo Name", current.GetComponent<InventoryItem>().name.text + " : " + comboNumber);
            // Sends a "Combo" analytics event whose value joins the abbreviation and the number,
            // as "name : 2".
            UnityEngine.Analytics.Analytics.CustomEvent(eventName, input);
            current.GetComponent<InventoryItem>().counts.gameObject.SetActive(false);
            current.name = string.Empty + comboNumber;

            inventoryItems.Add(current);

            inventoryRemainingCombos.text = myCombos.Count + " / " + totalCombosAllowed;

            CheckIfCombosSelected();

            // The cursor moves to the next candidate, then the remove button is re-enabled.
            MoveUpTheCombo();
            initialisationCall = false;
            AddedButton();
    }

        public void SaveDataToJson()
        {

            // Records fill slots 0 upward, and the remaining slots are cleared to empty strings so
            // that old entries do not come back.
            for (int i = 0; i < 10; i++)
            {
                if (i < comboData.Count)
                {
                    savedToJson_String[i] = JsonUtility.ToJson(comboData[i]);

                    GameConstants.SelectCombo(i, savedToJson_String[i]);
                }
                else
                {
                    savedToJson_String[i] = emptyString;
                    GameConstants.SelectCombo(i, savedToJson_String[i]);

                }
            }
        }
        public void RetrieveDataFromJson()
        {
            // Appends one placeholder per non-empty slot, then parses slot i into entry i. This
            // matches SaveDataToJson, which fills the slots from 0 without gaps. Entries are
            // appended, so it runs once, from Start.
            for (int i = 0; i < 10; i++)
            {
                savedToJson_String[i] = GameConstants.GetCombo(i);
                if (savedToJson_String[i] != string.Empty)
                {
                    comboData.Add(emptyElement);
                }

            }
            for (int i = 0; i < comboData.Count; i++)
            {
                comboData[i] = JsonUtility.FromJson<ComboData>(savedToJson_String[i]);
            }

        }

        public void SaveEssentialData()
        {
            SaveDataToJson();
            // Hands GameConstants the same list objects, not copies.
            GameConstants.SelectedCombos = myCombos;
            GameConstants.MyCombosData = comboData;
        }
        public void BackButton()
        {
            SaveDataToJson();
            GameConstants.SelectedCombos = myCombos;
            GameConstants.MyCombosData = comboData;

            BackgroundMusicController.instance.playButtonClickSound();
            // Returns to the main menu, resumes the paused game, or opens the map, then destroys
            // this whole menu hierarchy.
            if (MenuManager.subState == MenuManager.SubMenuState.MAIN_MENU)
            {
                CameraAdjustments.moveCameraFromComboSelectionToMain = true;
                Instantiate(PrefabsContainer.instance.MainMenuPrefab);
            }
            else if (MenuManager.subState == MenuManager.SubMenuState.GAME)
            {
                Time.timeScale = 1;
            }
            else
            {
                MenuManager.state = MenuManager.MenuState.MAP_MENU;
                Instantiate(PrefabsContainer.instance.mapMenu);
            }
            Destroy(transform.root.gameObject);

        }
        public void StartMatch()
        {
            GameConstants.SelectedCombos = myCombos;
            GameConstants.MyCombosData = comboData;
        }

        public void RemovedCombo()
        {
            Invoke("DisableRemoveButton", 0.1f);
        }

        /// <summary>
        /// The remove button is the second child of the second inventory row; its text colour is
        /// saved before it is dimmed.
        /// </summary>
        void DisableRemoveButton()
        {
            if (myCombos.Count <= 1)
            {
                lastDisabledButton = inventoryContainer.transform.GetChild(1).transform.GetChild(1).GetComponent<Button>();
                lastDisabledButton.interactable = false;
                colorOfRemoveText = lastDisabledButton.transform.GetChild(0).GetComponent<Text>().color;
                // Translucent green, alpha 100 of 255.
                Color32 disabledTextColor = new Color32(0, 255, 0, 100);
                lastDisabledButton.transform.GetChild(0).GetComponent<Text>().color = disabledTextColor;
            }
        }
        void AddedButton()
        {
            if(lastDisabledButton != null)
            {
                lastDisabledButton.interactable = true;
                lastDisabledButton.transform.GetChild(0).GetComponent<Text>().color = colorOfRemoveText;
            }
        }

        public void OnPressingScroll()
        {
            Debug.Log("OnPressing");
        }
        public void OnRealeasingScroll()
        {
            Debug.Log("OnReleasing");
        }
    }
