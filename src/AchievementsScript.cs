/*
 * Shows the player's saved lifetime totals as achievement progress and lets the player claim each
 * achievement's reward once. Every frame, Update reloads seven counters from PlayerPrefs and each
 * Update…Images method fills a bar, writes an "n / goal" label and advances a per-achievement
 * string flag from empty to "canGet" once the goal is met. CollectButton, wired to the claim
 * buttons, pays coins or diamonds, sets the flag to "received" and lowers the pending-claim
 * counter, and the next frame turns that button into a disabled tick. Start counts the flags
 * already at "canGet" to open the pop-up and seed that counter before CollectButton decrements it.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Each tier Image is expected to have a Text as child 0 for the progress label and a claim Button
/// as child 1 that carries its own Image and a child object hidden once the reward is taken; the
/// GetChild calls below depend on this order.
/// </summary>
public class AchievementsScript : MonoBehaviour
{
   /// <summary>
   /// Copies of PlayerPrefs totals, overwritten at the start of every Update and read only by the
   /// Update…Images methods, so they never hold state between frames.
   /// </summary>
   int totalCustomerServed;
   int totalDrinksSold, totalDishesSold;
   int totalCoinsEarned, totalTipsEarned;
   /// <summary>
   /// Lost customers and burnt dishes are counted toward achievements in the same way as the
   /// positive totals, with lower goals of 1, 10 and 50.
   /// </summary>
   int totalLoseCust, totalBurntDishes;

   //Customer Achievements
   public Image Cust10Img, Cust100Img, Cust1000Img, Cust10000Img;

   //Drink Achievements
   public Image Drinks10Img, Drinks100Img, Drinks1000Img;

   //Dish Achievements
   public Image Dishes10Img, Dishes100Img, Dishes500Img, Dishes1000Img;

   //Coin Achievements
   public Image Coins100Img, Coins1000Img, Coins10000Img;

   //Tips Achievements
   public Image Tips100Img, Tips500Img, Tips1000Img;

   //Lost Custmer Achievements
   public Image LoseCust1Img, LoseCust10Img, LoseCust50Img;

   //Burnt Dish Achievements
   public Image BurntDish10Img, BurntDish50Img;

   //Collecting
   public Sprite Tick;
   //Rewards
   public GameObject Res0, Res1, Res2, Res3, Res4;

   /// <summary>
   /// Start runs once, before the first Update, so the pop-up check sees only flags saved earlier,
   /// not the ones Update moves to "canGet" in this session.
   /// </summary>
   void Start()
   {
       // Sets AchievementsGotNow to the number of unclaimed achievements; CollectButton later
       // reads and decrements that value.
       CheckIfAchievementAvailable();
   }

   /// <summary>
   /// Rereads every total from PlayerPrefs each frame, so counts saved by other code show up
   /// without a refresh call; a missing key reads as 0 and shows "0 / goal" with an empty bar.
   /// </summary>
   void Update()
   {
      //Get total from Achievements
      totalCustomerServed = PlayerPrefs.GetInt(SharedPreferences.totalCustomersServed, 0);
      // Tabs in the alignment are whitespace only; each line simply loads one saved total into its
      // field.
      totalDrinksSold 	  = PlayerPrefs.GetInt(SharedPreferences.totalDrinksSold, 0);
      totalDishesSold 	  = PlayerPrefs.GetInt(SharedPreferences.totalDishesSold, 0);
      totalCoinsEarned 	  = PlayerPrefs.GetInt(SharedPreferences.totalCoinsEarned, 0);
      totalTipsEarned     = PlayerPrefs.GetInt(SharedPreferences.totalTipEarned, 0);
      totalLoseCust       = PlayerPrefs.GetInt(SharedPreferences.totalLossCustomer, 0);
      totalBurntDishes    = PlayerPrefs.GetInt(SharedPreferences.totalDishesBurnt, 0);

      // The order of these calls does not matter: each one touches only its own images and its own
      // PlayerPrefs flags.
      UpdateCustImages();
      UpdateDrinksImages();
      UpdateDishesImages();
      UpdateCoinsImages();
      UpdateTipsImages();
      UpdateLossCustImages();
      UpdateBurntDishesImages();
    }
   //Customer
   void UpdateCustImages()
   {
      // Image.fillAmount is clamped by Unity to 0..1, so one total can drive every tier; with 37
      // customers the 10-tier gets 3.7, shown full, the 100-tier 0.37 and the 1000-tier 0.037. The
      // float cast stops integer division, which would give 0 for 37 / 100.
      Cust10Img.fillAmount   = (float)totalCustomerServed / 10f;
      Cust100Img.fillAmount  = (float)totalCustomerServed / 100f;
      Cust1000Img.fillAmount = (float)totalCustomerServed / 1000f;
      Cust10000Img.fillAmount= (float)totalCustomerServed / 10000f;

      // Below the goal the label shows live progress, e.g. "7 / 10"; at or past it the label is
      // pinned to the goal, so 37 customers still reads "10 / 10" here.
      if (totalCustomerServed < 10){
        Cust10Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = totalCustomerServed+" / 10";
      }else if(totalCustomerServed >=10){
        
        // The else-if condition is the complement of the if, so this branch runs for every total
        // of 10 or more.
        Cust10Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = "10 / 10";

        // The flag for each achievement moves from empty (never reached) to "canGet" (reached,
        // reward unclaimed) to "received" (claimed); this block handles the first two states and
        // rewrites "canGet" every frame while it lasts.
        if (PlayerPrefs.GetString(SharedPreferences.A_10Customer, string.Empty) == string.Empty
          || PlayerPrefs.GetString(SharedPreferences.A_10Customer, string.Empty) == "canGet")
        {
         // Shows the claim button; its onClick is expected to call CollectButton with an object
         // whose name starts with "10Custom".
         Cust10Img.transform.GetChild(1).gameObject.SetActive(true);
         // Saved here so that the next Start counts this achievement in
         // CheckIfAchievementAvailable, even if the player never opens the list again.
         PlayerPrefs.SetString(SharedPreferences.A_10Customer, "canGet");
        }
        // Checked after the block above, so a flag that was empty this frame becomes "canGet" and
        // cannot jump to "received" in the same pass; only CollectButton writes "received".
        if (PlayerPrefs.GetString(SharedPreferences.A_10Customer, string.Empty) == "received")
        {
         // Kept visible but shown as a finished marker rather than hidden, so claimed achievements
         // still show a tick.
         Cust10Img.transform.GetChild(1).gameObject.SetActive(true);
         // Disabling the button stops a second CollectButton call for this tier, which would
         // otherwise pay the reward again and count it twice.
         Cust10Img.transform.GetChild(1).gameObject.GetComponent<Button>().interactable = false;
         // Swaps the button's own sprite for the Tick sprite assigned in the Inspector.
         Cust10Img.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = Tick;
         // Hides the button's first child so only the tick shows; it must exist, or GetChild(0)
         // throws.
         Cust10Img.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
      } 

      // Same three-state pattern with a goal of 100; at 250 customers the label reads "100 / 100"
      // and the flag under A_100Customer is set.
      if (totalCustomerServed < 100){
        Cust100Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = totalCustomerServed+" / 100";
      }else if(totalCustomerServed >=100){
        
        Cust100Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = "100 / 100";

        if (PlayerPrefs.GetString(SharedPreferences.A_100Customer, string.Empty) == string.Empty
         || PlayerPrefs.GetString(SharedPreferences.A_100Customer, string.Empty) == "canGet")
        {
         Cust100Img.transform.GetChild(1).gameObject.SetActive(true);
         PlayerPrefs.SetString(SharedPreferences.A_100Customer, "canGet");
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_100Customer, string.Empty) == "received")
        {
         Cust100Img.transform.GetChild(1).gameObject.SetActive(true);
         Cust100Img.transform.GetChild(1).gameObject.GetComponent<Button>().interactable = false;
         Cust100Img.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = Tick;
         Cust100Img.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
      }

      // Goal of 1000 served; below it, 640 customers shows "640 / 1000" and a bar at 0.64.
      if (totalCustomerServed < 1000){
        Cust1000Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = totalCustomerServed+" / 1000";
      }else if(totalCustomerServed >=1000){
        
        Cust1000Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = "1000 / 1000";

        if (PlayerPrefs.GetString(SharedPreferences.A_1000Customer, string.Empty) == string.Empty
         || PlayerPrefs.GetString(SharedPreferences.A_1000Customer, string.Empty) == "canGet")
        {
         Cust1000Img.transform.GetChild(1).gameObject.SetActive(true);
         PlayerPrefs.SetString(SharedPreferences.A_1000Customer, "canGet");
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_1000Customer, string.Empty) == "received")
        {
         Cust1000Img.transform.GetChild(1).gameObject.SetActive(true);
         Cust1000Img.transform.GetChild(1).gameObject.GetComponent<Button>().interactable = false;
         Cust1000Img.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = Tick;
         Cust1000Img.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
      }

      // Highest customer tier at 10000; its reward in CollectButton is 20 coins.
      if (totalCustomerServed < 10000){
        Cust10000Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = totalCustomerServed+" / 10000";
      }else if (totalCustomerServed >= 10000){
        
        Cust10000Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = "10000 / 10000";

        if (PlayerPrefs.GetString(SharedPreferences.A_10000Customer, string.Empty) == string.Empty
         || PlayerPrefs.GetString(SharedPreferences.A_10000Customer, string.Empty) == "canGet")
        {
         Cust10000Img.transform.GetChild(1).gameObject.SetActive(true);
         PlayerPrefs.SetString(SharedPreferences.A_10000Customer, "canGet");
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_10000Customer, string.Empty) == "received")
        {
         Cust10000Img.transform.GetChild(1).gameObject.SetActive(true);
         Cust10000Img.transform.GetChild(1).gameObject.GetComponent<Button>().interactable = false;
         Cust10000Img.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = Tick;
         Cust10000Img.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
      }
   }//End UpdateCustImages

   //Drinks
   void UpdateDrinksImages()
   {
      // Drink tiers at 10, 100 and 1000; with 55 drinks the bars read 1, 0.55 and 0.055 after
      // clamping.
      Drinks10Img.fillAmount   = (float)totalDrinksSold / 10f;
      Drinks100Img.fillAmount  = (float)totalDrinksSold / 100f;
      Drinks1000Img.fillAmount = (float)totalDrinksSold / 1000f;

      // The same flag cycle as the customer tiers, keyed by A_10Drinks; the claim button must be
      // named with the prefix "10Drink" for CollectButton to match it.
      if (totalDrinksSold < 10){
        Drinks10Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = totalDrinksSold+" / 10";
      }else if(totalDrinksSold >=10){
        
        Drinks10Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = "10 / 10";

        if (PlayerPrefs.GetString(SharedPreferences.A_10Drinks, string.Empty) == string.Empty
          || PlayerPrefs.GetString(SharedPreferences.A_10Drinks, string.Empty) == "canGet")
        {
         Drinks10Img.transform.GetChild(1).gameObject.SetActive(true);
         PlayerPrefs.SetString(SharedPreferences.A_10Drinks, "canGet");
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_10Drinks, string.Empty) == "received")
        {
         Drinks10Img.transform.GetChild(1).gameObject.SetActive(true);
         Drinks10Img.transform.GetChild(1).gameObject.GetComponent<Button>().interactable = false;
         Drinks10Img.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = Tick;
         Drinks10Img.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
      } 

      // Second drink tier; the goal is reached at exactly 100, since the test is "< 100" rather
      // than "<= 100".
      if (totalDrinksSold < 100){
        Drinks100Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = totalDrinksSold+" / 100";
      }else if(totalDrinksSold >=100){
        
        Drinks100Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = "100 / 100";

        if (PlayerPrefs.GetString(SharedPreferences.A_100Drinks, string.Empty) == string.Empty
         || PlayerPrefs.GetString(SharedPreferences.A_100Drinks, string.Empty) == "canGet")
        {
         Drinks100Img.transform.GetChild(1).gameObject.SetActive(true);
         PlayerPrefs.SetString(SharedPreferences.A_100Drinks, "canGet");
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_100Drinks, string.Empty) == "received")
        {
         Drinks100Img.transform.GetChild(1).gameObject.SetActive(true);
         Drinks100Img.transform.GetChild(1).gameObject.GetComponent<Button>().interactable = false;
         Drinks100Img.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = Tick;
         Drinks100Img.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
      }

      // Third drink tier, paid in CollectButton with 3 diamonds.
      if (totalDrinksSold < 1000){
        Drinks1000Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = totalDrinksSold+" / 1000";
      }else if(totalDrinksSold >=1000){
        
        Drinks1000Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = "1000 / 1000";

        if (PlayerPrefs.GetString(SharedPreferences.A_1000Drinks, string.Empty) == string.Empty
         || PlayerPrefs.GetString(SharedPreferences.A_1000Drinks, string.Empty) == "canGet")
        {
         Drinks1000Img.transform.GetChild(1).gameObject.SetActive(true);
         PlayerPrefs.SetString(SharedPreferences.A_1000Drinks, "canGet");
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_1000Drinks, string.Empty) == "received")
        {
         Drinks1000Img.transform.GetChild(1).gameObject.SetActive(true);
         Drinks1000Img.transform.GetChild(1).gameObject.GetComponent<Button>().interactable = false;
         Drinks1000Img.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = Tick;
         Drinks1000Img.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
      }
   }//End UpdateDrinksImages

   /// <summary>
   /// Four dish tiers, including a 500 step that the other categories do not have.
   /// </summary>
   void UpdateDishesImages()
   {
      // 120 dishes sold gives fills of 1, 1, 0.24 and 0.12 for the 10, 100, 500 and 1000 tiers.
      Dishes10Img.fillAmount   = (float)totalDishesSold / 10f;
      Dishes100Img.fillAmount  = (float)totalDishesSold / 100f;
      // The 500 tier uses its own flag A_500Dishes and the "500Dish" name prefix in CollectButton.
      Dishes500Img.fillAmount  = (float)totalDishesSold / 500f;
      Dishes1000Img.fillAmount = (float)totalDishesSold / 1000f;

      if (totalDishesSold < 10){
        Dishes10Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = totalDishesSold+" / 10";
      }else if(totalDishesSold >=10){
        
        Dishes10Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = "10 / 10";

        if (PlayerPrefs.GetString(SharedPreferences.A_10Dishes, string.Empty) == string.Empty
          || PlayerPrefs.GetString(SharedPreferences.A_10Dishes, string.Empty) == "canGet")
        {
         Dishes10Img.transform.GetChild(1).gameObject.SetActive(true);
         PlayerPrefs.SetString(SharedPreferences.A_10Dishes, "canGet");
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_10Dishes, string.Empty) == "received")
        {
         Dishes10Img.transform.GetChild(1).gameObject.SetActive(true);
         Dishes10Img.transform.GetChild(1).gameObject.GetComponent<Button>().interactable = false;
         Dishes10Img.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = Tick;
         Dishes10Img.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
      } 

      if (totalDishesSold < 100){
        Dishes100Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = totalDishesSold+" / 100";
      }else if(totalDishesSold >=100){
        
        Dishes100Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = "100 / 100";

        if (PlayerPrefs.GetString(SharedPreferences.A_100Dishes, string.Empty) == string.Empty
         || PlayerPrefs.GetString(SharedPreferences.A_100Dishes, string.Empty) == "canGet")
        {
         Dishes100Img.transform.GetChild(1).gameObject.SetActive(true);
         PlayerPrefs.SetString(SharedPreferences.A_100Dishes, "canGet");
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_100Dishes, string.Empty) == "received")
        {
         Dishes100Img.transform.GetChild(1).gameObject.SetActive(true);
         Dishes100Img.transform.GetChild(1).gameObject.GetComponent<Button>().interactable = false;
         Dishes100Img.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = Tick;
         Dishes100Img.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
      }

      // At 499 dishes the label reads "499 / 500" and no flag is written; at 500 it switches to
      // "500 / 500" and the flag becomes "canGet".
      if (totalDishesSold < 500){
        Dishes500Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = totalDishesSold+" / 500";
      }else if(totalDishesSold >=500){
        
        Dishes500Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = "500 / 500";

        if (PlayerPrefs.GetString(SharedPreferences.A_500Dishes, string.Empty) == string.Empty
         || PlayerPrefs.GetString(SharedPreferences.A_500Dishes, string.Empty) == "canGet")
        {
         Dishes500Img.transform.GetChild(1).gameObject.SetActive(true);
         PlayerPrefs.SetString(SharedPreferences.A_500Dishes, "canGet");
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_500Dishes, string.Empty) == "received")
        {
         Dishes500Img.transform.GetChild(1).gameObject.SetActive(true);
         Dishes500Img.transform.GetChild(1).gameObject.GetComponent<Button>().interactable = false;
         Dishes500Img.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = Tick;
         Dishes500Img.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
      }

      if (totalDishesSold < 1000){
        Dishes1000Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = totalDishesSold+" / 1000";
      }else if(totalDishesSold >=1000){
        
        Dishes1000Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = "1000 / 1000";

        if (PlayerPrefs.GetString(SharedPreferences.A_1000Dishes, string.Empty) == string.Empty
         || PlayerPrefs.GetString(SharedPreferences.A_1000Dishes, string.Empty) == "canGet")
        {
         Dishes1000Img.transform.GetChild(1).gameObject.SetActive(true);
         PlayerPrefs.SetString(SharedPreferences.A_1000Dishes, "canGet");
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_1000Dishes, string.Empty) == "received")
        {
         Dishes1000Img.transform.GetChild(1).gameObject.SetActive(true);
         Dishes1000Img.transform.GetChild(1).gameObject.GetComponent<Button>().interactable = false;
         Dishes1000Img.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = Tick;
         Dishes1000Img.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
      }
   }//End UpdateDishesImages

   //Coins
   void UpdateCoinsImages()
   {
      // Coin tiers measure totalCoinsEarned, a lifetime total separate from the spendable
      // coinsCount that CollectButton adds to, so spending coins does not lower these bars.
      Coins100Img.fillAmount   = (float)totalCoinsEarned / 100f;
      Coins1000Img.fillAmount  = (float)totalCoinsEarned / 1000f;
      Coins10000Img.fillAmount = (float)totalCoinsEarned / 10000f;

      // 100-coin tier, whose reward is 1 diamond rather than coins.
      if (totalCoinsEarned < 100){
        Coins100Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = totalCoinsEarned+" / 100";
      }else if(totalCoinsEarned >=100){
        
        Coins100Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = "100 / 100";

        if (PlayerPrefs.GetString(SharedPreferences.A_100Coins, string.Empty) == string.Empty
          || PlayerPrefs.GetString(SharedPreferences.A_100Coins, string.Empty) == "canGet")
        {
         Coins100Img.transform.GetChild(1).gameObject.SetActive(true);
         PlayerPrefs.SetString(SharedPreferences.A_100Coins, "canGet");
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_100Coins, string.Empty) == "received")
        {
         Coins100Img.transform.GetChild(1).gameObject.SetActive(true);
         Coins100Img.transform.GetChild(1).gameObject.GetComponent<Button>().interactable = false;
         Coins100Img.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = Tick;
         Coins100Img.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
      } 

      if (totalCoinsEarned < 1000){
        Coins1000Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = totalCoinsEarned+" / 1000";
      }else if(totalCoinsEarned >=1000){
        
        Coins1000Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = "1000 / 1000";

        if (PlayerPrefs.GetString(SharedPreferences.A_1000Coins, string.Empty) == string.Empty
         || PlayerPrefs.GetString(SharedPreferences.A_1000Coins, string.Empty) == "canGet")
        {
         Coins1000Img.transform.GetChild(1).gameObject.SetActive(true);
         PlayerPrefs.SetString(SharedPreferences.A_1000Coins, "canGet");
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_1000Coins, string.Empty) == "received")
        {
         Coins1000Img.transform.GetChild(1).gameObject.SetActive(true);
         Coins1000Img.transform.GetChild(1).gameObject.GetComponent<Button>().interactable = false;
         Coins1000Img.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = Tick;
         Coins1000Img.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
      }

      // 10000-coin tier; 2500 earned shows "2500 / 10000" and a quarter-filled bar.
      if (totalCoinsEarned < 10000){
        Coins10000Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = totalCoinsEarned+" / 10000";
      }else if(totalCoinsEarned >=10000){
        
        Coins10000Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = "10000 / 10000";

        if (PlayerPrefs.GetString(SharedPreferences.A_10000Coins, string.Empty) == string.Empty
         || PlayerPrefs.GetString(SharedPreferences.A_10000Coins, string.Empty) == "canGet")
        {
         Coins10000Img.transform.GetChild(1).gameObject.SetActive(true);
         PlayerPrefs.SetString(SharedPreferences.A_10000Coins, "canGet");
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_10000Coins, string.Empty) == "received")
        {
         Coins10000Img.transform.GetChild(1).gameObject.SetActive(true);
         Coins10000Img.transform.GetChild(1).gameObject.GetComponent<Button>().interactable = false;
         Coins10000Img.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = Tick;
         Coins10000Img.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
      }
   }//End UpdateCoinsImages

   //Tips
   void UpdateTipsImages()
   {
      // Tip tiers at 100, 500 and 1000; 300 tips gives fills of 1, 0.6 and 0.3.
      Tips100Img.fillAmount   = (float)totalTipsEarned / 100f;
      // The extra spaces line up the assignments only; the divisor is what sets each tier's scale.
      Tips500Img.fillAmount  = (float)totalTipsEarned / 500f;
      Tips1000Img.fillAmount = (float)totalTipsEarned / 1000f;

      if (totalTipsEarned < 100){
        Tips100Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = totalTipsEarned+" / 100";
      }else if(totalTipsEarned >=100){
        
        Tips100Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = "100 / 100";

        if (PlayerPrefs.GetString(SharedPreferences.A_100Tips, string.Empty) == string.Empty
          || PlayerPrefs.GetString(SharedPreferences.A_100Tips, string.Empty) == "canGet")
        {
         Tips100Img.transform.GetChild(1).gameObject.SetActive(true);
         PlayerPrefs.SetString(SharedPreferences.A_100Tips, "canGet");
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_100Tips, string.Empty) == "received")
        {
         Tips100Img.transform.GetChild(1).gameObject.SetActive(true);
         Tips100Img.transform.GetChild(1).gameObject.GetComponent<Button>().interactable = false;
         Tips100Img.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = Tick;
         Tips100Img.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
      } 

      // Middle tip tier, with claim name prefix "500Ti".
      if (totalTipsEarned < 500){
        Tips500Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = totalTipsEarned+" / 500";
      }else if(totalTipsEarned >=500){
        
        Tips500Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = "500 / 500";

        if (PlayerPrefs.GetString(SharedPreferences.A_500Tips, string.Empty) == string.Empty
         || PlayerPrefs.GetString(SharedPreferences.A_500Tips, string.Empty) == "canGet")
        {
         Tips500Img.transform.GetChild(1).gameObject.SetActive(true);
         PlayerPrefs.SetString(SharedPreferences.A_500Tips, "canGet");
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_500Tips, string.Empty) == "received")
        {
         Tips500Img.transform.GetChild(1).gameObject.SetActive(true);
         Tips500Img.transform.GetChild(1).gameObject.GetComponent<Button>().interactable = false;
         Tips500Img.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = Tick;
         Tips500Img.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
      }

      if (totalTipsEarned < 1000){
        Tips1000Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = totalTipsEarned+" / 1000";
      }else if(totalTipsEarned >=1000){
        
        Tips1000Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = "1000 / 1000";

        if (PlayerPrefs.GetString(SharedPreferences.A_1000Tips, string.Empty) == string.Empty
         || PlayerPrefs.GetString(SharedPreferences.A_1000Tips, string.Empty) == "canGet")
        {
         Tips1000Img.transform.GetChild(1).gameObject.SetActive(true);
         PlayerPrefs.SetString(SharedPreferences.A_1000Tips, "canGet");
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_1000Tips, string.Empty) == "received")
        {
         Tips1000Img.transform.GetChild(1).gameObject.SetActive(true);
         Tips1000Img.transform.GetChild(1).gameObject.GetComponent<Button>().interactable = false;
         Tips1000Img.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = Tick;
         Tips1000Img.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
      }
   }//End UpdateTipsImages

   //Loss Customer
   void UpdateLossCustImages()
   {
      // Dividing by 1 makes this bar empty at 0 and full from the first lost customer onward.
      LoseCust1Img.fillAmount  = (float)totalLoseCust / 1f;
      LoseCust10Img.fillAmount = (float)totalLoseCust / 10f;
      LoseCust50Img.fillAmount = (float)totalLoseCust / 50f;

      // The only tier with a goal of 1, so its label is either "0 / 1" or "1 / 1".
      if (totalLoseCust < 1){
        LoseCust1Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = totalLoseCust+" / 1";
      }else if(totalLoseCust >=1){
        
        LoseCust1Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = "1 / 1";

        if (PlayerPrefs.GetString(SharedPreferences.A_1LoseCust, string.Empty) == string.Empty
          || PlayerPrefs.GetString(SharedPreferences.A_1LoseCust, string.Empty) == "canGet")
        {
         LoseCust1Img.transform.GetChild(1).gameObject.SetActive(true);
         PlayerPrefs.SetString(SharedPreferences.A_1LoseCust, "canGet");
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_1LoseCust, string.Empty) == "received")
        {
         LoseCust1Img.transform.GetChild(1).gameObject.SetActive(true);
         LoseCust1Img.transform.GetChild(1).gameObject.GetComponent<Button>().interactable = false;
         LoseCust1Img.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = Tick;
         LoseCust1Img.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
      } 

      if (totalLoseCust < 10){
        LoseCust10Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = totalLoseCust+" / 10";
      }else if(totalLoseCust >=10){
        
        LoseCust10Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = "10 / 10";

        if (PlayerPrefs.GetString(SharedPreferences.A_10LoseCust, string.Empty) == string.Empty
         || PlayerPrefs.GetString(SharedPreferences.A_10LoseCust, string.Empty) == "canGet")
        {
         LoseCust10Img.transform.GetChild(1).gameObject.SetActive(true);
         PlayerPrefs.SetString(SharedPreferences.A_10LoseCust, "canGet");
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_10LoseCust, string.Empty) == "received")
        {
         LoseCust10Img.transform.GetChild(1).gameObject.SetActive(true);
         LoseCust10Img.transform.GetChild(1).gameObject.GetComponent<Button>().interactable = false;
         LoseCust10Img.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = Tick;
         LoseCust10Img.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
      }

      // Goal of 50 lost customers; 20 lost shows "20 / 50" and a bar at 0.4.
      if (totalLoseCust < 50){
        LoseCust50Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = totalLoseCust+" / 50";
      }else if(totalLoseCust >=50){
        
        LoseCust50Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = "50 / 50";

        if (PlayerPrefs.GetString(SharedPreferences.A_50LoseCust, string.Empty) == string.Empty
         || PlayerPrefs.GetString(SharedPreferences.A_50LoseCust, string.Empty) == "canGet")
        {
         LoseCust50Img.transform.GetChild(1).gameObject.SetActive(true);
         PlayerPrefs.SetString(SharedPreferences.A_50LoseCust, "canGet");
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_50LoseCust, string.Empty) == "received")
        {
         LoseCust50Img.transform.GetChild(1).gameObject.SetActive(true);
         LoseCust50Img.transform.GetChild(1).gameObject.GetComponent<Button>().interactable = false;
         LoseCust50Img.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = Tick;
         LoseCust50Img.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
      }
   }//End UpdateLossCustImages

   //Burnt Dish
   void UpdateBurntDishesImages()
   {
      // Only two burnt-dish tiers; 15 burnt gives fills of 1 and 0.3.
      BurntDish10Img.fillAmount  = (float)totalBurntDishes / 10f;
      BurntDish50Img.fillAmount  = (float)totalBurntDishes / 50f;

      // First burnt-dish tier, claimed through a name starting with "10Burn".
      if (totalBurntDishes < 10){
        BurntDish10Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = totalBurntDishes+" / 10";
      }else if(totalBurntDishes >=10){
        
        BurntDish10Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = "10 / 10";

        if (PlayerPrefs.GetString(SharedPreferences.A_10BurntDishes, string.Empty) == string.Empty
          || PlayerPrefs.GetString(SharedPreferences.A_10BurntDishes, string.Empty) == "canGet")
        {
         BurntDish10Img.transform.GetChild(1).gameObject.SetActive(true);
         PlayerPrefs.SetString(SharedPreferences.A_10BurntDishes, "canGet");
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_10BurntDishes, string.Empty) == "received")
        {
         BurntDish10Img.transform.GetChild(1).gameObject.SetActive(true);
         BurntDish10Img.transform.GetChild(1).gameObject.GetComponent<Button>().interactable = false;
         BurntDish10Img.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = Tick;
         BurntDish10Img.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
      } 

      // Second burnt-dish tier; its CollectButton prefix is "50Burnt", longer than the "10Burn"
      // used for the first.
      if (totalBurntDishes < 50){
        BurntDish50Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = totalBurntDishes+" / 50";
      }else if(totalBurntDishes >=50){
        
        BurntDish50Img.transform.GetChild(0).gameObject.GetComponent<Text>().text = "50 / 50";

        if (PlayerPrefs.GetString(SharedPreferences.A_50BurntDishes, string.Empty) == string.Empty
         || PlayerPrefs.GetString(SharedPreferences.A_50BurntDishes, string.Empty) == "canGet")
        {
         BurntDish50Img.transform.GetChild(1).gameObject.SetActive(true);
         PlayerPrefs.SetString(SharedPreferences.A_50BurntDishes, "canGet");
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_50BurntDishes, string.Empty) == "received")
        {
         BurntDish50Img.transform.GetChild(1).gameObject.SetActive(true);
         BurntDish50Img.transform.GetChild(1).gameObject.GetComponent<Button>().interactable = false;
         BurntDish50Img.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = Tick;
         BurntDish50Img.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
      }
   }//End UpdateBurntDishesImages

   /// <summary>
   /// Called by a claim button with the reward object; its name prefix alone picks which
   /// achievement is paid. None of the prefixes is the start of another (e.g. "100Custom" does not
   /// begin with "10Custom"), so at most one branch runs. The new coin, diamond and count values
   /// are written back only at the end.
   /// </summary>
   public void CollectButton(GameObject Reward)
   {
      // Reads the spendable balances and counters into locals; each branch changes only these
      // locals and its own flag until the writes at the end.
      int coinsCount  = PlayerPrefs.GetInt(SharedPreferences.coinsCount, 0);
      int diamondCount= PlayerPrefs.GetInt(SharedPreferences.diamondsCount, 0);
      int totalAchvmt = PlayerPrefs.GetInt(SharedPreferences.totalAchievementsGot, 0);
      // No default is passed, so a missing key reads as Unity's 0 for GetInt; Start normally
      // writes this key first.
      int count       = PlayerPrefs.GetInt(SharedPreferences.AchievementsGotNow);
      // Reward: 1 diamond; the flag becomes "received", so the next Update shows this tier's
      // button as a tick.
      if (Reward.name.StartsWith("10Custom"))
      {
         Debug.Log("A-10-Cust");
         // With 3 diamonds saved, claiming this tier stores 4 at the end of the method.
         diamondCount++;
         PlayerPrefs.SetString(SharedPreferences.A_10Customer, "received");
         count--;
      }
      // Reward: 5 coins for 100 customers served.
      if (Reward.name.StartsWith("100Custom"))
      {
         Debug.Log("A-100-Cust");
         coinsCount += 5;
         PlayerPrefs.SetString(SharedPreferences.A_100Customer, "received");
         count--;
      }
      if (Reward.name.StartsWith("1000Custom"))
      {
         Debug.Log("A-1000-Cust");
         diamondCount+=2;
         PlayerPrefs.SetString(SharedPreferences.A_1000Customer, "received");
         count--;
      }
      if (Reward.name.StartsWith("10000Custom"))
      {
         Debug.Log("A-10000-Cust");
         coinsCount += 20;
         PlayerPrefs.SetString(SharedPreferences.A_10000Customer, "received");
         count--;
      }
      // Drink tiers pay 10 coins, 20 coins, then 3 diamonds.
      if (Reward.name.StartsWith("10Drink"))
      {
         Debug.Log("A-10-Drink");
         coinsCount += 10;
         PlayerPrefs.SetString(SharedPreferences.A_10Drinks, "received");
         count--;
      }
      if (Reward.name.StartsWith("100Drink"))
      {
         Debug.Log("A-100-Drink");
         coinsCount += 20;
         PlayerPrefs.SetString(SharedPreferences.A_100Drinks, "received");
         count--;
      }
      if (Reward.name.StartsWith("1000Drink"))
      {
         Debug.Log("A-1000-Drink");
         diamondCount+=3;
         PlayerPrefs.SetString(SharedPreferences.A_1000Drinks, "received");
         count--;
      }
      if (Reward.name.StartsWith("10Dish"))
      {
         Debug.Log("A-10-Dish");
         coinsCount += 5;
         PlayerPrefs.SetString(SharedPreferences.A_10Dishes, "received");
         count--;
      }
      if (Reward.name.StartsWith("100Dish"))
      {
         Debug.Log("A-100-Dish");
         coinsCount += 25;
         PlayerPrefs.SetString(SharedPreferences.A_100Dishes, "received");
         count--;
      }
      if (Reward.name.StartsWith("500Dish"))
      {
         Debug.Log("A-500-Dish");
         coinsCount += 30;
         PlayerPrefs.SetString(SharedPreferences.A_500Dishes, "received");
         count--;
      }
      if (Reward.name.StartsWith("1000Dish"))
      {
         Debug.Log("A-1000-Dish");
         coinsCount += 40;
         PlayerPrefs.SetString(SharedPreferences.A_1000Dishes, "received");
         count--;
      }
      // Coin tiers pay 1, 2, then 5 diamonds.
      if (Reward.name.StartsWith("100Coin"))
      {
         Debug.Log("A-100-Coin");
         diamondCount++;
         PlayerPrefs.SetString(SharedPreferences.A_100Coins, "received");
         count--;
      }
      if (Reward.name.StartsWith("1000Coin"))
      {
         Debug.Log("A-1000-Coin");
         diamondCount+=2;
         PlayerPrefs.SetString(SharedPreferences.A_1000Coins, "received");
         count--;
      }
      if (Reward.name.StartsWith("10000Coin"))
      {
         Debug.Log("A-10000-Coin");
         diamondCount+=5;
         PlayerPrefs.SetString(SharedPreferences.A_10000Coins, "received");
         count--;
      }
      // Tip tiers are matched by the short prefix "Ti", paying 10, 30 and 45 coins.
      if (Reward.name.StartsWith("100Ti"))
      {
         Debug.Log("A-100-Tips");
         coinsCount += 10;
         PlayerPrefs.SetString(SharedPreferences.A_100Tips, "received");
         count--;
      }
      if (Reward.name.StartsWith("500Ti"))
      {
         Debug.Log("A-500-Tips");
         coinsCount += 30;
         PlayerPrefs.SetString(SharedPreferences.A_500Tips, "received");
         count--;
      }
      if (Reward.name.StartsWith("1000Ti"))
      {
         Debug.Log("A-1000-Tips");
         coinsCount += 45;
         PlayerPrefs.SetString(SharedPreferences.A_1000Tips, "received");
         count--;
      }
      // Lost-customer tiers pay 1, 5 and 10 coins.
      if (Reward.name.StartsWith("1LoseCust"))
      {
         Debug.Log("A-1-LoseCust");
         coinsCount ++;
         PlayerPrefs.SetString(SharedPreferences.A_1LoseCust, "received");
         count--;
      }
      if (Reward.name.StartsWith("10LoseCust"))
      {
         Debug.Log("A-10-LoseCust");
         coinsCount +=5;
         PlayerPrefs.SetString(SharedPreferences.A_10LoseCust, "received");
         count--;
      }
      if (Reward.name.StartsWith("50LoseCust"))
      {
         Debug.Log("A-50-LoseCust");
         coinsCount+= 10;
         PlayerPrefs.SetString(SharedPreferences.A_50LoseCust, "received");
         count--;
      }
      if (Reward.name.StartsWith("10Burn"))
      {
         Debug.Log("A-10-BurntD");
         coinsCount +=5;
         PlayerPrefs.SetString(SharedPreferences.A_10BurntDishes, "received");
         count--;
      }
      // Last burnt-dish tier, 10 coins; after this, every branch has had its chance and the totals
      // are saved.
      if (Reward.name.StartsWith("50Burnt"))
      {
         Debug.Log("A-50-BurntD");
         coinsCount+= 10;
         PlayerPrefs.SetString(SharedPreferences.A_50BurntDishes, "received");
         count--;
      }

      // Balances are saved even when no prefix matched, in which case they are written back
      // unchanged.
      PlayerPrefs.SetInt(SharedPreferences.coinsCount, coinsCount);
      PlayerPrefs.SetInt(SharedPreferences.diamondsCount, diamondCount);
      // Incremented once per call regardless of which branch ran, e.g. claiming two tiers one
      // after another raises it by 2.
      totalAchvmt++;
      PlayerPrefs.SetInt(SharedPreferences.totalAchievementsGot, totalAchvmt);
      // Saves the lowered pending count; after 3 were found at Start and one is claimed, it stores
      // 2.
      PlayerPrefs.SetInt(SharedPreferences.AchievementsGotNow, count);
   }

   /// <summary>
   /// Counts every achievement whose flag is saved as "canGet", opening the AchievementPopUp child
   /// when there is at least one, and saves the count in two keys. It only opens the pop-up and
   /// never closes it, so with 0 pending its current visibility stays.
   /// </summary>
   void CheckIfAchievementAvailable()
   {
      Debug.Log("***CheckIfAchievementAvailable***");
      // Starts from 0 each call, so the stored counts are rebuilt from the flags, not added to
      // earlier values.
      int count = 0;
      // Flags at "received" or empty are skipped; only unclaimed tiers are counted, e.g. two tiers
      // at "canGet" give a count of 2.
      if (PlayerPrefs.GetString(SharedPreferences.A_10Customer, string.Empty) == "canGet")
      {
         count++;
         // transform.Find looks only at direct children named exactly "AchievementPopUp"; if none
         // exists it returns null and the next call throws.
         gameObject.transform.Find("AchievementPopUp").gameObject.SetActive(true);
      }
      if (PlayerPrefs.GetString(SharedPreferences.A_100Customer, string.Empty) == "canGet")
      {
         count++;
         gameObject.transform.Find("AchievementPopUp").gameObject.SetActive(true);
      }
      if (PlayerPrefs.GetString(SharedPreferences.A_1000Customer, string.Empty) == "canGet")
      {
         count++;
         gameObject.transform.Find("AchievementPopUp").gameObject.SetActive(true);
      }
      if (PlayerPrefs.GetString(SharedPreferences.A_10000Customer, string.Empty) == "canGet")
      {
         count++;
         gameObject.transform.Find("AchievementPopUp").gameObject.SetActive(true);
      }
      if (PlayerPrefs.GetString(SharedPreferences.A_10Drinks, string.Empty) == "canGet")
      {
         count++;
         gameObject.transform.Find("AchievementPopUp").gameObject.SetActive(true);
      }
      if (PlayerPrefs.GetString(SharedPreferences.A_100Drinks, string.Empty) == "canGet")
      {
         count++;
         gameObject.transform.Find("AchievementPopUp").gameObject.SetActive(true);
      }
      if (PlayerPrefs.GetString(SharedPreferences.A_1000Drinks, string.Empty) == "canGet")
      {
         count++;
         gameObject.transform.Find("AchievementPopUp").gameObject.SetActive(true);
      }
      if (PlayerPrefs.GetString(SharedPreferences.A_10Dishes, string.Empty) == "canGet")
      {
         count++;
         gameObject.transform.Find("AchievementPopUp").gameObject.SetActive(true);
      }
      if (PlayerPrefs.GetString(SharedPreferences.A_100Dishes, string.Empty) == "canGet")
      {
         count++;
         gameObject.transform.Find("AchievementPopUp").gameObject.SetActive(true);
      }
      if (PlayerPrefs.GetString(SharedPreferences.A_500Dishes, string.Empty) == "canGet")
      {
         count++;
         gameObject.transform.Find("AchievementPopUp").gameObject.SetActive(true);
      }
      if (PlayerPrefs.GetString(SharedPreferences.A_1000Dishes, string.Empty) == "canGet")
      {
         count++;
         gameObject.transform.Find("AchievementPopUp").gameObject.SetActive(true);
      }
      if (PlayerPrefs.GetString(SharedPreferences.A_100Coins, string.Empty) == "canGet")
      {
         count++;
         gameObject.transform.Find("AchievementPopUp").gameObject.SetActive(true);
      }
      if (PlayerPrefs.GetString(SharedPreferences.A_1000Coins, string.Empty) == "canGet")
      {
         count++;
         gameObject.transform.Find("AchievementPopUp").gameObject.SetActive(true);
      }
      if (PlayerPrefs.GetString(SharedPreferences.A_10000Coins, string.Empty) == "canGet")
      {
         count++;
         gameObject.transform.Find("AchievementPopUp").gameObject.SetActive(true);
      }
      if (PlayerPrefs.GetString(SharedPreferences.A_100Tips, string.Empty) == "canGet")
      {
         count++;
         gameObject.transform.Find("AchievementPopUp").gameObject.SetActive(true);
      }
      if (PlayerPrefs.GetString(SharedPreferences.A_500Tips, string.Empty) == "canGet")
      {
         count++;
         gameObject.transform.Find("AchievementPopUp").gameObject.SetActive(true);
      }
      if (PlayerPrefs.GetString(SharedPreferences.A_1000Tips, string.Empty) == "canGet")
      {
         count++;
         gameObject.transform.Find("AchievementPopUp").gameObject.SetActive(true);
      }
      if (PlayerPrefs.GetString(SharedPreferences.A_1LoseCust, string.Empty) == "canGet")
      {
         count++;
         gameObject.transform.Find("AchievementPopUp").gameObject.SetActive(true);
      }
      if (PlayerPrefs.GetString(SharedPreferences.A_10LoseCust, string.Empty) == "canGet")
      {
         count++;
         gameObject.transform.Find("AchievementPopUp").gameObject.SetActive(true);
      }
      if (PlayerPrefs.GetString(SharedPreferences.A_50LoseCust, string.Empty) == "canGet")
      {
         count++;
         gameObject.transform.Find("AchievementPopUp").gameObject.SetActive(true);
      }
      if (PlayerPrefs.GetString(SharedPreferences.A_10BurntDishes, string.Empty) == "canGet")
      {
         count++;
         gameObject.transform.Find("AchievementPopUp").gameObject.SetActive(true);
      }
      if (PlayerPrefs.GetString(SharedPreferences.A_50BurntDishes, string.Empty) == "canGet")
      {
         count++;
         gameObject.transform.Find("AchievementPopUp").gameObject.SetActive(true);
      }
      // This copy is the one CollectButton decrements as rewards are claimed.
      PlayerPrefs.SetInt(SharedPreferences.AchievementsGotNow, count);
      // A second copy of the same count; nothing shown here changes it after Start.
      PlayerPrefs.SetInt(SharedPreferences.CollectableAchievements, count);
   }

   /// <summary>
   /// Called from the UI to hide the window without changing any saved state.
   /// </summary>
   public void closeAchievementWindow()
   {
      Debug.Log("Closed Achievements Window");
      // Hides child 0 of this object by position, not by name.
      gameObject.transform.GetChild(0).gameObject.SetActive(false);
   }
}
