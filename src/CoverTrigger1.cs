using UnityEngine;

/// <summary>
/// A cover point. Its settings describe how the player enters, leaves and moves between linked
/// points.
/// </summary>
public class CoverTrigger1 : MonoBehaviour {

  /// <summary>
  /// Store the The Cover Animation of the Current Cover Point
  /// </summary>
  public enum CPtsCoverAnims {RajiniCrouch,RajiniLCover,RajiniRCover};
  public enum CPtsUnCoverAnims {RajiniGetUp,RajiniLGetout,RajiniRGetout }
  public enum CameraOffsetSide { Right, Left };
  /// <summary>
  /// Store The Animations Used to traverse to the previos or next COver Points.
  /// </summary>
  public enum CPtsTraversalAnims {SprintRun,RajiniDiveRoll,RajiniRoll,RajiniSwatTrunL,RajiniSwatTrunR,Rajinirun,Cartwheel};

  public int coverPointNum;

  public int _minAngle;
  public int _maxAngle;

  public Transform _prevCoverPoint;

  public Transform _nextCoverPoint;

  public CameraOffsetSide _camOffsetSide;

  public CPtsTraversalAnims _AnimToPrevCPoint;

  public CPtsTraversalAnims _AnimToNextCPoint;
  public CPtsCoverAnims _coverAnimation;
  public CPtsUnCoverAnims _unCoverAnimation;

	// Use this for initialization
	void Start () {
	
	}
	

	// Update is called once per frame
	void Update () {
	
	}

  /// <summary>
  /// Triggers the on OnReachedCoverPt(GameObject). This function will be send to client scripts.
  /// </summary>
  /// <param name="other">The collider that Entered</param>
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Hands this cover point to the player, who reads its settings through the public
            // fields and GetCoverPtNum.
            other.SendMessage("OnReachedCoverPt", gameObject);
        }
    }


  public int GetCoverPtNum()
  {
    return coverPointNum;
  }


}
