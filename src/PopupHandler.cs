/*
 * Hides every object in ObjectsToDisable while this popup is enabled, and shows them all again
 * when it is disabled or destroyed.
 */
using UnityEngine;

public class PopupHandler : MonoBehaviour {

    public GameObject[] ObjectsToDisable;
    
    void OnEnable () {
        for (int i = 0; i < ObjectsToDisable.Length; i++)
        {
            ObjectsToDisable[i].SetActive(false);
        }
	}

    void OnDisable () {
        for (int i = 0; i < ObjectsToDisable.Length; i++)
        {
            ObjectsToDisable[i].SetActive(true);
        }
    }
}
