/*
 * Holds a grid of dots and turns dot selections into drawn lines and completed squares. Each dot
 * records only the lines to its right and upper neighbours, so a line is looked up on its left or
 * lower dot. Callers select a dot with SetCurrentSelection, test a second dot with HasPathTo, then
 * draw with SetPathTo. SetPath renders the line, checks both cells beside it, and
 * NotifySquareFormation scores each completed square for the current turn. SetListener must come
 * first, since SetPath calls OnLineAdded without checking for a listener.
 */
using System;
using UnityEngine;

public class Board {

	public enum State {
		Normal,
		Pressed,
	};
	/// <summary>
	/// One dot at column mX, row mY; mRightLineFree and mTopLineFree stay true until the line to
	/// (mX+1, mY) or (mX, mY+1) is drawn.
	/// </summary>
	public class Data {
		public GameObject mZeroObject;
		public int mX;
		public int mY;
		public State mState;
		public GameObject mRightLineObject;
		public GameObject mTopLineObject;
		public bool mRightLineFree = true;
		public bool mTopLineFree = true;
	}
	public struct Move {
		public Data mFrom;
		public Data mTo;
		public Move(Data f, Data t) {
			mFrom = f;
			mTo = t;
		}
	}
	public interface Listener {
		void OnStateChangedZero(GameObject o, State s);
		void OnSquareFormed(Data d1, Data d2, Data d3, Data d4);
		void OnLineAdded(LineRenderer line);
		void OnMoveCompleted();
	}

	/// <summary>
	/// Indexed [column, row], matching mX and mY.
	/// </summary>
	protected Data[,] mData;
	
	protected int mRows;
	protected int mColumns;
	
	/// <summary>
	/// The dot pressed first, or null when none is waiting for a second dot.
	/// </summary>
	protected Data mCurrentSelection;
	
	protected Listener mListener;

	protected Player mPlayer;
	protected GameObject mPlayer1Object;
	protected GameObject mPlayer2Object;

	protected float mCellWidth;
	protected float mCellHeight;
	protected float mCellPercentage;

	/// <summary>
	/// comp becomes the Player2 marker and hum the Player1 marker used in NotifySquareFormation.
	/// </summary>
	public Board(int r, int c, Data[,] data, Player p, GameObject comp, GameObject hum) {
		mRows = r;	
		mColumns = c;
		mData = data;
		mPlayer = p;
		mPlayer2Object = comp;
		mPlayer1Object = hum;
	}

	/// <summary>
	/// Each square marker is sized w*p by h*p; until this is called both sizes are 0.
	/// </summary>
	public void SetCellSize(float w, float h, float p) {
		mCellWidth = w;
		mCellHeight = h;
		mCellPercentage = p;
	}
	
	public void SetListener(Listener l) {
		mListener = l;
	}
	
	public bool HasCurrentSelection() {	
		return (mCurrentSelection != null);	
	}
	
	public Data GetCurrentSelection() {	
		return mCurrentSelection;	
	}

	/// <summary>
	/// Sends Normal for the old dot only when clearing, and Pressed for a new one; replacing one
	/// selection with another sends only the Pressed event.
	/// </summary>
	public void SetCurrentSelection(Data o) {	
		if (mListener != null) {
			if (o == null && mCurrentSelection != null){
				mListener.OnStateChangedZero(mCurrentSelection.mZeroObject, State.Normal);
			} else if (o != null) {
				mListener.OnStateChangedZero(o.mZeroObject, State.Pressed);
			}
		}
		mCurrentSelection = o;
	}

	/// <summary>
	/// Finds the dot by object name, then returns each of its four neighbours only when the line to
	/// it is still free, else null.
	/// </summary>
	public void GetMoves(GameObject obj, out Data d1, out Data d2, out Data d3, out Data d4) {
		
		Data temp = GetData(obj);
		
		d1 = GetLeft(temp);
		d1 = HasPathTo (temp, d1) ? d1 : null;
		
		d2 = GetRight(temp);
		d2 = HasPathTo (temp, d2) ? d2 : null;
		
		d3 = GetTop(temp);
		d3 = HasPathTo (temp, d3) ? d3 : null;
		
		d4 = GetBottom(temp);
		d4 = HasPathTo (temp, d4) ? d4 : null;
	}

	public bool IsSame(Data d1, Data d2) {
		return d1.mX == d2.mX && d1.mY == d2.mY;
	}
	
