using UnityEngine;

public class RealPlayerMove : GameMove {
	// Use this for initialization
	public RealPlayerMove (Board b, Player p): base(b,p)  {
	}
	
	// Update is called once per frame
	public override void Update ()
  {
	}

  /// <summary>
  /// First tap selects a piece with a free neighbour. A second tap on it deselects, on a reachable
  /// cell sets the path, and elsewhere clears the selection. Objects without board data are
  /// ignored.
  /// </summary>
  public override void OnZeroPressed(GameObject o)
  {
    Board.Data data = mBoard.GetData(o);
    if(data!=null)
    {
      if (mBoard.HasCurrentSelection())
      {
        if(mBoard.GetCurrentSelection()==data)
        {
          //toggle
          mBoard.SetCurrentSelection(null);
        }
        else if(mBoard.HasPathTo(data))
        {
          //we can select this object 
          mBoard.SetPathTo(data);
        }
        else
        {
          //we can select a new object
          mBoard.SetCurrentSelection(null);
        }
      }
      else if(mBoard.HasFreeNeighbour(data))
      {
        //select this 
        mBoard.SetCurrentSelection(data);
      }
    }
  }
}
