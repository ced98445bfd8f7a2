/*
 * Splash view that shows the app version on awake and, on start, raises its canvas group alpha to
 * 1.
 */
using valvador.ui.view;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// When game start, above all views
/// </summary>
public class SplashView : NView
{
    public Text TxtVersion;
    public CanvasGroup canvasGroup;


    #region Overrided methods

    protected override void OnAwake()
    {
        TxtVersion.text = Application.version;
    }

    protected override void OnStart()
    {
        StartCoroutine("FadeOut");
    }
    #endregion

    IEnumerator FadeOut() 
    {
        float time = 0.75f;
        while (canvasGroup.alpha < 1)
        {
            // Adds deltaTime/0.75 per frame, so from alpha 0 it reaches 1 after about 0.75
            // seconds.
            canvasGroup.alpha += Time.deltaTime / time;
            yield return null;
        }
    }
}
