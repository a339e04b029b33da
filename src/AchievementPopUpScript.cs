/*
 * Hides its popup object closeTime seconds after each enable, or immediately through
 * OpenAchievementsWindow.
 */
using UnityEngine;
using System.Collections;

public class AchievementPopUpScript : MonoBehaviour
{
    public float closeTime;


    void OnEnable()
    {
        // Each enable starts a fresh timer, and deactivating the object stops the running one.
        StartCoroutine(closeMe());
    }

    IEnumerator closeMe()
    {
        yield return new WaitForSeconds(closeTime);
        gameObject.SetActive(false);
        yield break;
    }

    void Update()
    {

    }

    public void OpenAchievementsWindow()
    {
        gameObject.SetActive(false);
    }
}
