/*
 * Keeps the menu's keyboard and pad selection in step with the current menu screen, and switches
 * between mouse control and pad/keyboard control. Awake keeps the first instance as the static
 * Instance and destroys later ones. Each Update polls WhichScreen.Instance; on a change it selects
 * that screen's first item and rewires explicit navigation links through ChangeNavigationInObject.
 * Unless dontChangeNaviagtion is set, Update then watches mouse and axis input to switch modes,
 * and finally plays a click whenever the EventSystem selection changes. currentSelected is the
 * shared record of what to select again when pad control resumes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GuiNavigationManager : MonoBehaviour {

    /// <summary>
    /// Static singleton reference, set in Awake and read through Instance.
    /// </summary>
    static GuiNavigationManager instance = null;
    public static GuiNavigationManager Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// EventSystem whose selection this class drives: mouse mode clears it and pad/keyboard mode
    /// puts currentSelected back into it.
    /// </summary>
    public EventSystem mainMenuEvents;

    /// <summary>
    /// Items selected on entering each screen. firstSelectedDoodlers and firstSelectedSettings are
    /// overwritten at runtime by sub-screens, so returning to shop or settings selects the tab
    /// visited last.
    /// </summary>
    [Header("First Selected")]
    public GameObject firstSelectedMainMenu;
    public GameObject firstSelectedDoodlers;
    public GameObject firstSelectedPerks;
    public GameObject firstSelectedSinglePlayer;
    public GameObject firstSelectedDifficulty;
    public GameObject firstSelectedSettings;
    public GameObject firstSelectedSettingsControls;
    public GameObject firstSelectedSettingsControlsPad;
    public GameObject firstSelectedSettingsSounds;
    public GameObject firstSelectedSettingsVideo;
    public GameObject firstSelectedSettingsLanguages;
    public GameObject firstSelectedSettingsCredits;

    /// <summary>
    /// Selects which of the four explicit neighbour slots ChangeNavigationInObject writes.
    /// </summary>
    public enum NavigationDirection
    {
        up,
        down,
        left,
        right
    }

    /// <summary>
    /// Item to select when pad/keyboard mode resumes. It is saved by SwitchToMouse and set on every
    /// screen change and by SetSelection.
    /// </summary>
    GameObject currentSelected;
    /// <summary>
    /// selection and previousSelection compare the EventSystem's selected object between frames to
    /// trigger the click sound.
    /// </summary>
    GameObject selection;
    GameObject previousSelection;

    //Main Menu
    [Header("Main menu")]
    public Button newGameButton;
    public Button shopButton;

    //Shop
    [Header("Shop")]
    public Button matchButton;
    public Button perksButton;
    public Button goldBeanButton;

    //Settings
    [Header("Settings")]
    public Button controlButton;
    public Button soundsButton;
    public Button videoButton;
    public Button languageButton;
    public Button keyboardButton;
    public Button padButton;
    public Button slowEnemyButton;
    public Button profile1Button;
    public Button profile2Button;
    public Toggle fullScreenToggle;
    public Slider musicSlider;
    public Toggle russianToggle;

    //Difficulty
    [Header("Difficulty")]
    public Button easyButton;
    public Button hardButton;

    public enum NavigationType
    {
        mouse,
        pad
    }
    public NavigationType navigationType;

    public Button backButton;

    /// <summary>
    /// Copied every frame from WhichScreen.Instance; previousScreen holds the last handled value,
    /// so each change is acted on once.
    /// </summary>
    [HideInInspector]
    public WhichScreen.ScreenName currentScreen;
    WhichScreen.ScreenName previousScreen;

    /// <summary>
    /// Set by mouse movement or a click and cleared only by SwitchToPadOrKeyboard, so mouse mode is
    /// reapplied every frame until axis input arrives.
    /// </summary>
    bool mouseIsMovig;
    float cursorPosition;
    float visibleCursorTimer = 1.5f;
    float timeLeftToHideCursor;

    bool screenWasChanged;
    /// <summary>
    /// When true, Update skips mouse detection and mode switching and leaves the current mode in
    /// place; screen changes and click sounds still run.
    /// </summary>
    public bool dontChangeNaviagtion = false;


    /// <summary>
    /// A second instance destroys its whole GameObject and returns, leaving the first as Instance.
    /// </summary>
    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }

    }

    void Start()
    {
        SetUp();
    }

    /// <summary>
    /// Locks the cursor and selects the main menu's first item. currentSelected must be set before
    /// SwitchToPadOrKeyboard, because that call selects it.
    /// </summary>
    void SetUp()
    {
        Cursor.lockState = CursorLockMode.Locked;
        timeLeftToHideCursor = visibleCursorTimer;
        mainMenuEvents.firstSelectedGameObject = firstSelectedMainMenu;
        currentSelected = firstSelectedMainMenu;
        currentScreen = WhichScreen.ScreenName.main;
        previousScreen = WhichScreen.ScreenName.main;
        SwitchToPadOrKeyboard();
    }
    void Update()
    {
        // Screen changes are handled first, so the new screen's selection is in place before mode
        // switching and the click check run.
        CheckIfScreenWasChanged();

        if (!dontChangeNaviagtion)
        {
            CheckIfMouseIsMoving();
            ChooseNavigationType();
        }

        CheckIfSelectionWasChanged();
    }



    void CheckIfScreenWasChanged()
    {
        // Requires WhichScreen.Instance to exist on every frame.
        currentScreen = WhichScreen.Instance.currentScreen;
        if (previousScreen != currentScreen)
        {
            SetNavigationInScreen(currentScreen);
            previousScreen = currentScreen;
        }
    }

    /// <summary>
    /// Plays ChangeSelectionClick on any change of EventSystem.current's selection, including a
    /// change to null.
    /// </summary>
    void CheckIfSelectionWasChanged()
    {
        selection = EventSystem.current.currentSelectedGameObject;

        if (previousSelection != selection)
        {
            ClickSound.Instance.ChangeSelectionClick();
            previousSelection = selection;
        }

    }

    /// <summary>
    /// For each screen, sets currentSelected, selects it, and rewrites explicit links on shared
    /// buttons, mainly backButton, whose neighbours differ per screen. A null target clears that
    /// direction, which in Explicit navigation mode leaves no neighbour there.
    /// </summary>
    void SetNavigationInScreen(WhichScreen.ScreenName newScreen)
    {
        switch (newScreen)
        {
            case WhichScreen.ScreenName.main:

                currentSelected = firstSelectedMainMenu;
                mainMenuEvents.SetSelectedGameObject(currentSelected);
                break;

            case WhichScreen.ScreenName.singlePlayer:
                // Restores the level map's own remembered selection and sets moveCamera on
                // LevelsNavigation when entering single player.
                LevelsNavigation.Instance.moveCamera = true;
                currentSelected = LevelsNavigation.Instance.currentObjectSelected;
                mainMenuEvents.SetSelectedGameObject(currentSelected);
                break;

            // easyButton's left link goes to hardButton only when LevelController records hard as
            // completed; otherwise it goes to backButton. backButton's right and up lead to
            // easyButton either way.
            case WhichScreen.ScreenName.difficulty:

                currentSelected = firstSelectedDifficulty;
                mainMenuEvents.SetSelectedGameObject(currentSelected);
                //change navigation
                if (LevelController.Instance.hardCompleted)
                {
                    ChangeNavigationInObject(easyButton, NavigationDirection.left, hardButton);
                    ChangeNavigationInObject(backButton, NavigationDirection.right, easyButton);
                    ChangeNavigationInObject(backButton, NavigationDirection.up, easyButton);
                }
                else
                {
                    ChangeNavigationInObject(easyButton, NavigationDirection.left, backButton);
                    ChangeNavigationInObject(backButton, NavigationDirection.right, easyButton);
                    ChangeNavigationInObject(backButton, NavigationDirection.up, easyButton);
                }
                break;

            // backButton's up link goes to goldBeanButton while AllBeanBought is false, otherwise
            // to matchButton; its down and left are cleared. UpgradesNavigation is marked
            // uninitialised here and initialised on perks.
            case WhichScreen.ScreenName.shop:
                //set current screen
                currentSelected = firstSelectedDoodlers;
                mainMenuEvents.SetSelectedGameObject(currentSelected);

                //change navigation
                if (!GoldBeanInShop.Instance.AllBeanBought)
                {
                    ChangeNavigationInObject(backButton, NavigationDirection.up, goldBeanButton);
                }
                else
                {
                    ChangeNavigationInObject(backButton, NavigationDirection.up, matchButton);
                }

                ChangeNavigationInObject(backButton, NavigationDirection.down, null);
                ChangeNavigationInObject(backButton, NavigationDirection.left, null);
                ChangeNavigationInObject(backButton, NavigationDirection.right, matchButton);

                UpgradesNavigation.Instance.initialized = false;
                break;

            // Storing perksButton as firstSelectedDoodlers makes the next visit to shop start on
            // the perks button instead of the inspector's choice.
            case WhichScreen.ScreenName.perks:
                //set current screen
                firstSelectedDoodlers = perksButton.gameObject;
                currentSelected = firstSelectedPerks;
                mainMenuEvents.SetSelectedGameObject(currentSelected);

                UpgradesNavigation.Instance.initialized = true;
                break;

            // Selects firstSelectedSettings, which each sub-screen case below replaces with its
            // own tab button. For example, after settingsAudio, returning here selects
            // soundsButton.
            case WhichScreen.ScreenName.settings:
                //set current screen
                currentSelected = firstSelectedSettings;
                mainMenuEvents.SetSelectedGameObject(currentSelected);
                //change navigation
                ChangeNavigationInObject(backButton, NavigationDirection.up, videoButton);
                ChangeNavigationInObject(backButton, NavigationDirection.down, null);
                ChangeNavigationInObject(backButton, NavigationDirection.right, videoButton);

                break;

            // Clearing keyboardButton's left and padButton's right leaves no neighbour beyond the
            // ends of the tab row. The pad screen below points those links at the profile buttons
            // instead.
            case WhichScreen.ScreenName.settingsControlsKeyboard:
                //set current screen
                firstSelectedSettings = controlButton.gameObject;
                currentSelected = firstSelectedSettingsControls;
                mainMenuEvents.SetSelectedGameObject(currentSelected);
                //change navigation
                ChangeNavigationInObject(backButton, NavigationDirection.up, slowEnemyButton);
                ChangeNavigationInObject(backButton, NavigationDirection.down, null);
                ChangeNavigationInObject(keyboardButton, NavigationDirection.left, null);
                ChangeNavigationInObject(padButton, NavigationDirection.right, null);
                break;

            case WhichScreen.ScreenName.settingsControlsPad:
                //set current screen
                firstSelectedSettings = controlButton.gameObject;
                currentSelected = firstSelectedSettingsControlsPad;
                mainMenuEvents.SetSelectedGameObject(currentSelected);
                //change navigation
                ChangeNavigationInObject(backButton, NavigationDirection.up, profile1Button);
                ChangeNavigationInObject(backButton, NavigationDirection.down, null);
                ChangeNavigationInObject(keyboardButton, NavigationDirection.left, profile1Button);
                ChangeNavigationInObject(padButton, NavigationDirection.right, profile2Button);
                break;

            case WhichScreen.ScreenName.settingsAudio:
                //set current screen                
                firstSelectedSettings = soundsButton.gameObject;
                currentSelected = firstSelectedSettingsSounds;
                mainMenuEvents.SetSelectedGameObject(currentSelected);
                //change navigation
                ChangeNavigationInObject(backButton, NavigationDirection.up, musicSlider);
                ChangeNavigationInObject(backButton, NavigationDirection.down, null);
                break;

            case WhichScreen.ScreenName.settingsVideo:
                //set current screen
                firstSelectedSettings = videoButton.gameObject;
                currentSelected = firstSelectedSettingsVideo;
                mainMenuEvents.SetSelectedGameObject(currentSelected);
                //change navigation
                ChangeNavigationInObject(backButton, NavigationDirection.up, fullScreenToggle);
                ChangeNavigationInObject(backButton, NavigationDirection.down, null);
                break;
            case WhichScreen.ScreenName.settingsLanguages:
                //set current screen
                firstSelectedSettings = languageButton.gameObject;
                currentSelected = firstSelectedSettingsLanguages;
                mainMenuEvents.SetSelectedGameObject(currentSelected);
                //change navigation
                ChangeNavigationInObject(backButton, NavigationDirection.up, russianToggle);
                ChangeNavigationInObject(backButton, NavigationDirection.down, null);

                break;
            // Unlike the other sub-screens, this case keeps whatever was selected on arrival as
            // firstSelectedSettings. backButton's up and down point to itself, so vertical input
            // stays on it.
            case WhichScreen.ScreenName.settingsCredits:
                //set current screen; with the mouse nothing is selected, so the last first item stays
                if (mainMenuEvents.currentSelectedGameObject != null)
                    firstSelectedSettings = mainMenuEvents.currentSelectedGameObject;
                currentSelected = firstSelectedSettingsCredits;
                mainMenuEvents.SetSelectedGameObject(currentSelected);
                //change navigation
                ChangeNavigationInObject(backButton, NavigationDirection.up, backButton);
                ChangeNavigationInObject(backButton, NavigationDirection.down, backButton);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// A mouse axis reading above 2, or a left click, shows the cursor and sets mouseIsMovig, which
    /// ChooseNavigationType acts on in the same frame.
    /// </summary>
    void CheckIfMouseIsMoving()
    {
        if (Mathf.Abs(Input.GetAxis("Mouse X")) > 2F || Mathf.Abs(Input.GetAxis("Mouse Y")) > 2F || Input.GetMouseButtonDown(0))
        {
            timeLeftToHideCursor += 0.2F;
            Cursor.visible = true;
            // The lock state ends as Confined, keeping the cursor inside the window.
            Cursor.lockState = CursorLockMode.None;
            Cursor.lockState = CursorLockMode.Confined;
            mouseIsMovig = true;
        }
    }
    /// <summary>
    /// Selectable.navigation is a struct, so each case copies it, sets one neighbour and assigns
    /// the copy back; changing the copy alone would not reach the Selectable. changedObject must
    /// not be null.
    /// </summary>
    public void ChangeNavigationInObject(Selectable changedObject, NavigationDirection direction, Selectable target)
    {
        switch (direction)
        {
            case NavigationDirection.up:
                Navigation navigation_up = changedObject.navigation;
                navigation_up.selectOnUp = target;
                changedObject.navigation = navigation_up;
                break;

            case NavigationDirection.down:
                Navigation navigation_down = changedObject.navigation;
                navigation_down.selectOnDown = target;
                changedObject.navigation = navigation_down;
                break;

            case NavigationDirection.left:
                Navigation navigation_left = changedObject.navigation;
                navigation_left.selectOnLeft = target;
                changedObject.navigation = navigation_left;
                break;

            case NavigationDirection.right:
                Navigation navigation_right = changedObject.navigation;
                navigation_right.selectOnRight = target;
                changedObject.navigation = navigation_right;
                break;

            default:
                break;

        }


    }
    /// <summary>
    /// Mouse mode is applied first. Then any Vertical or Horizontal reading above 0.2 while the
    /// cursor is visible switches back, and since that switch hides the cursor it fires only once
    /// per change.
    /// </summary>
    void ChooseNavigationType()
    {
        if (mouseIsMovig)
        {
            SwitchToMouse();
        }

        float verticalAxis = Mathf.Abs(Input.GetAxis("Vertical"));
        float horizontalAxis = Mathf.Abs(Input.GetAxis("Horizontal"));
        // If mouse and axis input arrive in the same frame, this runs after SwitchToMouse, so
        // pad/keyboard mode wins.
        if (verticalAxis > 0.2F | horizontalAxis > 0.2F)
        {
            if (Cursor.visible)
            {
                SwitchToPadOrKeyboard();
            }

        }
    }
    /// <summary>
    /// Saves the selection before clearing it, but only when it is not null. This way, repeated
    /// calls while the mouse keeps moving do not overwrite the saved item.
    /// </summary>
    void SwitchToMouse()
    {
        navigationType = NavigationType.mouse;

        if (mainMenuEvents.currentSelectedGameObject != null)
        {
            currentSelected = mainMenuEvents.currentSelectedGameObject;
        }

        mainMenuEvents.SetSelectedGameObject(null);
    }

    /// <summary>
    /// Also called from SetUp. Hides and locks the cursor, resets the cursor timer and the mouse
    /// flag, and selects currentSelected again.
    /// </summary>
    public void SwitchToPadOrKeyboard()
    {
        navigationType = NavigationType.pad;

        timeLeftToHideCursor = visibleCursorTimer;
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        mouseIsMovig = false;
        mainMenuEvents.SetSelectedGameObject(currentSelected);
    }

    /// <summary>
    /// Updates currentSelected as well as the EventSystem, so this item is the one reselected after
    /// a round trip through mouse mode.
    /// </summary>
    public void SetSelection(GameObject target)
    {
        currentSelected = target;
        mainMenuEvents.SetSelectedGameObject(currentSelected);
    }
}
