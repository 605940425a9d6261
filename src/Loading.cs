/*
 * Loading panel: StartLoading shows and fades it in and starts an asynchronous scene load. A
 * coroutine copies the load progress into the bar each frame, then fades out, which also
 * deactivates the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : Panel
{
    [SerializeField] private Image _bar;

    private void OnDestroy()
    {
        if (Game.loading == this)
        {
            Game.loading = null;
        }
    }

    public void StartLoading(string level)
    {
        SetActive(true);
        FadeIn();
        AsyncOperation op = SceneManager.LoadSceneAsync(level);
        StartCoroutine(LoadCoroutine(op));
    }

    IEnumerator LoadCoroutine(AsyncOperation op)
    {
        while (!op.isDone)
        {
            _bar.fillAmount = op.progress;
            yield return null;
        }
        FadeOut();
    }
}
