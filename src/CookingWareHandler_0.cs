/*
 * Plays the cooking sound once each time the ware goes from empty to filled; playedOnce blocks
 * repeats while the ware stays filled and is cleared whenever isCookingWareEmpty is true again.
 */
using UnityEngine;

public class CookingWareHandler_0 : MonoBehaviour {

    public bool isCookingWareEmpty;
    public AudioSource cookingSfx;
    private bool playedOnce;

    // Use this for initialization
    void Start () {
        isCookingWareEmpty = true;
        playedOnce = false;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (!isCookingWareEmpty && !playedOnce)
        {
    
            AudioController.Instance.PlayEffect(cookingSfx);
            playedOnce = true;
        }
        if (isCookingWareEmpty)
        {
            playedOnce = false;
        }
	}
}
