/*
 * Reads the GamePreference singleton once at Start and writes win and score totals to twelve text
 * fields. Each of the three difficulties gets a human and a computer value. The fields are not
 * refreshed afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class Statistics : MonoBehaviour {
  public Text lowHumanWins;
  public Text mediumHumanWins;
  public Text highHumanWins;
  public Text lowComputerWins;
  public Text mediumComputerWins;
  public Text highComputerWins;
  public Text lowHumanScores;
  public Text mediumHumanScores;
  public Text highHumanScores;
  public Text lowComputerScores;
  public Text mediumComputerScores;
  public Text highComputerScores;
	// Use this for initialization
	void Start () {
    GamePreference preference = GamePreference.GetInstance();
    // The empty-string concatenation turns the integer into text.
    lowHumanWins.text = "" + preference.GetLowDifficultyWins().mHumanScore;
    lowComputerWins.text = "" + preference.GetLowDifficultyWins().mComputerScore;
    mediumHumanWins.text = "" + preference.GetMediumDifficultyWins().mHumanScore;
    mediumComputerWins.text = "" + preference.GetMediumDifficultyWins().mComputerScore;
    highHumanWins.text = "" + preference.GetHighDifficultyWins().mHumanScore;
    highComputerWins.text = "" + preference.GetHighDifficultyWins().mComputerScore;
    lowHumanScores.text = "" + preference.GetLowDifficultyScores().mHumanScore;
    lowComputerScores.text = "" + preference.GetLowDifficultyScores().mComputerScore;
    mediumHumanScores.text = "" + preference.GetMediumDifficultyScores().mHumanScore;
    mediumComputerScores.text = "" + preference.GetMediumDifficultyScores().mComputerScore;
    highHumanScores.text = "" + preference.GetHighDifficultyScores().mHumanScore;
    highComputerScores.text = "" + preference.GetHighDifficultyScores().mComputerScore;
  }

  // Update is called once per frame
  void Update () {
		
	}
}