	public bool IsRightof(Data d1, Data d2) {
		// The bounds check keeps the last column from indexing past the array.
		if(d1.mX + 1 < mColumns && IsSame(mData[d1.mX + 1, d1.mY], d2)) {
			return true;
		}
		return false;
	}
	
	public bool IsLeftof(Data d1, Data d2) {
		if(d1.mX - 1 >= 0 && mData[d1.mX - 1, d1.mY] == d2) {
			return true;
		}
		return false;
	}
	
	public bool IsTopof(Data d1, Data d2) {
		if(d1.mY + 1 < mRows && mData[d1.mX, d1.mY + 1] == d2) {
			return true;
		}
		return false;
	}
	
	public bool IsBottomof(Data d1, Data d2) {
		if(d1.mY - 1 >= 0 && mData[d1.mX, d1.mY - 1] == d2) {
			return true;
		}
		return false;
	}
	
	public Data GetRight(Data d1) {
		if(d1.mX + 1 < mColumns) {
			return mData[d1.mX + 1, d1.mY];
		}
		return null;
	}
	
	public Data GetTop(Data d1) {
		if(d1.mY + 1 < mRows) {
			return mData[d1.mX, d1.mY + 1];	
		}
		return null;
	}
	
	public Data GetLeft(Data d) {
		if(d.mX - 1 >= 0) {
			return mData[d.mX - 1, d.mY];
		}
		return null;
	}
	
	public Data GetBottom(Data d1) {
		if(d1.mY -1 >= 0) {
			return mData[d1.mX, d1.mY - 1];
		}
		return null;
	}
	
	/// <summary>
	/// False whenever nothing is selected.
	/// </summary>
	public bool HasPathTo(Data d2) {	
		Data d1 = mCurrentSelection;	
		return HasPathTo(d1, d2);	
	}
	
	/// <summary>
	/// Direction picks whose flag to read: for d1 (2,1) and d2 (1,1), d2 is to the left, so the
	/// answer is d2.mRightLineFree. Non-neighbours and nulls give false.
	/// </summary>
	public bool HasPathTo(Data d1, Data d2) {
		if (d1 == null || d2 == null) {
			return false;
		}
		bool ret = false;
		if(areNeighbours(d1, d2)) {
			if (IsRightof(d1, d2)) {
				ret = d1.mRightLineFree;
			} else if (IsTopof(d1, d2)) {
				ret = d1.mTopLineFree;
			} else if(IsLeftof(d1, d2)) {
				ret = d2.mRightLineFree;
			} else if(IsBottomof(d1, d2)) {
				ret = d2.mTopLineFree;
			}
		}
		return ret;
	}
	
	public void SetPathTo(Data d2) {	
		SetPath(mCurrentSelection, d2);	
	}
	
	/// <summary>
	/// Draws a two-point LineRenderer between the dots' local positions, clears the selection and
	/// reports the line. Returns true only when at least one square was completed; OnMoveCompleted
	/// fires only when a line was drawn and nothing completed. Non-neighbours change nothing and
	/// return false.
	/// </summary>
	public bool SetPath(Data d1, Data d2) {
		bool ret = false;
		if(areNeighbours(d1, d2)) {
			if(IsRightof(d1, d2)) {
				d1.mRightLineFree = false;
				LineRenderer line = d1.mRightLineObject.GetComponent<LineRenderer>();
				line.SetVertexCount(2);
				line.SetPosition(0, d1.mZeroObject.transform.localPosition);
				line.SetPosition(1, d2.mZeroObject.transform.localPosition);
				SetCurrentSelection(null);
				
				ret = true;
				mListener.OnLineAdded(line);
			} else if(IsTopof(d1, d2)) {
				d1.mTopLineFree = false;
				LineRenderer line = d1.mTopLineObject.GetComponent<LineRenderer>();
				line.SetVertexCount(2);
				line.SetPosition(0, d1.mZeroObject.transform.localPosition);
				line.SetPosition(1, d2.mZeroObject.transform.localPosition);
				SetCurrentSelection(null);
				
				ret = true;
				mListener.OnLineAdded(line);
			} else if(IsLeftof(d1, d2)) {
				d2.mRightLineFree = false;
				LineRenderer line = d2.mRightLineObject.GetComponent<LineRenderer>();
				line.SetVertexCount(2);
				line.SetPosition(0, d1.mZeroObject.transform.localPosition);
				line.SetPosition(1, d2.mZeroObject.transform.localPosition);
				SetCurrentSelection(null);
				
				ret = true;
				mListener.OnLineAdded(line);
			} else if(IsBottomof(d1, d2)) {
				d2.mTopLineFree = false;
				LineRenderer line = d2.mTopLineObject.GetComponent<LineRenderer>();
				line.SetVertexCount(2);
				line.SetPosition(0, d1.mZeroObject.transform.localPosition);
				line.SetPosition(1, d2.mZeroObject.transform.localPosition);
				SetCurrentSelection(null);
				
				ret = true;
				mListener.OnLineAdded(line);
			}
		}
		
		bool squareFormed = false;
		
		if (ret) {
			if (DoesNeighbourFormsSquare(d1, d2)) {
				squareFormed = true;
			}
			if (mListener != null) {
				if (!squareFormed) {
					mListener.OnMoveCompleted();
				}
			}
		}
		return squareFormed;
	}
	
