/*
 * Runs a shop whose buttons share this component: a manager instance shows the coin balance and
 * holds the selected background button, while each spinner or background button shows one of the
 * selected, toSelect or buy panels and remembers it in openedMenu. Ownership and selection live in
 * PlayerPrefs: Spinner and Background hold the selected ids, and ID plus id or UnlockedBackground
 * plus id equal to the id marks an item as owned. Buy either selects an owned item or, when coins
 * and for spinners the level allow, deducts the price and marks the item owned and selected;
 * either way it shows this button's selected panel and flips the previously selected button back
 * to its select panel. Spinner buttons find that previous button through the manager's UIManager,
 * background buttons through the manager's Store.
 */
using UnityEngine;
using UnityEngine.UI;
public class Store : MonoBehaviour
{



    public GameObject commonMenu;
    public GameObject rareMenu;
    public GameObject epicsMenu;
    public GameObject backgroundsMenu;

    public GameObject locked;
    public GameObject buy;
    public GameObject selected;
    public GameObject toSelect;

    public GameObject manager;
    /// <summary>
    /// The panel shown on this button; Buy hides it before showing another, so Start must have set
    /// it first.
    /// </summary>
    public GameObject openedMenu;

    public GameObject selectedButton;
    public GameObject selectedBackground;

    public Text coinsText;
    public Text lockedText;
    public Text priceText;

    public int currentCoins;
    public int currentLevel;
    public int id;
    /// <summary>
    /// Saved ownership value for this spinner; a missing key reads 0, so the spinner with id 0
    /// counts as owned from the start.
    /// </summary>
    public int prefsID;
    public int price;
    public int levelToReach;
    public int currentSpinner;

    public int currentBackground;
    /// <summary>
    /// Saved ownership value for this background, read the same way as prefsID, so id 0 also counts
    /// as owned by default.
    /// </summary>
    public int unlockedBackgroundID;

    public bool isManager;
    public bool isBackgroundButton;


    void Start()
    {
        //Get Stats
        currentCoins = PlayerPrefs.GetInt("Coins");
        currentLevel = PlayerPrefs.GetInt("Level");
        currentSpinner = PlayerPrefs.GetInt("Spinner");
        // Per-button keys append the id, e.g. ID3 and UnlockedBackground3 for id 3.
        prefsID = PlayerPrefs.GetInt("ID" + id);
        currentBackground = PlayerPrefs.GetInt("Background");
        unlockedBackgroundID = PlayerPrefs.GetInt("UnlockedBackground" + id);

        priceText.text = price.ToString("f0");


        //Check if spinner is selected
        if (isManager == false && isBackgroundButton == false)
        {          
            // The selected check comes first, so the current spinner shows selected whatever its
            // ownership key holds; this button also registers as UIManager's selectedSpinner,
            // which Buy on other buttons relies on.
            if(currentSpinner == id)
            {
                selected.SetActive(true);
                openedMenu = selected;
                manager.GetComponent<UIManager>().selectedSpinner = this.gameObject;
            }
            else if (prefsID == id)
            {
                toSelect.SetActive(true);
                openedMenu = toSelect;
            }
            else
            {
                buy.SetActive(true);
                openedMenu = buy;
            }
        }

        if (isBackgroundButton == true)
        {
            priceText.text = price.ToString("f0");

            if (currentBackground == id)
            {
                selected.SetActive(true);
                openedMenu = selected;
                // Background buttons register on the manager's Store here, where Buy reads and
                // updates the selected one.
                manager.GetComponent<Store>().selectedBackground = this.gameObject;
            }
            else if (unlockedBackgroundID == id)
            {
                toSelect.SetActive(true);
                openedMenu = toSelect;
            }
            else
            {
                buy.SetActive(true);
                openedMenu = buy;
            }
        }

        // Only the manager fills in the coin total here; buttons write coinsText themselves after
        // a purchase.
        if(isManager == true)
        {
            coinsText.text = currentCoins.ToString("f0");
        }
    }



    #region Functions
    /// <summary>
    /// The category menus are exclusive: each Open method activates its own panel and hides the
    /// other three.
    /// </summary>
    public void OpenCommonSpinnersMenu()
    {
        commonMenu.SetActive(true);
        rareMenu.SetActive(false);
        epicsMenu.SetActive(false);
        backgroundsMenu.SetActive(false);
    }

    public void OpenRareSpinnersMenu()
    {
        commonMenu.SetActive(false);
        rareMenu.SetActive(true);
        epicsMenu.SetActive(false);
        backgroundsMenu.SetActive(false);
    }
    public void OpenEpicSpinnersMenu()
    {
        commonMenu.SetActive(false);
        rareMenu.SetActive(false);
        epicsMenu.SetActive(true);
        backgroundsMenu.SetActive(false);
    }

    void OpenSpinnersMenu()
    {

    }

    public void OpenBackgroundsMenu()
    {
        commonMenu.SetActive(false);
        rareMenu.SetActive(false);
        epicsMenu.SetActive(false);
        backgroundsMenu.SetActive(true);
    }



