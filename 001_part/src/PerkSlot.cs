/*
 * Represents one perk slot on the upgrades screen. A locked slot can be bought with green beans,
 * and an unlocked one holds a Perk whose upgrade value is written into Saver. Assigning a perk
 * applies its effect by perk number, and removing it restores the matching Saver default. Hovering
 * sends text to UpgradesController: the slot's price and description while locked, or the perk's
 * own description. Only slot 4 gets localized text and lock-button handling at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class PerkSlot : MonoBehaviour
{
    public int slotNumber;
    public string assignedPerkName;
    public Perk assignedPerk;
    public bool unlocked;

    public int price;
    public Text priceText;
    public Sprite lockedSprite, unlockedSprite;

    public string title, description;
    public Text descriptionText;

    public string keyTitle, keyDescription;

    string titleString;
    string descriptionString;

    bool stringLoaded = false;

    private void Start()
    {
        // Child 0 is the lock button. An already unlocked slot 4 drops it, and a locked one shows
        // the locked sprite.
        if (slotNumber == 4)
        {
            var button = transform.GetChild(0).GetComponent<Button>();

            if (unlocked)
            {
                Destroy(button.gameObject);
            }
            else
            {
                button.image.sprite = lockedSprite;
            }
        }
    }

    private void Update()
    {
        if (!stringLoaded)
        {
            LoadText();
        }
    }

    private void LoadText()
    {
        // Other slots return before setting stringLoaded, so Update calls this every frame and it
        // returns straight away.
        if (slotNumber != 4)
        {
            return;
        }
        stringLoaded = true;
        titleString = LocalizationManager.instance.GetLocalizedValue(keyTitle);
        // A null lookup keeps the title set in the Inspector, and the same holds for the
        // description.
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

    public void MouseEnter()
    {
        OnHighlightAction();
    }

    public void MouseExit()
    {
        OnNormalAction();
    }

    //MOUSE HIGHLIGHT/////

    public void OnHighlightAction()
    {
        // Both branches can run: a locked slot shows its price, and any assigned perk then shows
        // its own description.
        if (!unlocked)
        {
            UpgradesController.Instance.ShowDescription(description, title, price.ToString(), unlocked);
        }
        if (assignedPerk)
        {
            assignedPerk.ShowPerkDescription();
        }
    }

    public void OnNormalAction()
    {
        UpgradesController.Instance.ShowDescription(null, null, null, true);
    }

    public void AssignPerkToSlot(Perk _perk)
    {
        assignedPerk = _perk;
        assignedPerkName = assignedPerk.perkName;
        AddUpgrades();
    }

    public void RemovePerk()
    {
        // Must run before assignedPerk is cleared, since RemoveUpgrades reads its number.
        RemoveUpgrades();
        assignedPerk = null;
    }

    public void ClickAndBuySlot()
    {
        if (!unlocked)
        {
            if (Afford())
            {
                BuySlot();
            }
            else
            {
                Debug.Log("za malo piniendzy!!!!");
                MenuPointsAnimation.Instance.PlayError();
                ClickSound.Instance.CantBuy();
                Baba.Instance.Hit();
            }
        }
    }

    public void ClickPerkInSlot()
    {
        if (assignedPerk)
        {
            // The upgrade is removed and the perk released before navigation is rebuilt and the
            // slot cleared.
            RemoveUpgrades();
            assignedPerk.RemovePerkFromSlot();
            UpgradesNavigation.Instance.SetUpPerkNavigation();
            assignedPerk = null;
        }
        else
        {
            print("pusty slot");
        }
    }

    bool Afford()
    {
        // An exact balance is enough: 50 beans against a price of 50 leaves 0, which counts as
        // affordable.
        if (Saver.Instance.greenBeans - price >= 0)
        {
            return true;
        }
        return false;
    }

    void BuySlot()
    {
        // Destroys the lock button in child 0 before the slot is marked unlocked and saved.
        Destroy(transform.GetChild(0).gameObject);

        unlocked = true;

        PointsAndStarsCotroller.Instance.SubtractPoints(price);
        ClickSound.Instance.ClickButton();
        ClickSound.Instance.KaChing();
        MenuPointsAnimation.Instance.PlayAdd();

        UpgradesController.Instance.SaveSlot();
    }

    void AddUpgrades()
    {
        // Perk numbers 1 to 7 each map to one Saver field, and any other number changes nothing.
        switch (assignedPerk.number)
        {
            case 1:
                Saver.Instance.fartDashX = assignedPerk.upgradeValue;
                break;
            case 2:
                Saver.Instance.fartJumpVelocity = assignedPerk.upgradeValue;
                break;
            case 3:
                Saver.Instance.waitTimeAfterBooster = assignedPerk.upgradeValue;
                break;
            case 4:
                Saver.Instance.enemySlowTime = assignedPerk.upgradeValue;
                break;
            case 5:
                // The float value is truncated for integer fields, so 2.9 becomes 2.
                Saver.Instance.slowEnemyAmount = (int)assignedPerk.upgradeValue;
                break;
            case 6:
                Saver.Instance.maxLifes = (int)assignedPerk.upgradeValue;
                break;
            case 7:
                // Perk 7 sets the flag regardless of upgradeValue.
                Saver.Instance.chanceFor2Lifes = true;
                break;
        }
    }

    void RemoveUpgrades()
    {
        // Restores the Saver default for the same number that AddUpgrades set.
        switch (assignedPerk.number)
        {
            case 1:
                Saver.Instance.fartDashX = Saver.Instance.fartDashXDefault;
                break;
            case 2:
                Saver.Instance.fartJumpVelocity = Saver.Instance.fartJumpVelocityDefault;
                break;
            case 3:
                Saver.Instance.waitTimeAfterBooster = Saver.Instance.waitTimeAfterBoosterDefault;
                break;
            case 4:
                Saver.Instance.enemySlowTime = Saver.Instance.enemySlowTimeDefault;
                break;
            case 5:
                Saver.Instance.slowEnemyAmount = Saver.Instance.slowEnemyAmountDefault;
                break;
            case 6:
                Saver.Instance.maxLifes = Saver.Instance.maxLifesDefault;
                break;
            case 7:
                Saver.Instance.chanceFor2Lifes = Saver.Instance.chanceFor2LifesDefault;
                break;
        }
    }
}
