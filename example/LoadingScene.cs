// Build index 0: the loading screen, its bar and percentage.
using UnityEngine;
using UnityEngine.UI;

public static class LoadingScene
{
    public static void Compose()
    {
        Build.Camera();
        var canvas = Build.Canvas();
        var loading = Build.Add<LoadingScript>("LoadingScript");
        loading.loadingTime = 2f;
        loading.loadingBar = Build.Add<Image>("LoadingBar", canvas.gameObject);
        loading.percent = Build.Text("Percent", canvas.gameObject);
    }
}