    public void Buy()
    {
        //Get Current selected background and spinner
        currentSpinner = PlayerPrefs.GetInt("Spinner");
        // Selection and coins are re-read because another button may have changed them since
        // Start; currentLevel and prefsID keep their Start and last-Buy values.
        currentBackground = PlayerPrefs.GetInt("Background");
        currentCoins = PlayerPrefs.GetInt("Coins");


        if (isBackgroundButton == false)
        {
            //If we have the spinner in the prefs but " isnt selected" then select it
            if (prefsID == id && currentSpinner != id)
            {

    
                //Select new button
                PlayerPrefs.SetInt("Spinner", id);
                // Reading the saved id back keeps currentSpinner equal to what prefs now hold.
                currentSpinner = PlayerPrefs.GetInt("Spinner");

                //Change UI
                openedMenu.SetActive(false);
                selected.SetActive(true);
                openedMenu = selected;

                //Deselect previous button
                manager.GetComponent<UIManager>().selectedSpinner.GetComponent<Store>().openedMenu.SetActive(false);

                // The previous spinner button switches to its toSelect panel and records it as
                // openedMenu, so its next Buy hides the right panel.
                manager.GetComponent<UIManager>().selectedSpinner.GetComponent<Store>().toSelect.SetActive(true);

                manager.GetComponent<UIManager>().selectedSpinner.GetComponent<Store>().openedMenu = manager.GetComponent<UIManager>().selectedSpinner.GetComponent<Store>().toSelect;



                //Select new button
                manager.GetComponent<UIManager>().selectedSpinner = this.gameObject;
            }
            //Buy new item
            else if (currentLevel >= levelToReach && currentSpinner != id && currentCoins >= price)
            {

                //Deduct coins.
                currentCoins = PlayerPrefs.GetInt("Coins");
                // Owned items never reach this purchase branch, since the first branch takes them
                // unless selected and selected ones fail the id check; e.g. 500 coins and price
                // 300 leave 200, saved at once.
                currentCoins -= price;
                PlayerPrefs.SetInt("Coins", currentCoins);

                //Set new spinner.
                PlayerPrefs.SetInt("Spinner", id);
                currentSpinner = PlayerPrefs.GetInt("Spinner");


                //Save it for later.
                PlayerPrefs.SetInt("ID" + id, id);
                // Saving ID plus id as id marks ownership for later Start calls, and updating
                // prefsID makes this button's next Buy select instead of buy.
                prefsID = id;


                coinsText.text = currentCoins.ToString("f0");

                //Change UI
                openedMenu.SetActive(false);
                selected.SetActive(true);
                openedMenu = selected;



                //Deselect previous button
                manager.GetComponent<UIManager>().selectedSpinner.GetComponent<Store>().openedMenu.SetActive(false);

                manager.GetComponent<UIManager>().selectedSpinner.GetComponent<Store>().toSelect.SetActive(true);

                manager.GetComponent<UIManager>().selectedSpinner.GetComponent<Store>().openedMenu = manager.GetComponent<UIManager>().selectedSpinner.GetComponent<Store>().toSelect;



                //Select new button
                manager.GetComponent<UIManager>().selectedSpinner = this.gameObject;                
            }         
        }
        else if (isBackgroundButton == true)
        {
            //If we have the background in the prefs but " isnt selected" then select it
            if (unlockedBackgroundID == id && currentBackground != id)
            {
                
                //Select new button
                PlayerPrefs.SetInt("Background", id);
                currentBackground = PlayerPrefs.GetInt("Background");

                //Change UI
                openedMenu.SetActive(false);
                selected.SetActive(true);
                openedMenu = selected;

                //Deselect previous button


                manager.GetComponent<Store>().selectedBackground.GetComponent<Store>().openedMenu.SetActive(false);

                // The previous background is reached through the manager's Store, whose
                // selectedBackground must already have been set by the selected background
                // button's Start.
                manager.GetComponent<Store>().selectedBackground.GetComponent<Store>().toSelect.SetActive(true);

                manager.GetComponent<Store>().selectedBackground.GetComponent<Store>().openedMenu = manager.GetComponent<Store>().selectedBackground.GetComponent<Store>().toSelect;



                //Select new button
                manager.GetComponent<Store>().selectedBackground = this.gameObject;
            }
            //Buy new item
            else if (currentBackground != id && currentCoins >= price)
            {

                //Deduct coins.
                currentCoins = PlayerPrefs.GetInt("Coins");
                // Backgrounds need no level; otherwise the purchase matches the spinner path, with
                // UnlockedBackground plus id as the ownership key.
                currentCoins -= price;
                PlayerPrefs.SetInt("Coins", currentCoins);

                //Set new background.
                PlayerPrefs.SetInt("Background", id);
                currentBackground = PlayerPrefs.GetInt("Background");


                //Save it for later.
                PlayerPrefs.SetInt("UnlockedBackground" + id, id);
                // unlockedBackgroundID mirrors the saved key so a later Buy on this button takes
                // the select branch.
                unlockedBackgroundID = id;


                coinsText.text = currentCoins.ToString("f0");

                //Change UI
                openedMenu.SetActive(false);
                selected.SetActive(true);
                openedMenu = selected;



                //Deselect previous button
                manager.GetComponent<Store>().selectedBackground.GetComponent<Store>().openedMenu.SetActive(false);

                manager.GetComponent<Store>().selectedBackground.GetComponent<Store>().toSelect.SetActive(true);

                manager.GetComponent<Store>().selectedBackground.GetComponent<Store>().openedMenu = manager.GetComponent<Store>().selectedBackground.GetComponent<Store>().toSelect;


                
                //Select new button
                manager.GetComponent<Store>().selectedBackground = this.gameObject;
            }
            
        }
        
    }
    #endregion
}
