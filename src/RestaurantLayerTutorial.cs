/*
 * Runs a three-step tutorial overlay on the restaurant selection screen. OnEnable looks up the
 * canvas overlay pieces and HUD buttons by name and resets the step counter. showTutorial starts
 * at the current step, and NextTip advances it; both go through TutorialByStep. Every step first
 * locks the restaurants and HUD buttons and restarts the Next button's fill animation, which makes
 * the button clickable again once full. Step 0 highlights the unlocked restaurant, step 1 moves
 * the highlight to the coin counter, and step 2 hides the overlay, records completion in
 * PlayerPrefs and unlocks input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class RestaurantLayerTutorial : MonoBehaviour
{
    public GameObject UnlockedRes, LockedRes1, LockedRes2,LockedRes3,LockedRes4;
    private GameObject arrow,TutImg, TutText, NextButton,MenuBtn,Coins,Gems,XP,vid,unlockAll,noAds;
    private RectTransform spot;
    RectTransform CanvasRect;
    private Camera Cam;
    private Canvas RL;
    /// <summary>
    /// Current tutorial step, reset to 0 on each OnEnable and raised by NextTip.
    /// </summary>
    private int id;
    public int unlockedRestaurantID;

    private void OnEnable() {
        // GameObject.Find only returns active objects, so the canvas, camera and HUD objects must
        // be active when this component is enabled. transform.Find also reaches inactive children.
        RL = GameObject.Find("Canvas").GetComponent<Canvas>();
        Cam = GameObject.Find("Main Camera").GetComponent<Camera>();
        CanvasRect = RL.GetComponent<RectTransform>();
        spot = RL.transform.Find("BrightSpot").GetComponent<RectTransform>();
        arrow = RL.transform.Find("Arrow").gameObject;
        TutImg = RL.transform.Find("TutImg").gameObject;
        TutText = TutImg.transform.Find("TutText").gameObject;
        NextButton = RL.transform.Find("NextTip").gameObject;

        MenuBtn = GameObject.Find("Menu-Button").gameObject;
        Coins = GameObject.Find("Coins-Background").gameObject;
        Gems = GameObject.Find("Diamonds-Background").gameObject;
        XP = GameObject.Find("Xp-Background").gameObject;
        vid = GameObject.Find("FreeCoinsBtn").gameObject;
        unlockAll = RL.transform.Find("AllWorldBtn").gameObject;
        noAds = GameObject.Find("RemoveAds").gameObject;
        id = 0;
    }
    public void showTutorial()
    {
        TutorialByStep(id);
    }
    /// <summary>
    /// The parameter shadows the field id. A step above 2 falls into the default case after
    /// TouchRes(false) has already locked input.
    /// </summary>
    void TutorialByStep(int id)
    {
        TouchRes(false);
        Vector2 viewportPosition = new Vector2(0, 0);
        Vector2 WorlPos = new Vector2(0, 0);
        NextButtonStyle();
        switch (id)
        {
            case 0:
                NextButton.SetActive(true);
                spot.gameObject.SetActive(true); 
                viewportPosition = Cam.WorldToViewportPoint(UnlockedRes.transform.position);
                // Viewport coordinates run from 0 to 1. Scaling them by the canvas size and
                // subtracting half that size gives an offset from the canvas centre. For example,
                // an 800x600 canvas and viewport (0.75, 0.5) give (200, 0).
                WorlPos = new Vector2(((viewportPosition.x * CanvasRect.sizeDelta.x) - (CanvasRect.sizeDelta.x * 0.5f)), ((viewportPosition.y * CanvasRect.sizeDelta.y) - (CanvasRect.sizeDelta.y * 0.5f)));
                spot.anchoredPosition = WorlPos;
                TutImg.gameObject.SetActive(true);
                TutText.GetComponent<Text>().text = "Its your 1st Restaurant to Run";
                // The arrow sits 15 units right of and 55 units below the highlight spot.
                arrow.transform.position = new Vector3(spot.transform.position.x +15, spot.transform.position.y - 55, spot.transform.position.z);
                arrow.SetActive(true);
                 break;
            case 1:
                // The image is moved relative to its current position, so running this step again
                // raises it another 55 units.
                TutImg.GetComponent<RectTransform>().position = new Vector3(TutImg.GetComponent<RectTransform>().position.x, TutImg.GetComponent<RectTransform>().position.y + 55, TutImg.GetComponent<RectTransform>().position.z);
                // Rotate adds to the current rotation, so the arrow turns a further 45 degrees
                // clockwise on each pass through this step.
                arrow.transform.Rotate(new Vector3(0, 0, -45));
                arrow.transform.position = new Vector3(Coins.transform.position.x, Coins.transform.position.y - 80, Coins.transform.position.z);
                TutText.GetComponent<Text>().text = "Coins! help you to upgrade Kitchen & unlock new Restaurants";
                // This step sets the spot's world position directly, whereas step 0 sets its
                // anchoredPosition.
                spot.gameObject.transform.position = new Vector3(Coins.transform.position.x, Coins.transform.position.y, Coins.transform.position.z);
                break;
            case 2:
                TutImg.SetActive(false);
                spot.gameObject.SetActive(false);
                arrow.gameObject.SetActive(false);
                NextButton.gameObject.SetActive(false);
                PlayerPrefs.SetString(SharedPreferences.ResLayerTutorial, "completed");
                TouchRes(true);
                break;
            default:
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
     }
    /// <summary>
    /// Turning off the mesh colliders stops the five restaurant objects from receiving clicks. For
    /// Coins and Gems, the first Button found on the object or its children is toggled.
    /// </summary>
    void TouchRes(bool val)
    {
        UnlockedRes.GetComponent<MeshCollider>().enabled = val;
        LockedRes1.GetComponent<MeshCollider>().enabled = val;
        LockedRes2.GetComponent<MeshCollider>().enabled = val;
        LockedRes3.GetComponent<MeshCollider>().enabled = val;
        LockedRes4.GetComponent<MeshCollider>().enabled = val;
        MenuBtn.GetComponent<Button>().interactable = val;
        vid.GetComponent<Button>().interactable = val;
        unlockAll.GetComponent<Button>().interactable = val;
        noAds.GetComponent<Button>().interactable = val;
        Coins.GetComponentInChildren<Button>().interactable = val;
        Gems.GetComponentInChildren<Button>().interactable = val;
    }
    public void NextTip()
    {
        // Moves on to the next step; the last one closes the tutorial.
        id++;
        TutorialByStep(id);
    }
    /// <summary>
    /// Runs on every step. The Next button stays non-interactable until the fill animation
    /// completes.
    /// </summary>
    void NextButtonStyle()
    {
        NextButton.GetComponent<Image>().fillAmount = 0;
        NextButton.GetComponent<Button>().interactable = false;
        StartCoroutine(fillIt());
    }
    /// <summary>
    /// Adds 0.1 to the fill every 0.15 seconds, so a fill from 0 takes about ten ticks, or 1.5
    /// seconds. Image clamps fillAmount to 0..1, which lets the exact comparison with 1 end the
    /// loop.
    /// </summary>
    private IEnumerator fillIt()
    {
        while (NextButton.GetComponent<Image>().fillAmount != 1)
        {
            yield return new WaitForSeconds(0.15f);
            NextButton.GetComponent<Image>().fillAmount += 0.1f;
        }
        NextButton.GetComponent<Button>().interactable = true;
        
        }
}
