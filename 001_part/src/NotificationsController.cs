/*
 * Shows one of two localized signs: a prompt to buy gold beans, or a random tip picked from five
 * loaded strings. Update polls LocalizationManager each frame until it reports ready, then loads
 * every string and hides both signs. Callers request a sign through ShowNotification, which only
 * sets flags. The next Update after loading acts on those flags via ChooseNotifications, so a
 * request made before localization is ready waits until then. A duplicate instance destroys its
 * own GameObject in Awake, leaving Instance on the first one.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class NotificationsController : MonoBehaviour
{
    public static NotificationsController Instance { get { return instance; } }
    private static NotificationsController instance = null;

    private int currentNotificationNumber;

    [Header("Sings")]
    public GameObject buyGoldBeans;
    public Text buyGoldBeansText;
    public GameObject notificationSign;
    public Text notificationSignText;

    private String goldBeans;
    private String fart;
    private String calm;
    private String matches;
    private String perk;
    private String skill;
    private String[] allStrings;

    [Header("Notification strings keys")]
    public string goldBeansKey;
    public string fartKey;
    public string calmKey;
    public string matchesKey;
    public string perkKey;
    public string skillKey;

    private bool stringLoaded;

    private bool showNotification, showGoldBeanNotification;

    private void Awake()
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

    private void Update()
    {
        // SetUpOnStart runs every frame until loading succeeds. LoadText sets stringLoaded before
        // it returns, so the last call happens in the loading frame and fills allStrings with the
        // loaded values rather than nulls.
        if (!stringLoaded)
        {
            LoadText();
            SetUpOnStart();
        }
        if(stringLoaded && showNotification)
        {
            showNotification = false;
            ChooseNotifications();
        }
    }

    private void LoadText()
    {
        // stringLoaded stays false while the manager is not ready, so Update retries on the next
        // frame.
        if (LocalizationManager.instance.isReady)
        {
            stringLoaded = true;
            goldBeans = LocalizationManager.instance.GetLocalizedValue(goldBeansKey);
            fart = LocalizationManager.instance.GetLocalizedValue(fartKey);
            calm = LocalizationManager.instance.GetLocalizedValue(calmKey);
            matches = LocalizationManager.instance.GetLocalizedValue(matchesKey);
            perk = LocalizationManager.instance.GetLocalizedValue(perkKey);
            skill = LocalizationManager.instance.GetLocalizedValue(skillKey);
        }
    }

    private void SetUpOnStart()
    {
        buyGoldBeans.SetActive(false);
        notificationSign.SetActive(false);

        allStrings = new String[] { fart, calm, matches, perk, skill };
    }

    public void ShowNotification(bool _showGoldBeanNotification)
    {
        showNotification = true;
        showGoldBeanNotification = _showGoldBeanNotification;
    }

    public void ChooseNotifications()
    {
        if (showGoldBeanNotification)
        {
            ShowBuyGoldBeans();
        }
        else
        {
            // Random.Range with int bounds excludes 100 and gives 0 to 99. Values 31 to 99 pass,
            // which is 69 of 100, and only when 13 or fewer gold beans are held.
            if (Saver.Instance.goldBeans <= 13 && UnityEngine.Random.Range(0, 100) > 30)
            {
                int number = UnityEngine.Random.Range(0, allStrings.Length);

                for (int i = 0; i < allStrings.Length; i++)
                {
                    // A null string at the drawn index means nothing is shown this time.
                    if (i == number && allStrings[i] != null)
                    {
                        notificationSign.SetActive(true);
                        notificationSignText.text = allStrings[i];
                        break;
                    }
                }
            }
        }
    }

    public void ShowBuyGoldBeans()
    {
        if (Saver.Instance.goldBeans <= 10 && goldBeans != null)
        {
            buyGoldBeans.SetActive(true);
            buyGoldBeansText.text = goldBeans;
        }
    }
}
