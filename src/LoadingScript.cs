using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingScript : MonoBehaviour
{

    public float loadingTime;
    public Image loadingBar;
    public Text percent;
    private bool called;
    private AsyncOperation oo;

    void Start()
    {
        called = false;
        loadingBar.fillAmount = 0;
        oo = SceneManager.LoadSceneAsync(1);
        oo.allowSceneActivation = false;
    }


    void Update()
    {
        if (loadingBar.fillAmount <= 1)
        {
            loadingBar.fillAmount += 1.0f / loadingTime * Time.deltaTime;
        }
        if (loadingBar.fillAmount >= 1.0f && oo.progress >= 0.9f)
        {
            oo.allowSceneActivation = true;
        }
        if (oo.isDone)
        {
            Debug.LogError("Done Async operations");
        }
        percent.text = (loadingBar.fillAmount * 100).ToString("f0") + "%";
    }




}
