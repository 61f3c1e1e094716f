using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// The MultiSettings scene: its start button begins a new multiplayer match.
public class MultiSettingsController : MonoBehaviour
{
    public void StartMultiGame()
    {
        int players = (int)GetComponentInChildren<Slider>().value;
        GameState.Instance.State.LastMultiGame = new MultiMatch(players);
        GameState.Instance.Save();
        PlayerPrefs.SetInt("current_round_multi", 1);
        SceneManager.LoadScene(SceneNames.LoadScene);
    }
}
