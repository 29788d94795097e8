/*
 * A perk button in the upgrades menu. It can be bought with green beans, placed into a default
 * slot or an unlocked additional slot, and taken out again. Selecting or hovering over it shows
 * its title, description and price, and pulses the slot it would go to. Clicking runs
 * BuyChoosePerk, which buys a locked perk, assigns an unassigned one, or removes an assigned one.
 * Every placement runs the MovePerk coroutine, which glides the button to its target while it is
 * disabled and upgradesController.perksAreMoving is set. SetUpPerk must run before any click or
 * move, because only it fetches the Button those steps use.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Perk : MonoBehaviour, ISelectHandler, IDeselectHandler
{

    public string perkName;
    [HideInInspector]
    public int number;
    public ShopPrice shopPrice;
    [HideInInspector]
    public int price;
    public bool unlocked;
    public bool assigned;
    /// <summary>
    /// 0 means the perk is in no slot. In SetUpPerk, 4 sends it to the additional slot and any
    /// other nonzero value sends it to the default slot. ActivatePerk stores the chosen slot's
    /// slotNumber here.
    /// </summary>
    public int assignedSlotNumber;
    public float upgradeValue;

    public string title;
    public string description;

    private Button button;

    public Sprite lockedSprite;
    public Sprite unlockedSprite;

    public Transform perkDefaultPosition;
    public PerkSlot defaultSlot;
    public PerkSlot additionalSlot;
    /// <summary>
    /// Null while the perk sits at its default position. OnHighlightAction tests it to decide
    /// whether to pulse a slot, and RemovePerkFromSlot calls through it, so it must be set whenever
    /// the perk is assigned.
    /// </summary>
    private PerkSlot currentSlot;
    public UpgradesController upgradesController;
    /// <summary>
    /// The approximate time SmoothDamp takes to close the gap to the target, used for both axes in
    /// MovePerk.
    /// </summary>
    float smoothTime = 0.1f;

    private float velocityX;
    private float velocityY;

    public Animator slotAnim;
    public Animator bonusSlotAnim;

    public string keyTitle;
    public string keyDescription;
    private string titleString;
    private string descriptionString;
    bool stringLoaded = false;

    public AudioClip[] shwooshClip;
    public AudioClip[] applyClip;
    AudioSource audioSource;

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        // The flag is set at the top of LoadText, so the lookup runs once, on the first frame,
        // even if a key finds nothing.
        if (stringLoaded == false) LoadText();
    }

    void LoadText()
    {
        stringLoaded = true;

        titleString = LocalizationManager.instance.GetLocalizedValue(keyTitle);
        // A null lookup keeps the title or description already set in the Inspector.
        if (titleString != null)
        {
            title = titleString;
        }
        descriptionString = LocalizationManager.instance.GetLocalizedValue(keyDescription);
        if (descriptionString != null)
        {
            description = descriptionString;
        }
    }

    //**************************************** Wciskanie przyciskow ************************************************

    public void OnSelect(UnityEngine.EventSystems.BaseEventData eventData)
    {
        OnHighlightAction();
    }

    public void OnDeselect(UnityEngine.EventSystems.BaseEventData eventData)
    {
        OnNormalAction();
    }

    public void MouseEnter()
    {
        OnHighlightAction();
    }

    public void MouseExit()
    {
        OnNormalAction();
    }

     void OnHighlightAction()
    {

        ShowPerkDescription();

        //perk nie jest w slocie
        if (!currentSlot)
        {

            //jestli brak perka w default slocie
            if (!defaultSlot.assignedPerk)
            {
                slotAnim.ResetTrigger("Normal");
                slotAnim.SetTrigger("Active");
            }
            //jestli perk w default slocie to sprawdzam czy jest dodatkowy slot - jak jest wolny oznaczam go
            else
            {
                //sprawdza czy dostepny jest jakis bonus slot
                if (upgradesController.additionalSlot.unlocked)
                {
                    //sprawdza czy dodatkowy slot jest wolny
                    if (!additionalSlot.assignedPerk)
                    {
                        //sloty
                        bonusSlotAnim.ResetTrigger("Normal");
                        bonusSlotAnim.SetTrigger("Active");
                    }
                    else
                    {
                        slotAnim.ResetTrigger("Normal");
                        slotAnim.SetTrigger("Active");
                    }
                }
                else if (!upgradesController.additionalSlot.unlocked)
                {
                    //sloty
                    slotAnim.ResetTrigger("Normal");
                    slotAnim.SetTrigger("Active");
                }
            }
        }
    }

    void OnNormalAction()
    {

        // Null text with true clears the description panel when focus leaves the perk.
        upgradesController.ShowDescription(null, null, null, true);

        slotAnim.ResetTrigger("Active");
        slotAnim.SetTrigger("Normal");

        bonusSlotAnim.SetTrigger("Normal");
        bonusSlotAnim.ResetTrigger("Active");

    }

    //**************************************** Level perka ************************************************
    public void SetUpPerk()
    {
        button = gameObject.GetComponent<Button>();

        if (unlocked) button.image.sprite = unlockedSprite;
        else button.image.sprite = lockedSprite;

        // This restores a saved placement. For example, 4 places the perk in the additional slot
        // and 2 in the default slot; 0 leaves it at its default position.
        if (assignedSlotNumber != 0)
        {
            assigned = true;

            if (assignedSlotNumber != 4)
            {
                MovePerkToDefaultSlot();
                currentSlot = defaultSlot;
                defaultSlot.AssignPerkToSlot(this);
            }
            else
            {
                MovePerkToAdditionalSlot();
                currentSlot = additionalSlot;
                additionalSlot.AssignPerkToSlot(this);
            }
        }

    }
    //**************************************** Kliki ************************************************
    public void ShowPerkDescription()
    {
        // The price is the controller's shared current price, not a per-perk value. Afford and
        // Unlocked read the price stored here, so they use the value fetched at the last
        // highlight.
        price = UpgradesController.Instance.actualPerkPrice;
        upgradesController.ShowDescription(description, title, price.ToString(), unlocked);
    }

    public void BuyChoosePerk()
    {
            // Three outcomes: a locked perk is bought if affordable; an unlocked perk not in a
            // slot is placed; an unlocked perk in a slot is removed.
            if (unlocked == false)
            {
                if (Afford() == true)
                {
                    BuyPerk();
                }
                else
                {
                Debug.Log("za malo piniendzy!!!!");
                MenuPointsAnimation.Instance.PlayError();
                ClickSound.Instance.CantBuy();
                Baba.Instance.Hit();
            }
            }
            else
            {
                if (assignedSlotNumber == 0)
                {
                    ActivatePerk();
                }
                else
                {
                    RemovePerkFromSlot();
                }
            }
    }

    bool Afford()
    {
        // The perk is affordable when the balance covers the price exactly or better. For example,
        // 30 beans against a price of 30 gives 0 and passes; against 31 it gives -1 and fails.
        if((Saver.Instance.greenBeans - price) >= 0)
            {
            return true;
        }else
        {
            return false;
        }
    }

    void BuyPerk()
    {
            // Unlocked subtracts the current price before NextBuyPrice advances the shared price,
            // then the new state is saved.
            Unlocked();

            UpgradesController.Instance.NextBuyPrice();

            upgradesController.SavePerks();
    }

    public void Unlocked()
    {
            button.image.sprite = unlockedSprite;
            unlocked = true;
            PointsAndStarsCotroller.Instance.SubtractPoints(price);


        ClickSound.Instance.ClickButton();
        ClickSound.Instance.KaChing();
        MenuPointsAnimation.Instance.PlayAdd();

        upgradesController.priceImage.SetActive(false);

        if(SteamAchivements.Instance) SteamAchivements.Instance.AddSteamStat(SteamAchivements.StatId.st_boughtUpgrade, 1);
    }

    //wybrano ustaw - kogo na upgrade
    void ActivatePerk()
    {
        assigned = true;
        // Placement tries the empty default slot first, then the additional slot if it is free and
        // unlocked. Otherwise it evicts the default slot's occupant.
        UpgradesNavigation.Instance.ChangeSelectionOnPanel(this);

        //znajdz miejsce na upgrade - default slot
        if (!defaultSlot.assignedPerk)
        {
            MovePerkToDefaultSlot();
            assignedSlotNumber = defaultSlot.slotNumber;
            currentSlot = defaultSlot;
            defaultSlot.AssignPerkToSlot(this);
        }
        //znajdz miejsce na upgrade - additional slot
        else if(!additionalSlot.assignedPerk && additionalSlot.unlocked)
        {
            MovePerkToAdditionalSlot();
            assignedSlotNumber = additionalSlot.slotNumber;
            currentSlot = additionalSlot;
            additionalSlot.AssignPerkToSlot(this);
        }
        else
        {
            // The occupant's RemovePerkFromSlot moves it back to its default position, clears its
            // slot state and empties the slot, which is then given to this perk.
            defaultSlot.assignedPerk.RemovePerkFromSlot();
            MovePerkToDefaultSlot();
            assignedSlotNumber = defaultSlot.slotNumber;
            currentSlot = defaultSlot;
            defaultSlot.AssignPerkToSlot(this);
            Debug.Log("wszystkie sloty zajete - zamiana perkow");
        }
        // Navigation is rebuilt after every assignment or removal, because the perk positions in
        // the panel have changed.
        UpgradesNavigation.Instance.SetUpPerkNavigation();
    }

    public void RemovePerkFromSlot()
    {
        MovePerkToDefaultPosition();
        // This fails if currentSlot is null, so it is reached only for a perk whose
        // assignedSlotNumber is nonzero, which the setup and assign paths pair with currentSlot.
        currentSlot.RemovePerk();
        currentSlot = null;
        assignedSlotNumber = 0;
        assigned = false;
        UpgradesNavigation.Instance.SetUpPerkNavigation();
    }

    //**************************************** Poruszanie ************************************************
    public void MovePerkToDefaultSlot()
    {
        StartCoroutine(MovePerk(defaultSlot.transform.position));
    }

    public void MovePerkToAdditionalSlot()
    {
        StartCoroutine(MovePerk(additionalSlot.transform.position));
    }

    public void MovePerkToDefaultPosition()
    {
        StartCoroutine(MovePerk(perkDefaultPosition.transform.position));
    }

    IEnumerator MovePerk(Vector3 slotPosition)
    {
        PlaySound(shwooshClip);

        upgradesController.ShowDescription(null, null, null, true);

        // The flag stays true until the snap at the end. A second MovePerk started meanwhile would
        // clear it when either move finishes.
        upgradesController.perksAreMoving = true;

        button.interactable = false;

        // These start at the current position, so a move that begins already at the target skips
        // the loop and only snaps and plays the apply sound.
        float newPositionX = this.transform.position.x;
        float newPositionY = this.transform.position.y;
        float timer = 0;

        // Ends when y is within 0.001 of the target; x is not checked, so the move also ends once
        // y has arrived. The timer adds fixedDeltaTime per rendered frame, so it caps the frame
        // count rather than time: with 0.02 it stops after 50 frames. Either way the perk then
        // snaps onto the target.
        while(timer < 1 && Mathf.Abs(this.transform.position.y - slotPosition.y) > 0.001f)
        {
            // velocityX and velocityY keep the SmoothDamp velocity between calls and between moves, so a
            // new move starts with whatever speed the last one left.
            newPositionX = Mathf.SmoothDamp(this.transform.position.x, slotPosition.x, ref velocityX, smoothTime);
            newPositionY = Mathf.SmoothDamp(this.transform.position.y, slotPosition.y, ref velocityY, smoothTime);
            this.transform.position = new Vector3(newPositionX, newPositionY, slotPosition.z);

            timer += Time.fixedDeltaTime;
            yield return null;
        }
        this.transform.position = slotPosition;

        PlaySound(applyClip);
        // The button is re-enabled only after the snap, so it cannot be clicked again mid-move.
        button.interactable = true;
        upgradesController.perksAreMoving = false;

    }

    void PlaySound(AudioClip[] clips)
    {
        // The integer overload of Random.Range excludes its upper bound, so any index from 0 to
        // Length-1 can be picked; each clip array needs at least one clip.
        int random = Random.Range(0, clips.Length);
        AudioClip clip = clips[random];
        // The random pitch, between 0.8 and 1.15, varies repeated plays of the same clip.
        audioSource.pitch = Random.Range(0.8f, 1.15f);
        audioSource.clip = clip;
        audioSource.Play();
    }
}
