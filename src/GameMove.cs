using UnityEngine;

/// <summary>
/// Base for one player's turn: the owner calls OnStart, Update and OnTerminate, and sends a pressed
/// board object through OnZeroPressed.
/// </summary>
public abstract class GameMove
{
	// the board on which the player should make his move
	protected AIBoard mBoard;

	// the player who will move
	protected Player mPlayer;

	public GameMove(Board b, Player p)
	{
		// A non-null board must actually be an AIBoard, or this cast throws InvalidCastException.
		this.mBoard = (AIBoard)b;
		this.mPlayer = p;
	}

	public virtual void OnStart()
	{
		// sub-class may override
	}

	public virtual void OnTerminate()
	{
		// sub-class may override
	}

	public virtual void OnZeroPressed(GameObject o)
	{
		// sub-class may override
	}

	public abstract void Update();

	protected int mSearchTime = 3;
}
