/*
 * Runs a skin-selection menu as a singleton. It keeps a Doodler array alongside a
 * MiniatureController array of thumbnails, and stores the current skin name under the PlayerPrefs
 * key "CurrentSkin". Start compares the array sizes with LoadSkin's bodies, sets up every doodler
 * and saves through Saver. DeactivateDoodlersOnStart shows only the current skin. ClickDoodler
 * shows the doodler that was clicked, and a second click on it selects or buys it. The shared
 * selectedDoodler must be set by one of those two methods before the select or buy path runs, and
 * selectedMiniature is only set by ClickDoodler.
 */
using UnityEngine;

public class DoodlersController : MonoBehaviour
{
    public Doodler[] doodler;
    private Doodler selectedDoodler;
    private MiniatureController selectedMiniature;

    public GameObject button;
    public TextMesh buttonText;
    public TextMesh nameText;

    string currentSkin;
    GameObject miniaturePrice;

    public MiniatureController[] miniatures;


    /// <summary>
    /// Backing field for Instance; Awake fills it with the first controller that wakes.
    /// </summary>
    static DoodlersController instance = null;
    public static DoodlersController Instance
    {
        get
        {
            return instance;
        }
    }
    void Awake()
    {
        // A later duplicate destroys its whole GameObject and returns before touching instance, so
        // Instance keeps pointing at the first controller.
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
        // Both count checks only log errors, and SetUpDoodler runs in either branch, so a mismatch
        // is reported but setup still happens.
        int numOfLoadedSkin = LoadSkin.Instance.bodies.Length;
        int numOfDoodlerSkin = doodler.Length;
        if (numOfDoodlerSkin != miniatures.Length)
        {
            Debug.LogError("nie zgadza sie ilosc miniaturek i doodlerow, pewnie nie dodales nowej miniaturki");
        }

        if (numOfLoadedSkin != numOfDoodlerSkin)
        {
            Debug.LogError("nie zgadza się ilość doodlerów w pokoju i w LoadSkin! "
                + "W pokoju: " + numOfDoodlerSkin
                + " w LoadSkin: " + numOfLoadedSkin);
            Debug.LogError("pewnie dodales do LoadSkin a w pokoju cos zjebales ");
            Debug.LogError("jezeli to się nie zgadza to nic nie działa");
            SetUpDoodler();
        }
        else
        {
            SetUpDoodler();
        }
        // Read after setup; DeactivateDoodlersOnStart and the button logic in ClickDoodler compare
        // skinName against this value.
        currentSkin = PlayerPrefs.GetString("CurrentSkin");
    }
    /// <summary>
    /// Each doodler initialises itself first, and only then does one Saver call store them all,
    /// rather than one save per doodler.
    /// </summary>
    void SetUpDoodler()
    {
        for (int i = 0; i < doodler.Length; i++)
        {
            doodler[i].SetUpDoodler();
        }
        Saver.Instance.SaveDoodlers();
    }
    /// <summary>
    /// Same pattern as SetUpDoodler: every doodler rechecks its unlock state, then a single save
    /// follows the loop.
    /// </summary>
    public void CheckIfDoodlersUnlocked()
    {
        for (int i = 0; i < doodler.Length; i++)
        {
            doodler[i].CheckIfUnlocked();
        }
        Saver.Instance.SaveDoodlers();
    }

    /// <summary>
    /// Compares against currentSkin, which Start reads. Every doodler with a different skinName is
    /// hidden, and the matching one becomes selectedDoodler and has its name shown. If two doodlers
    /// share the name, the last one wins; if none matches, selectedDoodler keeps its old value.
    /// </summary>
    public void DeactivateDoodlersOnStart()
    {
        for (int i = 0; i < doodler.Length; i++)
        {


            if (doodler[i].skinName != currentSkin)
            {
                doodler[i].gameObject.SetActive(false);
            }
            else
            {
                selectedDoodler = doodler[i];
                ChangeName();
            }
        }

        //turn off button
        button.SetActive(false);
    }

