/*
 * Drives the score screen: wires the menu and leaderboard buttons, shows the saved Kills count as
 * the score, and submits that same count to the Google Play top-scores leaderboard when the scene
 * starts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ScoreController : MonoBehaviour
{
    public Button btnMenu;
	public Button btnLeaderboards;

    // Use this for initialization
    void Start ()
    {
        btnMenu.GetComponent<Button>().onClick.AddListener(GoToMenu);
		btnLeaderboards.GetComponent<Button>().onClick.AddListener(ShowLeaderboards);
        GameObject.Find("Text").GetComponent<Text>().text = "Score:\n" + PlayerPrefs.GetInt("Kills", 0);
		GooglePlayScript.AddScoreToLeaderboard(GPGSIds.leaderboard_top_scores, PlayerPrefs.GetInt("Kills", 0));
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    void GoToMenu()
    {
        SceneManager.LoadScene("Menu");
    }

	void ShowLeaderboards()
	{
        GooglePlayScript.ShowLeaderboards();
	}
}