	/// <summary>
	/// Checks both cells the line borders, treating the new line as their fourth side: horizontal
	/// lines check below and above, vertical ones right and left. Both can complete at once, each
	/// scored separately. Example: for (1,2)-(2,2), the cell below needs (1,1)-(1,2), (2,1)-(2,2)
	/// and (1,1)-(2,1).
	/// </summary>
	public bool DoesNeighbourFormsSquare(Data d1, Data d2) {	
		Data temp1 = null;
		Data temp2 = null;
		bool ret = false;
		if(IsRightof(d1, d2)) {
			temp1 = GetBottom(d1);
			temp2 = GetBottom(d2);
			
			bool isSquareFormed = false;
			if (temp1 != null && temp2 != null) {
				isSquareFormed = (!temp1.mTopLineFree && !temp2.mTopLineFree && !temp1.mRightLineFree);	
			}			
			if(isSquareFormed) {
				NotifySquareFormation(d1, d2, temp1, temp2);
			}			
			ret = ret || isSquareFormed;
			
			isSquareFormed = false;
			temp1 = GetTop(d1);
			temp2 = GetTop(d2);
			if (temp1 != null && temp2 != null) { 
				isSquareFormed = (!d1.mTopLineFree && !d2.mTopLineFree && !temp1.mRightLineFree);	
			}
			if(isSquareFormed) {
				NotifySquareFormation(d1, d2, temp1, temp2);
			}			
			ret = ret || isSquareFormed;
			
		} else if(IsLeftof(d1, d2)) {
			
			// Swaps so d1 is the left dot and the checks below match the IsRightof branch.
			Data temp = d1; d1 = d2; d2 = temp;
			temp1 = GetBottom(d1);
			temp2 = GetBottom(d2);
			
			bool isSquareFormed = false;
			if (temp1 != null && temp2 != null) { 
				isSquareFormed = (!temp1.mTopLineFree && !temp2.mTopLineFree && !temp1.mRightLineFree);		
			}
			if(isSquareFormed) {
				NotifySquareFormation(d1, d2, temp1, temp2);
			}
			ret = ret || isSquareFormed;
			
			isSquareFormed = false;
			temp1 = GetTop(d1);
			temp2 = GetTop(d2);
			if (temp1 != null && temp2 != null) { 
				isSquareFormed = (!d1.mTopLineFree && !d2.mTopLineFree && !temp1.mRightLineFree);	
			}
			if(isSquareFormed) {
				NotifySquareFormation(d1, d2, temp1, temp2);
			}
			ret = ret || isSquareFormed;
			
		} else if(IsBottomof(d1, d2)) {
			// Here d1 is the upper dot; the right cell needs both dots' right lines and the
			// lower-right dot's top line.
			temp1 = GetRight(d1);
			temp2 = GetRight(d2);
			
			bool isSquareFormed = false;
			if (temp1 != null && temp2 != null) { 
				isSquareFormed = (!d1.mRightLineFree && !d2.mRightLineFree && !temp2.mTopLineFree);	
			}			
			if(isSquareFormed) {
				NotifySquareFormation(temp1, d1, temp2, d2);
			}			
			ret = ret || isSquareFormed;
			
			isSquareFormed = false;
			temp1 = GetLeft(d1);
			temp2 = GetLeft(d2);
			if (temp1 != null && temp2 != null) { 
				isSquareFormed = (!temp1.mRightLineFree && !temp2.mRightLineFree && !temp2.mTopLineFree);	
			}
			if(isSquareFormed) {
				NotifySquareFormation(temp1, d1, temp2, d2);
			}			
			ret = ret || isSquareFormed;
			
		} else if(IsTopof(d1, d2)) {	
			// Swaps so d1 is the upper dot, as in the IsBottomof branch.
			Data temp = d1; d1 = d2; d2 = temp;
			temp1 = GetRight(d1);
			temp2 = GetRight(d2);
			
			bool isSquareFormed = false;
			if (temp1 != null && temp2 != null) { 
				isSquareFormed = (!d1.mRightLineFree && !d2.mRightLineFree && !temp2.mTopLineFree);		
			}
			if(isSquareFormed) {
				NotifySquareFormation(temp1, d1, temp2, d2);
			}			
			ret = ret || isSquareFormed;
			
			isSquareFormed = false;
			temp1 = GetLeft(d1);
			temp2 = GetLeft(d2);
			if (temp1 != null && temp2 != null) {
				isSquareFormed = (!temp1.mRightLineFree && !temp2.mRightLineFree && !temp2.mTopLineFree);	
			}
			if(isSquareFormed) {
				NotifySquareFormation(temp1, d1, temp2, d2);
			}			
			ret = ret || isSquareFormed;
			
		}
		return ret;
	}
	
