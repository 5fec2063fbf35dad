/*
 * Supplies the scene's player visuals. The second player's object and sprite are chosen by playing
 * mode: computer assets in single-player, human assets otherwise. Player 1 always gets the human
 * assets, and each slot has a fixed colour.
 */
using UnityEngine;

public class GameResources : MonoBehaviour
{
	private GamePreference			mPreference;

	public GameObject						humanObject1;
	public GameObject						humanObject2;
	public GameObject						computerObject;

	public Sprite							humanSprite;
	public Sprite							computerSprite;

	public Color							player1Color;
	public Color							player2Color;

	// Use this for initialization
	void Start ()
	{
		mPreference			= GamePreference.GetInstance ();
	}

	// Update is called once per frame
	void Update ()
	{
	}

	public GameObject GetPlayer1Object()
	{
		return humanObject1;
	}
	
	/// <summary>
	/// Reads the mode on every call, so Start must already have run, and later mode changes are
	/// followed.
	/// </summary>
	public GameObject GetPlayer2Object()
	{
		return mPreference.GetPlayingMode () == GamePreference.PlayingMode.SinglePlayer ? computerObject : humanObject2;
	}

	public Sprite GetPlayer1Sprite()
	{
		return humanSprite; 
	}
	
	public Sprite GetPlayer2Sprite()
	{
		return mPreference.GetPlayingMode () == GamePreference.PlayingMode.SinglePlayer ? computerSprite : humanSprite; 
	}

	public Color GetPlayer1Color()
	{
		return player1Color; 
	}
	
	public Color GetPlayer2Color()
	{
		return player2Color; 
	}
}
