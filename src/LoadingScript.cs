/*
 * Shows a loading bar that fills over loadingTime seconds while scene index 1 loads in the
 * background, and switches scenes once the bar is full and the held load has reached 0.9.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingScript : MonoBehaviour
{

    public float loadingTime;
    public Image loadingBar;
    public Text percent;
    private bool called;
    private AsyncOperation sceneLoad;

    void Start()
    {
        called = false;
        loadingBar.fillAmount = 0;
        sceneLoad = SceneManager.LoadSceneAsync(1);
        sceneLoad.allowSceneActivation = false;
    }


    void Update()
    {
        if (loadingBar.fillAmount <= 1)
        {
            // With loadingTime 4, each second adds 0.25, so the bar fills in about four seconds.
            loadingBar.fillAmount += 1.0f / loadingTime * Time.deltaTime;
        }
        if (loadingBar.fillAmount >= 1.0f && sceneLoad.progress >= 0.9f)
        {
            sceneLoad.allowSceneActivation = true;
        }
        if (sceneLoad.isDone)
        {
            Debug.LogError("Done Async operations");
        }
        percent.text = (loadingBar.fillAmount * 100).ToString("f0") + "%";
    }




}
