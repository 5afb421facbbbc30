/*
 * Handles menu and in-game button actions: opening and closing sub-menus, saving the player name
 * and background choice, and loading scenes. recentMenu holds the last menu opened, and CloseMenu
 * hides only that one. Going to the main menu or restarting zeroes the saved RPM and resets the
 * time scale to 1 before loading.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{


    public GameObject[] togglesBackground;
    public GameObject spinnersMenu;
    public GameObject BackgroundsMenu;
    public GameObject Settings;
    public GameObject textInput;
    
    public Text coisnText;


    public bool isMainMenu;
    public bool somethingIsOpen;

    [HideInInspector] public GameObject recentMenu;
    /// <summary>
    /// Set by the selected spinner's Store button in its Start and swapped by Store.Buy when
    /// another spinner is chosen.
    /// </summary>
    [HideInInspector] public GameObject selectedSpinner;
    [HideInInspector] public GameObject selectedBackground;

    string playersName;


    private void Start()
    {
        if (isMainMenu == true)
        {         
                coisnText.text = PlayerPrefs.GetInt("Coins").ToString("f0");
                selectedBackground = togglesBackground[0];        
        }
    }


   

    #region Functions
    public void Play()
    {
        playersName = textInput.GetComponent<InputField>().text;
        PlayerPrefs.SetString("PlayerName", playersName);
        SceneManager.LoadScene("MySpinner.io18");
    }

    public void OpenSpinnersMenu()
    {
        spinnersMenu.SetActive(true);
        recentMenu = spinnersMenu;
    }

    public void OpenBackgroundsMenu()
    {
        BackgroundsMenu.SetActive(true);
        recentMenu = BackgroundsMenu;
    }

    /// <summary>
    /// Only the most recently opened menu is hidden, and an Open call must have set recentMenu
    /// first.
    /// </summary>
    public void CloseMenu()
    {
        recentMenu.SetActive(false);
    }

    public void WatchAdForSpeed()
    {
    }

    public void WatchAdForCoins()
    {
    }

    public void Rate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
    }

    public void SelectBackground(int backgroundID)
    {
        PlayerPrefs.SetInt("Background", backgroundID);
    }

    public void MainMenu()
    {
        // Stats loads this value as the player's RPM, so the next match starts from 0.
        PlayerPrefs.SetFloat("RPM", 0);
        Time.timeScale = 1;
        SceneManager.LoadScene("MainMenu");
        
    }

    public void Restart()
    {
        Time.timeScale = 1;
        PlayerPrefs.SetFloat("RPM", 0);
        SceneManager.LoadScene("MySpinner.io18");
    }

    #endregion
}
