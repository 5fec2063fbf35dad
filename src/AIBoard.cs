/*
 * Extends the dot grid with move listing and trial scoring. GetAllMoves lists every undrawn line
 * as a Move from a dot to its right or upper neighbour. SetRightOrTopPath marks one such line as
 * drawn. It does not render the line or notify a listener. It rates the two cells on either side
 * of the line by how many of their sides are then drawn. That mark stays on the shared Board.Data
 * flags until ClearRightOrTopPath is called with the same pair.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIBoard : Board {

	public const int ScoreLine0 = 0;
	public const int ScoreLine1 = 1;
	public const int ScoreLine2 = 1;
	public const int ScoreLine3 = -10;
	public const int ScoreLine4 = 100;
	public const int ScoreWon = 100000;
	public const int ScoreLost = -100000;
	public const int ScoreMax = 1000000;
	public const int ScoreMin = -1000000;

	/// <summary>
	/// Indexed by the number of drawn sides of a cell, counting the new line as one, so only
	/// indices 1 to 4 are reached here: 3 sides gives -10 and 4 gives 100.
	/// </summary>
	public int[] ScoreValues = new int[]{ScoreLine0, ScoreLine1, ScoreLine2, ScoreLine3, ScoreLine4, ScoreWon, ScoreLost};

	public AIBoard(int r, int c, Data[,] data, Player p, GameObject comp, GameObject hum) : base(r, c, data, p, comp, hum) {

	}

	/// <summary>
	/// Appends to the caller's list without clearing it; each free line is listed once, from its
	/// left or lower dot.
	/// </summary>
	public void GetAllMoves(List<Move> moves) {

		Data d;

		int l1 = mData.GetLength( 0 );
		int l2 = mData.GetLength( 1 );

		for (int x = 0; x < l1; x++) {
			for (int y = 0; y < l2; y++) {
				d = mData[x, y];
				if (d.mRightLineFree && d.mX + 1 < mColumns && d.mY < mRows) {
					moves.Add(new Move(d, mData[d.mX + 1, d.mY]));
				}
				if (d.mTopLineFree && d.mX < mColumns && d.mY + 1 < mRows) {
					moves.Add(new Move(d, mData[d.mX, d.mY + 1]));
				}
			}
		}
	}

	public void ClearRightOrTopPath(Data d1, Data d2) {
		if (d1.mX + 1 == d2.mX && d1.mY == d2.mY) {
			d1.mRightLineFree = true;
		} else if(d1.mX == d2.mX && d1.mY + 1 == d2.mY) {
			d1.mTopLineFree = true;
		}
	}

	/// <summary>
	/// Example for a horizontal line from (1,2) to (2,2): the cell below has lower corners (1,1)
	/// and (2,1), and if its left and bottom sides are drawn, count reaches 3 and mScore1 is -10.
	/// mScore1 rates the cell below or right, mScore2 the cell above or left. A cell off the board
	/// keeps count 1. Other pairs are only logged and return zeros.
	/// </summary>
	public ScorePair SetRightOrTopPath(Data d1, Data d2) {

		ScorePair ret = new ScorePair();
		ret.mScore1 = ret.mScore2 = 0;
		ret.mScore1X1 = ret.mScore1Y1 = ret.mScore1X2 = ret.mScore1Y2 = 0;
		ret.mScore2X1 = ret.mScore2Y1 = ret.mScore2X2 = ret.mScore2Y2 = 0;

		if (d1.mX + 1 == d2.mX && d1.mY == d2.mY) {
			int count = 1;
			d1.mRightLineFree = false;
			Data temp = GetBottom(d1);
			Data temp2 = GetBottom(d2);
			if (temp != null) {
				ret.mScore1X1 = temp.mX;
				ret.mScore1Y1 = temp.mY;
				if (!temp.mTopLineFree) {
					count++;
				}
				if (!temp.mRightLineFree) {
					count++;
				}
			}
			if (temp2 != null) {
				ret.mScore1X2 = temp2.mX;
				ret.mScore1Y2 = temp2.mY;
				if (!temp2.mTopLineFree) {
					count++;
				}
			}
			ret.mScore1 = ScoreValues[count];

			count = 1;
			temp = GetTop(d1);
			temp2 = GetTop(d2);
			if (!d1.mTopLineFree) {
				count++;
			}
			if (temp != null) {
				ret.mScore2X1 = temp.mX;
				ret.mScore2Y1 = temp.mY;
				if (!temp.mRightLineFree) {
					count++;
				}
			}
			if (temp2 != null) {
				ret.mScore2X2 = temp2.mX;
				ret.mScore2Y2 = temp2.mY;
				if (!d2.mTopLineFree) {
					count++;
				}
			}
			ret.mScore2 = ScoreValues[count];
		} else if (d1.mX == d2.mX && d1.mY + 1 == d2.mY) {

			int count = 1;
			d1.mTopLineFree = false;
			Data temp = GetRight(d1);
			Data temp2 = GetRight(d2);

			if (temp != null) {
				ret.mScore1X1 = temp.mX;
				ret.mScore1Y1 = temp.mY;
				if (!temp.mTopLineFree) {
					count++;
				}
			}
			if (temp2 != null) {
				ret.mScore1X2 = temp2.mX;
				ret.mScore1Y2 = temp2.mY;
				if (!d1.mRightLineFree) {
					count++;
				}
				if (!d2.mRightLineFree) {
					count++;
				}
			}
			ret.mScore1 = ScoreValues[count];

			count = 1;
			temp = GetLeft(d1);
			temp2 = GetLeft(d2);

			if (temp != null) {
				ret.mScore2X1 = temp.mX;
				ret.mScore2Y1 = temp.mY;
				if (!temp.mRightLineFree) {
					count++;
				}
				if (!temp.mTopLineFree) {
					count++;
				}
			}
			if (temp2 != null) {
				ret.mScore2X2 = temp2.mX;
				ret.mScore2Y2 = temp2.mY;
				if (!temp2.mRightLineFree) {
					count++;
				}
			}
			ret.mScore2 = ScoreValues[count];
		} else {
			Common.Log("Invalid arguments for SetRightOrTopPath");
		}
		return ret;
	}

	/// <summary>
	/// The coordinate fields hold the far corners of each rated cell and stay 0 when that cell is
	/// off the board.
	/// </summary>
	public struct ScorePair {
		public int mScore1;
		public int mScore2;
		public int mScore1X1;
		public int mScore1Y1;
		public int mScore1X2;
		public int mScore1Y2;
		public int mScore2X1;
		public int mScore2Y1;
		public int mScore2X2;
		public int mScore2Y2;
	}
}
