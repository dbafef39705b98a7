using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lays the road of a run from the pieces of the current environment: its start piece, then easy,
/// medium and hard pieces ahead of the truck as the distance grows, the pieces left behind moved
/// to the front. Each environment lasts one stage; near its end the game screen counts down and
/// then calls ChangeEnvironment.
/// </summary>
public class PathHandlerNew : MonoBehaviour
{
	public static PathHandlerNew Instance;

	public Transform _Car;
	public ScoreHandler _sHInctance;
	/// <summary>
	/// True once this stage's countdown is started; GameSceneGUIHandler.Start clears it so a new
	/// game screen starts it again.
	/// </summary>
	public bool displayMsg;

	[SerializeField] internal EnvironmentContainer _cityPath, _forestPath, _desertPath;

	// A piece's position is its centre, the top of its road at the piece's y.
	const float PieceLength = 40f;
	const int PiecesAhead = 3;
	// In ScoreHandler.DistanceTravel units; the countdown starts CountDownLead before a stage ends.
	const int StageLength = 1000;
	const int CountDownLead = 100;
	// Easy pieces below MediumDistance, medium below HardDistance, hard beyond.
	const float MediumDistance = 1000f;
	const float HardDistance = 3000f;

	List<Transform> mAllPieces = new List<Transform>();
	/// <summary>
	/// Pieces in play, from the one furthest behind to the one furthest ahead.
	/// </summary>
	List<Transform> mLaidPieces = new List<Transform>();
	// Coins and fuel cans as they were at Start, to make them whole when their piece is laid again.
	Dictionary<Transform, Vector3> mPickupPosition = new Dictionary<Transform, Vector3>();
	Dictionary<Transform, int> mPickupLayer = new Dictionary<Transform, int>();
	// Per difficulty (easy, medium, hard): the drawn order of the pieces and the next place in it.
	int[][] mOrder = new int[3][];
	int[] miOrderIndex = new int[3];
	float mfNextPieceX;
	int miStageEnd;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		if (DataHadler.selectedEnvironment == Environment.None)
		{
			DataHadler.selectedEnvironment = (DataHadler.Environment != Environment.None) ? DataHadler.Environment : Environment.City;
		}
		AddPieces(_cityPath);
		AddPieces(_forestPath);
		AddPieces(_desertPath);
		foreach (Transform piece in mAllPieces)
		{
			WalkPickups(piece, true);
		}
		ResetPath();
	}

	void Update()
	{
		// The truck's ScoreHandler, set from its Start, gives the run's distance.
		if (_sHInctance == null)
		{
			return;
		}
		LayAhead();

		// Once a stage, on a game screen that has started (its Start clears displayMsg).
		GameSceneGUIHandler gui = GameSceneGUIHandler._ScrGameSceneGUIHanderInstance;
		if (!displayMsg && gui != null && gui.meState == ObjectAnimationState.Settled && _sHInctance.DistanceTravel >= miStageEnd - CountDownLead)
		{
			displayMsg = true;
			gui.StartCoroutine(gui.DisplayNextDestinationText(miStageEnd));
		}
	}

	/// <summary>
	/// Next environment (City, Forest, Desert, City...) from the truck on, the truck held until the
	/// camera flash ends.
	/// </summary>
	public void ChangeEnvironment()
	{
		DataHadler.selectedEnvironment = (Environment)((int)DataHadler.selectedEnvironment % 3 + 1);
		BackgroundScroller.Instance.SetBackground(DataHadler.selectedEnvironment);
		ClearRoad();
		LayPiece(Current._startPathBG, _Car.position.x);
		LayAhead();
		miStageEnd += StageLength;
		displayMsg = false;
		CarController.Inctance.PauseForSwitch();
	}

	public void RevivePath()
	{
		ClearRoad();
		LayPiece(Current._revivePathBG, _Car.position.x);
		LayAhead();
	}

	/// <summary>
	/// The road of a new run: the start piece at the origin and the first stage.
	/// </summary>
	public void ResetPath()
	{
		ClearRoad();
		LayPiece(Current._startPathBG, 0f);
		miStageEnd = StageLength;
		displayMsg = false;
	}

	EnvironmentContainer Current
	{
		get
		{
			switch (DataHadler.selectedEnvironment)
			{
				case Environment.Forest:
					return _forestPath;
				case Environment.Desert:
					return _desertPath;
				default:
					return _cityPath;
			}
		}
	}

	void AddPieces(EnvironmentContainer pEnvironment)
	{
		mAllPieces.Add(pEnvironment._startPathBG);
		mAllPieces.Add(pEnvironment._revivePathBG);
		mAllPieces.AddRange(pEnvironment._easyLevelPathBG);
		mAllPieces.AddRange(pEnvironment._mediumLevelPathBG);
		mAllPieces.AddRange(pEnvironment._hardLevelPathBG);
	}

	/// <summary>
	/// Records (at Start) or restores the local position and layer of every coin and fuel can
	/// under pParent.
	/// </summary>
	void WalkPickups(Transform pParent, bool pbRecord)
	{
		foreach (Transform child in pParent)
		{
			if (child.GetComponent<CoinCollectionHandler>() || child.GetComponent<FuelCollectionHandler>())
			{
				if (pbRecord)
				{
					mPickupPosition[child] = child.localPosition;
					mPickupLayer[child] = child.gameObject.layer;
				}
				else
				{
					child.localPosition = mPickupPosition[child];
					child.gameObject.layer = mPickupLayer[child];
				}
			}
			WalkPickups(child, pbRecord);
		}
	}

	/// <summary>
	/// Every piece out of play.
	/// </summary>
	void ClearRoad()
	{
		foreach (Transform piece in mAllPieces)
		{
			piece.gameObject.SetActive(false);
		}
		mLaidPieces.Clear();
		miOrderIndex = new int[3];
	}

	void LayPiece(Transform pPiece, float pfX)
	{
		mLaidPieces.Remove(pPiece);
		mLaidPieces.Add(pPiece);
		pPiece.position = new Vector3(pfX, 0, 0);
		pPiece.gameObject.SetActive(true);
		foreach (Obstacles_Handler obstacles in pPiece.GetComponentsInChildren<Obstacles_Handler>())
		{
			obstacles.Reset_Obstacles();
		}
		WalkPickups(pPiece, false);
		mfNextPieceX = pfX + PieceLength;
	}

	void LayAhead()
	{
		// A piece the truck is half a piece past leaves play, free to be laid again at the front.
		while (mLaidPieces.Count > 0 && mLaidPieces[0].position.x + PieceLength < _Car.position.x)
		{
			mLaidPieces[0].gameObject.SetActive(false);
			mLaidPieces.RemoveAt(0);
		}
		while (mfNextPieceX <= _Car.position.x + PiecesAhead * PieceLength)
		{
			LayPiece(NextPiece(), mfNextPieceX);
		}
	}

	/// <summary>
	/// The next piece out of play in the drawn order of the difficulty for the run's distance (a
	/// new order each round). If all are in play the last one drawn is moved.
	/// </summary>
	Transform NextPiece()
	{
		float fDistance = _sHInctance.DistanceTravel;
		int level = (fDistance < MediumDistance) ? 0 : ((fDistance < HardDistance) ? 1 : 2);
		Transform[] pieces = (level == 0) ? Current._easyLevelPathBG : ((level == 1) ? Current._mediumLevelPathBG : Current._hardLevelPathBG);
		Transform piece = null;
		for (int i = 0; i < pieces.Length; i++)
		{
			if (miOrderIndex[level] == 0)
			{
				mOrder[level] = new RandomNumberGenerator().NumberGenerator(0, pieces.Length, pieces.Length);
			}
			piece = pieces[mOrder[level][miOrderIndex[level]]];
			miOrderIndex[level] = (miOrderIndex[level] + 1) % pieces.Length;
			if (!piece.gameObject.activeSelf)
			{
				break;
			}
		}
		return piece;
	}
}
