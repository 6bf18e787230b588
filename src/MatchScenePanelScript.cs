/*
 * Starts a single-player game: stops the title music, adds one to the saved single-player game
 * count, plays the start sound and loads GamingScene asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MatchScenePanelScript : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }

    public void StartGame()
    {
        Singleton.Instance.StopPlayTitleBGM();

        //单机增加对局次数计数
        if (!PlayerPrefs.HasKey("TotalPlayTimesSingle"))
        {
            // Seeds the counter at 0 so the first game saves 1.
            PlayerPrefs.SetInt("TotalPlayTimesSingle", 0);
        }
        int tempTimes = PlayerPrefs.GetInt("TotalPlayTimesSingle");
        PlayerPrefs.SetInt("TotalPlayTimesSingle", tempTimes + 1);

        Singleton.Instance.PlaySoundGameStart();
        SceneManager.LoadSceneAsync("GamingScene");
    }
}
