/*
 * Builds a square grid of clickable dots, each with its own top and right line object, hands the
 * grid to an AIBoard and a Player, and turns mouse presses and releases into dot presses for
 * whichever move handler the player returns. Board creation is put off until the second Update,
 * and the per-frame move update runs only after that. The board is given this object through
 * SetListener, and the Board.Listener methods recolor dots, highlight neighbours, animate finished
 * squares, color lines by turn and switch turns. While a dot is held, a drag line and a ring of
 * pooled ink particles follow the pointer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;

using Random = UnityEngine.Random;

public class BoardCreator : MonoBehaviour, Board.Listener
{
	private List<LineRenderer> mCurrentLineRenderers = new List<LineRenderer>();
	/// <summary>
	/// Filled by mBoard.GetMoves when a dot is pressed; null slots are skipped, and ResetMoves
	/// scales the filled ones back down and nulls them.
	/// </summary>
	private Board.Data[] mMoves = new Board.Data[4];

	public GameResources gameResource;

	public float BoardPercentage = 1.0f;
	public float BoardWidthPercentage = 1.0f;
	
	public Camera boardCamera;
	
	public Material ZeroNormalMaterial;
	public Material ZeroSelectedMaterial;

	public Material LineNormalMaterial;
	public Material LineSelectedMaterial;
	
	public Material LinePlayer1Material;
	public Material LinePlayer2Material;
	
	public GameObject zeroObject;
	public GameObject lineObject;

	public LineRenderer dragLinePlayer1;
	public LineRenderer dragLinePlayer2;
	
	public float cellSizePercentage = 0.5f;
	
	public SimpleAnimator simpleAnimator;

	public GameObject inkParticle;
	public int inkParticleCount = 30;
	
	private GameObject[] mInkParticles;
	private int mInkParticleIndex;
	
	private GameObject firstObject;
	
	private LineRenderer mDragLine;

	private Board mBoard;
	
	private Player mPlayer;

	private bool mInitialized;
	private int mUpdateCount;

	private Player.Turn mCurrentTurn;
	
	/// <summary>
	/// Overwritten for every cell in CreateBoard, but each cell gets the same size, so the last
	/// value holds for all dots.
	/// </summary>
	private Vector3 mOriginalZeroScale;
	private Vector3 mSelectZeroScale;
	
	/// <summary>
	/// Only resets the counters; Update builds the board later.
	/// </summary>
	private void Start()
	{
		mUpdateCount = 0;
		mInitialized = false;
	}
	
	public bool IsInitialized()
	{
		return mInitialized;
	}
	
	/// <summary>
	/// Width equals count, so the grid has as many columns as rows, while cells stretch to the
	/// screen's aspect ratio. Example: orthographic size 5, BoardPercentage 1 and count 5 give a
	/// board height of 10 and a cell height of 2.
	/// </summary>
	private void CreateBoard()
	{
		int count = GamePreference.GetInstance().GetZerosCount();
		int width = count;

		float wholeBoardHeight = BoardPercentage * boardCamera.orthographicSize * 2;
		
		// The vertical size times the aspect ratio. For orthographic size 5 on a 1920x1080 screen
		// with percentage 1 it is about 17.8 units.
		float wholeBoardWidth = (boardCamera.orthographicSize * 2) * Screen.width / Screen.height * BoardWidthPercentage;
		
		float cellWidth = wholeBoardWidth / width;
		float cellHeight = wholeBoardHeight / count;

		Board.Data[,] datas = new Board.Data[width, count];

		for (int y = 0; y < count; y++)
		{
			for (int x = 0; x < width; x++)
			{
				datas[x, y] = new Board.Data();

				GameObject zero = Instantiate(zeroObject);
			
				zero.name = "Zero(" + y + "x" + x + ")";

				zero.transform.parent = transform;
				zero.SetActive(true);

				// Centers the grid on this transform. With a width of 10 and 5 cells, x=0 gives
				// 0+1-5 = -4 and x=4 gives 8+1-5 = 4.
				float constantWidthDelta = x * cellWidth + cellWidth / 2 - wholeBoardWidth / 2;
			    float constantHeightDelta = y * cellHeight + cellHeight / 2 - wholeBoardHeight / 2;
            
				float zValueForClickable = 0;

			    float actualWidth = cellWidth * cellSizePercentage;
			    float actualHeight = cellHeight * cellSizePercentage;
			    // Depth takes the smaller side, so dots are never deeper than they are wide or
			    // tall.
			    float actualDepth = Math.Min(actualWidth, actualHeight);

			    mOriginalZeroScale = new Vector3(actualWidth, actualHeight, actualDepth);
            
				zero.transform.localPosition = new Vector3(constantWidthDelta, constantHeightDelta, zValueForClickable);
				zero.transform.localScale = mOriginalZeroScale;

				// Line objects get no position here; only the dot is placed by this method.
				GameObject topLine = Instantiate(lineObject);
				topLine.transform.SetParent(transform, false);
				topLine.SetActive(true);

				GameObject rightLine = Instantiate(lineObject);
				rightLine.transform.SetParent(transform, false);
				rightLine.SetActive(true);

				datas[x, y].mX = x;
				datas[x, y].mY = y;
				datas[x, y].mZeroObject = zero;
				datas[x, y].mRightLineObject = rightLine;
				datas[x, y].mTopLineObject = topLine;

				// The Normal branch does not use mBoard, which is still null at this point.
				OnStateChangedZero(datas[x,y].mZeroObject, Board.State.Normal);
			}
		}

		// Cast to float to avoid integer division. If MaxZerosPerRow were 10, count 5 would give
		// 1.5, so dots grow by half when highlighted.
		float scaleFactor = 1 + (float)count / GamePreference.MaxZerosPerRow;
		
		mSelectZeroScale = mOriginalZeroScale * scaleFactor;

		mPlayer = new Player(Player.Turn.Player1);
		
		// Squares equal cells between dots: a 5 by 5 grid of dots gives 4 * 4 = 16.
		mPlayer.SetMaxScore((count - 1) * (width - 1));

		mBoard = new AIBoard(count, width, datas, mPlayer, gameResource.GetPlayer2Object(), gameResource.GetPlayer1Object());

		mBoard.SetCellSize(cellWidth, cellHeight, cellSizePercentage);
		
		mBoard.SetListener(this);

		mPlayer.SetGameMove(GameMoveCreator.Create(mBoard, mPlayer, Player.Turn.Player1), GameMoveCreator.Create(mBoard, mPlayer, Player.Turn.Player2));
		
		// A fixed pool that EnableInkParticle reuses round-robin; particles are created inactive.
		mInkParticles = new GameObject[inkParticleCount];
		for (int i = 0; i < inkParticleCount; i++)
		{
			mInkParticles[i] = Instantiate(inkParticle);
			
			mInkParticles[i].SetActive(false);
			
		}
		
		mInkParticleIndex = 0;
	}

	private void OnDestroy()
	{
		// mPlayer is null if the object is destroyed before the board was built.
		if (mPlayer != null)
			mPlayer.OnTerminate();
	}

	public Board GetBoard()
	{
		return mBoard;
	}
	
	public Player GetPlayer()
	{
		return mPlayer;
	}
	
	private void Update()
	{
		// The first Update only counts, so CreateBoard runs on the second frame.
		if (!mInitialized)
		{
			if (mUpdateCount > 0)
			{
				CreateBoard();
				mInitialized = true;
			}
			
			mUpdateCount++;
		}

		if (mInitialized && mPlayer != null)
		{
			mPlayer.GetMove().Update();
		}
		
		if (firstObject != null)
		{
			// Uses Camera.main, not boardCamera, to map the pointer.
			Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			pos.z = 0;
			
			mDragLine.SetPosition(1, pos);

			EnableInkParticle(pos);
		}
		
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			RaycastHit hit;
			
			// Only colliders tagged "Zero" start a drag; a miss leaves firstObject null, so the
			// block below is skipped.
			if (Physics.Raycast(ray, out hit) && hit.collider.tag == "Zero")
			{
				firstObject = hit.collider.gameObject;
				
				if (mPlayer.GetTurn() == Player.Turn.Player1)
					mDragLine = dragLinePlayer1;
				else
					mDragLine = dragLinePlayer2;
			}
			
			if (firstObject != null)
			{
				mDragLine.SetVertexCount(2);
				
				Vector3 pos = firstObject.transform.TransformPoint(new Vector3());
				
				mDragLine.SetPosition(0, pos);
				mDragLine.SetPosition(1, pos);

				// The start dot is sent on press and again on release. A tap on one dot, or a
				// release over empty space, sends the same dot twice; a release on another dot
				// sends that dot.
				OnZeroPressedDown(firstObject);
			}
		}
		
		if (Input.GetMouseButtonUp(0) && firstObject != null)
		{
			GameObject lastObject = null;
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			RaycastHit hit;
			
			if (Physics.Raycast(ray, out hit) && hit.collider.tag == "Zero")
			{
				lastObject = hit.collider.gameObject;
			}
			
			if (lastObject == null)
			{
				OnZeroPressedDown(firstObject);
			}else
			{
				OnZeroPressedDown(lastObject);
			}
			
			// Hides the line by parking both ends far along z instead of disabling it.
			mDragLine.SetPosition(0, new Vector3(0, 0, -1000));
			mDragLine.SetPosition(1, new Vector3(0, 0, -1000));
			firstObject = null;
		}
	}
	
	public void OnZeroPressedDown(GameObject o)
	{
		mPlayer.GetMove().OnZeroPressed(o);
	}
	
	public void OnSquareFormed(Board.Data d1, Board.Data d2, Board.Data d3, Board.Data d4)
	{
		foreach (Board.Data d in new Board.Data[] { d1, d2, d3, d4 })
		{
			d.mZeroObject.GetComponent<ZeroObject>().StartAnimation();
		}
	}

	/// <summary>
	/// Normal clears every highlighted neighbour, whichever dot o is.
	/// </summary>
	public void OnStateChangedZero(GameObject o, Board.State s)
	{
		switch (s)
		{
		case Board.State.Normal:
			o.GetComponent<Renderer>().material = ZeroNormalMaterial;
			ResetMoves();
			break;
		case Board.State.Pressed:
			o.GetComponent<Renderer>().material = ZeroSelectedMaterial;
			// Up to four neighbouring dots come back; SetMoves grows and recolors the non-null
			// ones.
			mBoard.GetMoves(o, out mMoves[0], out mMoves[1], out mMoves[2], out mMoves[3]);
			SetMoves();
			break;
		}
	}

	/// <summary>
	/// Called every frame while dragging, so with 30 particles each one is reused after 30 frames.
	/// </summary>
	private void EnableInkParticle(Vector3 pos)
	{
		GameObject particle = mInkParticles[mInkParticleIndex];
		particle.transform.localPosition = pos;
		particle.SetActive(true);

		if (mPlayer.GetTurn() == Player.Turn.Player1)
			particle.GetComponentInChildren<ParticleSystem>().startColor = gameResource.GetPlayer1Color();
		else
			particle.GetComponentInChildren<ParticleSystem>().startColor = gameResource.GetPlayer2Color();
		
		// Wraps the pool index: with a count of 30, index 29 becomes 0.
		mInkParticleIndex = (mInkParticleIndex + 1) % inkParticleCount;
	}

	void ResetMoves()
	{
		for (int i = 0; i < mMoves.Length; i++)
		{
			if (mMoves[i] != null)
			{
				simpleAnimator.AddScaleAnimation(mMoves[i].mZeroObject, mSelectZeroScale, mOriginalZeroScale);
				mMoves[i].mZeroObject.GetComponent<Renderer>().material = ZeroNormalMaterial;
				mMoves[i] = null;
			}
		}
	}
	
	void SetMoves()
	{
		for (int i = 0; i < mMoves.Length; i++)
		{
			if (mMoves[i] != null)
			{
				simpleAnimator.AddScaleAnimation(mMoves[i].mZeroObject, mOriginalZeroScale, mSelectZeroScale);
				mMoves[i].mZeroObject.GetComponent<Renderer>().material = ZeroSelectedMaterial;
			}
		}
	}
	
	public void OnLineAdded(LineRenderer line)
	{
		// On the first line of a new turn, the previous turn's lines go back to the normal
		// material, so only the current turn's lines keep a player color.
		if (mCurrentTurn != mPlayer.GetTurn())
		{
			mCurrentTurn = mPlayer.GetTurn();

			foreach (LineRenderer l in mCurrentLineRenderers)
			{
				l.material = LineNormalMaterial;
			}
			
			mCurrentLineRenderers.Clear();
		}

		mCurrentLineRenderers.Add(line);

		if (mCurrentTurn == Player.Turn.Player1)
			line.material = LinePlayer1Material;
		else
			line.material = LinePlayer2Material;
	}
	
	public void OnMoveCompleted()
	{
		mPlayer.SwitchTurn();
	}
}