	/// <summary>
	/// Does nothing without a listener. Scores the player whose turn it is, returns all four dots
	/// to Normal, reports the square, then places a copy of that player's marker at the cell
	/// centre.
	/// </summary>
	protected void NotifySquareFormation(Data d1, Data d2, Data d3, Data d4) {
		if (mListener != null) {
			State state = State.Normal;
			GameObject obj;
			if(mPlayer.GetTurn () == Player.Turn.Player2) {
				mPlayer.IncPlayer2Score();
				obj = GameObject.Instantiate(mPlayer2Object);
			}	else {
				mPlayer.IncPlayer1Score();
				obj = GameObject.Instantiate(mPlayer1Object);
			}

			mListener.OnStateChangedZero(d1.mZeroObject, state);
			mListener.OnStateChangedZero(d2.mZeroObject, state);
			mListener.OnStateChangedZero(d3.mZeroObject, state);
			mListener.OnStateChangedZero(d4.mZeroObject, state);
			
			mListener.OnSquareFormed(d1, d2, d3, d4);

			obj.SetActive (true);
			obj.transform.SetParent(d1.mZeroObject.transform.parent);
			// The midpoint of two midpoints is the average of all four corners, so corner order
			// does not matter.
			Vector3 v12 = Vector3.Lerp(d1.mZeroObject.transform.localPosition, d2.mZeroObject.transform.localPosition, 0.5f);
			Vector3 v34 = Vector3.Lerp(d3.mZeroObject.transform.localPosition, d4.mZeroObject.transform.localPosition, 0.5f);
			Vector3 v = Vector3.Lerp(v12, v34, 0.5f);
			obj.transform.localPosition = v;

			float x = mCellWidth * mCellPercentage;
			float y = mCellHeight * mCellPercentage;
			float z = 1.0f;
			obj.transform.localScale = new Vector3 (x, y, z);
		}
	}
	
	public bool NeighbourTo(Data d2) {	
		return areNeighbours(mCurrentSelection, d2);	
	}
	
	/// <summary>
	/// True only for dots exactly one step apart horizontally or vertically; diagonals and the same
	/// dot give false.
	/// </summary>
	public bool areNeighbours(Data d1, Data d2) {
		int diffx = Math.Abs(d1.mX - d2.mX);
		int diffy = Math.Abs(d1.mY - d2.mY);
		if(diffx == 1 && diffy == 0 || diffx == 0 && diffy == 1) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// True if any line touching d is undrawn: its own right or top line, the top line of the dot
	/// below, or the right line of the dot to the left.
	/// </summary>
	public bool HasFreeNeighbour(Data d) {
		
		bool ret = d.mRightLineFree || d.mTopLineFree;
		if(!ret) {
			Data temp = GetBottom(d);
			if(temp != null) {
				ret = temp.mTopLineFree;
			}
		}
		
		if(!ret) {
			Data temp = GetLeft(d);
			if (temp != null) {
				ret = temp.mRightLineFree;
			}
		}
		return ret;
	}
	
	/// <summary>
	/// Linear scan by name; if names repeat the last match wins, and no match returns null.
	/// </summary>
	public Data GetData(GameObject o) {
		Data ret = null;
		int l1 = mData.GetLength( 0 );
		int l2 = mData.GetLength( 1 );
		
		Data d;
		for (int x = 0; x < l1; x++) {
			for (int y = 0; y < l2; y++) {
				d = mData[x, y];
				if (d.mZeroObject.name == o.name) {
					ret = d;
				}
			}
		}
		return ret;
	}
}
