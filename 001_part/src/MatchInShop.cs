/*
 * Shop item that sells matches for green beans when clicked, either through its collider's mouse
 * events or through Buy called directly. Start copies the price from shopPrice into price and the
 * TextMesh. Buy checks the player's green beans against that price. A successful purchase runs
 * BuyMatch for the stat, sounds and shopkeeper nod before playing the Buy animation.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MatchInShop : MonoBehaviour
{
    private Animator anim;
    public ShopPrice shopPrice;
    [HideInInspector]
    public int price;
    public TextMesh priceText;

    #region Private Functions

    //Button is pressed
    private void BuyMatch()
    {
        // The Steam stat is only counted when the achievements singleton exists, so buying works
        // without it.
        if (SteamAchivements.Instance)
        {
            SteamAchivements.Instance.AddSteamStat(SteamAchivements.StatId.STAT_MATCHES, 1);
        }

        // The price, not a count of matches, is what is passed to AddMatches.
        PointsAndStarsCotroller.Instance.AddMatches(price);
        ClickSound.Instance.ClickButton();
        ClickSound.Instance.KaChing();
        MenuPointsAnimation.Instance.PlayAdd();

        Baba.Instance.Nod();
    }

    #endregion

    #region Mouse Interaction Functions

    private void OnMouseOver()
    {
        // Mouse events come from this object's collider, so they are ignored while the pointer is
        // over a UI element.
        if (!EventSystem.current.IsPointerOverGameObject())
        {
            anim.SetTrigger("Highlighted");
        }
    }

    private void OnMouseExit()
    {
        if (!EventSystem.current.IsPointerOverGameObject())
        {
            anim.SetTrigger("Normal");
            // Clearing a still-pending Highlighted trigger stops it firing after the pointer has
            // left.
            anim.ResetTrigger("Highlighted");
        }
    }

    private void OnMouseDown()
    {
        if (!EventSystem.current.IsPointerOverGameObject())
        {
            Buy();
        }
    }

    #endregion

    #region Public Functions

    public void Buy()
    {
        // Buying is allowed when the balance covers the price: 30 beans with a price of 30 gives 0
        // and succeeds, while 29 gives -1 and plays the error.
        if ((PointsAndStarsCotroller.Instance.greenBeans - price) >= 0)
        {
            BuyMatch();
            anim.SetTrigger("Buy");
        }
        else
        {
            MenuPointsAnimation.Instance.PlayError();
            ClickSound.Instance.CantBuy();
        }
    }

    #endregion

    #region Start Functions

    // Use this for initialization
    void Start()
    {
        price = shopPrice.value;
        anim = GetComponent<Animator>();
        priceText.text = price.ToString();
        PointsAndStarsCotroller.Instance.ShowMatches();
    }

    #endregion
}
