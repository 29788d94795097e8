/*
 * Sets up a doodler miniature button in the shop from its Doodler data and passes clicks to
 * DoodlersController. For demo doodlers, Start fills a price badge on the first child: nothing
 * when unlocked, the star cost with the gold bean sprite when it can be unlocked only by stars,
 * and otherwise the bean price with the green sprite. It also turns on the notification animation
 * when flagged. Other doodlers get a disabled button and a hidden price.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniatureController : MonoBehaviour
{
    public DoodlersController doodlerController;
    public Doodler doodler;
    private GameObject price;
    private Image priceImage;
    private Text priceText;
    public Sprite greenBeanImage;
    public Sprite goldBeanImage;
    private Animator anim;

    // Use this for initialization
    private void Start()
    {
        if (doodler.inDemo)
        {
            // The price badge must be the first child and hold children named Image and Text.
            price = transform.GetChild(0).gameObject;
            priceImage = price.transform.Find("Image").GetComponent<Image>();
            priceText = price.transform.Find("Text").GetComponent<Text>();
            anim = GetComponent<Animator>();

            //Setting the Price
            if (doodler.unlocked)
            {
                HidePrice();
            }
            else if (doodler.unlockedOnlyByStars)
            {
                ShowGoldBeansPrice();
            }
            else
            {
                ShowGreenBeansPrice();
            }

            if (doodler.notification)
            {
                TunrOnNotification();
            }
        }
        else
        {
            // Outside the demo, anim stays null, which is why OnMouseOver checks it.
            GetComponent<Button>().interactable = false;
            price = transform.GetChild(0).gameObject;
            HidePrice();
        }
    }

    private void OnMouseOver()
    {
        // Runs only when the cursor is shown and the Animator was set up for a demo doodler.
        if (Cursor.visible && anim != null)
        {
            anim.SetTrigger("Normal");
        }
    }

    //Select Model and Select Animations
    public void SelectDoodler()
    {
        doodlerController.ClickDoodler(doodler, this);
    }

    public void TunrOnNotification()
    {
        anim.SetBool("Notification", true);
    }

    public void TunrOffNotification()
    {
        anim.SetBool("Notification", false);
    }

    public void ShowGoldBeansPrice()
    {
        priceImage.sprite = goldBeanImage;
        priceText.text = doodler.starsToUnlock.ToString();
    }
    public void ShowGreenBeansPrice()
    {
        priceImage.sprite = greenBeanImage;
        priceText.text = doodler.price.ToString();
    }

    public void HidePrice()
    {
        price.SetActive(false);
    }
}
