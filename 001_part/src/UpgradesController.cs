/*
 * Runs the perk upgrade screen. Awake restores the current perk price from PlayerPrefs and the
 * perk and extra-slot states from binary files in the persistent data path, writing default files
 * when none exist. Other code changes the perks or the slot and then calls SavePerks or SaveSlot
 * to store them, and hiding the panel also saves the perks. Showing the panel sets an animator
 * flag and records the screen in WhichScreen. NextBuyPrice raises the stored price by an amount
 * chosen from the average level highscore.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
public class UpgradesController : MonoBehaviour
{
    public Perk[] perks;
    public PerkSlot additionalSlot;
    public Text titleText;
    public Text descriptionText;
    public Text priceText;
    public GameObject priceImage;
    public int perksAmount = 7;
    [HideInInspector]
    private Animator anim;    
    public bool canShowUpgradesPanel = true;
    [HideInInspector]
    public bool perksAreMoving;
   
    public int actualPerkPrice;
    int startPrice = 7;
    /// <summary>
    /// Awake sets this without checking for an existing instance, so Instance returns the
    /// controller that woke last.
    /// </summary>
    private static UpgradesController instance = null;

    public static UpgradesController Instance
    {
        get
        {
            return instance;
        }
    }
  
    private void Awake()
    {
        instance = this;

        actualPerkPrice = PlayerPrefs.GetInt("actualPerkPrice");
        // PlayerPrefs.GetInt returns 0 for a missing key, so 0 is read as a first run and the
        // price is seeded with startPrice (7).
        if (actualPerkPrice == 0)
        {
            actualPerkPrice = startPrice;
            PlayerPrefs.SetInt("actualPerkPrice", actualPerkPrice);
        }

        LoadPerks();
        LoadSlot();
        DescriptionAndPriceInit();
    }

    void Start()
    {
        // anim is assigned only here, so ShowUpradePanel and HideUpradePanel must not run before
        // Start.
        anim = GetComponent<Animator>();       
    }

    public void LoadSlot()
    {
        if (File.Exists(Application.persistentDataPath + "/Slot.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + "/Slot.dat", FileMode.Open);
            AdditionalSlot data = (AdditionalSlot)bf.Deserialize(file);
            file.Close();
            additionalSlot.unlocked = data.unlocked;
        }
        else
        {
            additionalSlot.unlocked = false;
            // Writing a default file here means later launches take the load branch.
            SaveSlot();
        }
    }

    public void SaveSlot()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/Slot.dat");
        AdditionalSlot data = new AdditionalSlot();
        data.unlocked = additionalSlot.unlocked;
        bf.Serialize(file, data);
        file.Close();
    }

    private void LoadPerks()
    {           
        if (File.Exists(Application.persistentDataPath + "/Perks.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + "/Perks.dat", FileMode.Open);
            Perks data = (Perks)bf.Deserialize(file);
            file.Close();
            // The copy goes by index up to perksAmount, so both perks and the saved array need at
            // least perksAmount entries.
            for (int i = 0; i <= perksAmount - 1; i++)
            {
                perks[i].perkName = data.perks[i].name;
                perks[i].number = data.perks[i].number;
                perks[i].unlocked = data.perks[i].unlocked;
                perks[i].assignedSlotNumber = data.perks[i].assignedSlotNumber;
                perks[i].SetUpPerk();
            }       
        }
        else
        {
            for (int i = 0; i <= perksAmount - 1; i++)
            {
                // Numbers are 1-based: with perksAmount 7 the perks get numbers 1 through 7.
                perks[i].number = i + 1;
                perks[i].unlocked = false;
                perks[i].assignedSlotNumber = 0;
                perks[i].unlocked = false;
                perks[i].SetUpPerk();
              
            }
            SavePerks();
        }
    }
    public void SavePerks()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/Perks.dat");
        // The loop indexes data.perks directly, so the Perks constructor has to allocate that
        // array with room for perksAmount entries.
        Perks data = new Perks();

        for (int i = 0; i <= perksAmount - 1; i++)
        {
            data.perks[i].name = perks[i].perkName;
            data.perks[i].number = perks[i].number;
            data.perks[i].unlocked = perks[i].unlocked;
            data.perks[i].assignedSlotNumber = perks[i].assignedSlotNumber;
        }
        bf.Serialize(file, data);
        file.Close();
    }
    
 
    private void DescriptionAndPriceInit()
    {
        // The texts stay empty and the price icon stays hidden until ShowDescription fills them
        // for a chosen perk.
        titleText.text = null;
        descriptionText.text = null;
        priceText.text = null;
        priceImage.SetActive(false);
    }

    public void ShowUpradePanel()
    {

        if (canShowUpgradesPanel)
        {
            // Further calls do nothing until CanShowPanel sets the flag back to true.
            canShowUpgradesPanel = false;
            anim.SetBool("Show", true);
            WhichScreen.Instance.currentScreen = WhichScreen.ScreenName.perks;
            WhichScreen.Instance.previousScreen = WhichScreen.ScreenName.shop;
           

        }
    }
    public void HideUpradePanel()
    {

        anim.SetBool("Show", false);
        SavePerks();
    }

    public void ChangeCurrentScreenToShop()
    {
        WhichScreen.Instance.currentScreen = WhichScreen.ScreenName.shop;
    }

    public void ShowDescription(string description, string title, string price, bool unlocked)
    {
        
        titleText.text = title;
        descriptionText.text = description;
        // For an unlocked perk the price icon is hidden and priceText keeps its previous value.
        if (unlocked)
        {
            priceImage.SetActive(false);
        }
        else
        {
            priceImage.SetActive(true);
            priceText.text = price;
        }
        
    }

    public void CanShowPanel()
    {
        canShowUpgradesPanel = true;
    }

    public void NextBuyPrice()
    {
        
        int levelsUnlocked = 0;        
        float highscoreSum = 0;
        float averageHighscore;
        int toAdd = 0;
        int i = 0;
        //highscore sum        
        foreach (Saver.LevelStruct level in Saver.Instance.levels)
        {            
            // i only goes from 0 to 1, so it works as a flag that skips the first level.
            // highscoreSum adds every later level, but levelsUnlocked counts only the levels whose
            // highscore is above 0.
            if(i > 0)
            {
                highscoreSum += level.highscore;
                if(level.highscore > 0)
                    levelsUnlocked += 1;
                 
            }
            else
            {
                i += 1;
            }

        }
        print("numberOfUnlockedLevels: " + levelsUnlocked);
        print("highscoreSum: " + highscoreSum);
        //average highscore
        averageHighscore = highscoreSum / levelsUnlocked;

        print("averageHighscore: " + averageHighscore);

        //value that you add

        if (averageHighscore >= 1)
        {
            // Below an average of 2 the price rises by 2. From 2 up to below 3 it rises by 4, and
            // at 3 or more it rises by 6. Example: later levels with highscores 2 and 3 give a sum
            // of 5 and an average of 2.5, so a price of 7 becomes 11.
            if (averageHighscore >= 2)
            {
                if (averageHighscore >= 3)
                {
                    toAdd = 6;
                }
                else 
                {
                    toAdd = 4;
                }                
            }
            else 
            {
                toAdd = 2;
            }
        }
        else 
        {
            toAdd = 2;
        }

        print("toAdd: " + toAdd);
        
        actualPerkPrice += toAdd;

        print("actualPerkPrice: " + actualPerkPrice);



        // Storing the price after each raise carries it into the next session, where Awake reads
        // it back.
        PlayerPrefs.SetInt("actualPerkPrice", actualPerkPrice);




    }
}