    /// <summary>
    /// On the first click on a new doodler, only that doodler stays active and is stored together
    /// with its miniature; it waves if unlocked, and its name is shown. Clicking the already
    /// selected doodler again goes to SelectOrBuyDoodler. In both cases the button is then hidden
    /// or shown for the new state.
    /// </summary>
    public void ClickDoodler(Doodler _doodler, MiniatureController _miniature)
    {
        if (_doodler != selectedDoodler)
        {
            //select doodler pokazanie

            for (int i = 0; i < doodler.Length; i++)
            {
                if (doodler[i] != _doodler)
                {

                    doodler[i].gameObject.SetActive(false);
                }
                else
                {
                    doodler[i].gameObject.SetActive(true);
                    selectedDoodler = doodler[i];
                    selectedMiniature = _miniature;
                    if (selectedDoodler.unlocked == true)
                    {
                        selectedDoodler.DoodlerWave();
                    }
                    ChangeName();

                }
            }
        }
        else
        {
            //przycisk
            SelectOrBuyDoodler();
        }

        // turn on button
        if (selectedDoodler.unlockedOnlyByStars && !selectedDoodler.unlocked)
        {
            // Star-only doodlers cannot be bought with points in SelectOrBuyDoodler, so they get
            // no button while they are locked.
            button.SetActive(false);
        }
        else if (currentSkin == selectedDoodler.skinName)
        //jezeli doodler jest obecny i zywy wyłączam przycisk
        {
            // This also covers the second click after a successful select or buy, because
            // SelectDoodler has just set currentSkin to this skin.
            button.SetActive(false);
        }
        else
        {
            button.SetActive(true);


            ChangeTextOnButton();
        }
    }
    /// <summary>
    /// Hides the price only on the first miniature linked to this doodler; the loop stops at that
    /// match and does nothing when there is none.
    /// </summary>
    public void TurnOffMiniaturePrice(Doodler doodler)
    {
        for (int i = 0; i < miniatures.Length; i++)
        {
            if (miniatures[i].doodler == doodler)
            {
                miniatures[i].HidePrice();
                break;
            }
        }
    }
    /// <summary>
    /// An unlocked doodler is simply selected. A locked one is bought and selected only when Afford
    /// is true and it is not star-only; otherwise only the error sound and animation play and no
    /// state changes.
    /// </summary>
    public void SelectOrBuyDoodler()
    {
        if (selectedDoodler.unlocked == true)
        {
            SelectDoodler();
        }
        else
        {
            if (selectedDoodler.Afford() && !selectedDoodler.unlockedOnlyByStars)
            {
                // BuyDoodler unlocks the doodler and charges for it before SelectDoodler stores it
                // as the current skin.
                BuyDoodler();
                SelectDoodler();
                Baba.Instance.Nod();
            }
            else
            {
                ClickSound.Instance.CantBuy();
                MenuPointsAnimation.Instance.PlayError();
            }
        }
    }
    private void SelectDoodler()
    {
        // Stored in PlayerPrefs so Start reads it back on the next load, and mirrored in
        // currentSkin so later comparisons see it without rereading.
        PlayerPrefs.SetString("CurrentSkin", selectedDoodler.skinName);
        currentSkin = selectedDoodler.skinName;
        LoadSkin.Instance.LoadSkinInMenu();

        //animacja
        //play animation
        selectedDoodler.HappyDoodler();
        // zmiana koloru przycisku na "kupiony" 
        button.GetComponent<SpriteRenderer>().color = Color.white;

        //przycisk znika i wali sie bli czkawka
        button.SetActive(false);
    }
    /// <summary>
    /// Uses selectedMiniature, which only ClickDoodler assigns, and subtracts selectedDoodler.price
    /// from the points.
    /// </summary>
    private void BuyDoodler()
    {

        Debug.Log("Doodler " + selectedDoodler + " kupiony");
        selectedDoodler.UnlockDoodler();
        selectedMiniature.HidePrice();
        //remove points
        PointsAndStarsCotroller.Instance.SubtractPoints(selectedDoodler.price);
        //play animation
        ClickSound.Instance.KaChing();
        MenuPointsAnimation.Instance.PlayRemove();
    }

    /// <summary>
    /// Sets the button label from the DoodlersButton component: chooseString for an unlocked
    /// doodler, buyString for a locked one.
    /// </summary>
    private void ChangeTextOnButton()
    {
        if (selectedDoodler.unlocked == true)
        {
            buttonText.text = button.GetComponent<DoodlersButton>().chooseString;
        }
        else
        {
            //jak mozesz to kupisz
            if (selectedDoodler.Afford())
            {
                buttonText.text = button.GetComponent<DoodlersButton>().buyString;

            }
            else
            {
                buttonText.text = button.GetComponent<DoodlersButton>().buyString;
            }
        }
    }
    private void ChangeName()
    {
        nameText.text = selectedDoodler.doodlerName;
    }
}
