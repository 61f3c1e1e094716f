/*
 * Shows a loading screen for the multiplayer game. It labels the round from the saved
 * current_round_multi value, loads the game scene in the background and advances a progress
 * slider. Activation is held back until loading is ready, then released one second later through
 * ActivateScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    private Slider progressSlider;
    private GameObject roundText;
    AsyncOperation ao;

    private void Awake()
    {
        progressSlider = GameObject.Find("LoadProgressBar").GetComponent<Slider>();
        roundText = GameObject.Find("RoundNumber");
    }

    void Start()
    {
        roundText.GetComponent<Text>().text = Localize.GetLocalizedString("RoundText") + " " + PlayerPrefs.GetInt("current_round_multi");
        StartCoroutine(AsynchronousLoad(SceneNames.MultiGame));
    }

    IEnumerator AsynchronousLoad(string scene)
    {
        ao = SceneManager.LoadSceneAsync(scene);
        // While activation is held back, Unity stops progress at 0.9 and isDone stays false.
        ao.allowSceneActivation = false;

        while (!ao.isDone)
        {
            // Dividing by 0.9 maps the held range onto 0 to 1; for example, 0.45 is shown as 0.5.
            float progress = Mathf.Clamp01(ao.progress / 0.9f);
            progressSlider.value = progress;

            if (Mathf.Approximately(ao.progress, 0.9f))
            {
                // Invoke calls the method by its name string, so renaming ActivateScene breaks
                // activation silently.
                Invoke("ActivateScene", 1.0f);
            }

            yield return null;
        }
    }

    void ActivateScene()
    {
        ao.allowSceneActivation = true;
    }
}
