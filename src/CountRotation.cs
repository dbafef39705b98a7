using UnityEngine;

/// <summary>
/// This class count the number of rotations and handle +1 to -1 scaling animation .
/// </summary>
public class CountRotation : MonoBehaviour
{
	public GameObject _flipScorText;

    private static CountRotation mScrCountRotation = null;
    private float totalRotation, DefaultRotationAngle;
    private Vector3 lastPoint;
	private CarController mScrCarController;
	private int miLeftRotation;
	private int miRightRotation;
	private TextMesh mFlipCountText;
	private Renderer mScoretextRenderer;
	private Material mTextMaterial;
	private Material ScortextMaterial;
	private Camera camera;
	private Vector3 mfinalPosition;
	private SoundHandler shInstance;

    
    /// <summary>
    /// It is called when script instance is being loaded.
    /// </summary>
	void Awake()
	{
		shInstance = SoundHandler.Instance;
		// Scaled from a 1024×768 layout, so at 2048×1536 the target is (9, 8, 0).
		mfinalPosition = new Vector3(4.5f * (Screen.width/1024f),4f * (Screen.height/768f),0f);
		_flipScorText.transform.localScale = new Vector3(_flipScorText.transform.localScale.x * (Screen.width/1024f),_flipScorText.transform.localScale.y * (Screen.height/768f),_flipScorText.transform.localScale.z);
		camera = GameObject.Find("ScreenManager").GetComponent<ScreenHandler>()._GUICamera;
		mScoretextRenderer = _flipScorText.GetComponent<Renderer>();
		ScortextMaterial = _flipScorText.GetComponent<Renderer>().material;
	}
	
	private void OnEnable()
	{
		// Hidden by a clear color until a flip sets black or white.
		ScortextMaterial.color = Color.clear;
	}

    /// <summary>
    /// It is called before the first frame update.
    /// </summary>
	void Start()
	{
		mScrCarController = CarController.Inctance;
	}

    /// <summary>
    /// It is called on every frame.
    /// </summary>
	void Update()
	{       
		// Counts only while airborne, and at most one flip is scored per frame.
		if(!mScrCarController.IsGrounded)
		{
			RotationCounter();
                //If one rotation complete
				if (nrOfRotations == -1)
				{
					DataHadler.OneGameFlipCount++;
					DataHadler.TotalRotaion++;
					miRightRotation++;
					MissionData.RightRotationCount++;
					DefaultRotationAngle = 0f;
					// Clockwise flips are negative. Adding 360 keeps the overshoot, so -335
					// becomes 25.
					totalRotation = 360 + totalRotation;
					if(DataHadler.selectedEnvironment == Environment.Desert)
					{
						ScortextMaterial.color = Color.black;
					}
					else
					{
						ScortextMaterial.color = Color.white;
					}
					MoveText();
				}
				// if counter Clock rotation complete
				else if (nrOfRotations == 1)
				{
					DataHadler.OneGameFlipCount++;
					DataHadler.TotalRotaion++;
					MissionData.LeftRotationCount++;
					MissionData.BachFlip3++;
					miLeftRotation++;
					// Counter-clockwise subtracts the threshold just used. With a start angle of
					// 30, 335 becomes 5. Later flips need a full 360.
					totalRotation = totalRotation - (360 - DefaultRotationAngle);
					DefaultRotationAngle = 0;
					if(DataHadler.selectedEnvironment == Environment.Desert)
					{
						ScortextMaterial.color = Color.black;
					}
					else
					{
						ScortextMaterial.color = Color.white;
					}
					MoveText();	
				}
		}
		
	}

    /// <summary>
    /// responsible to count number of rotation.
    /// </summary>
	private void RotationCounter()
	{
		// Angle between last and current heading in the x-y plane, negative when the cross
		// product's z is below 0. Vector3.Angle tops out at 180, so a turn above that within one
		// frame is read short.
		Vector3 forward = transform.TransformDirection(Vector3.right);
		forward.z = 0;
		float angel = Vector3.Angle(lastPoint, forward);
		
		if (Vector3.Cross(lastPoint, forward).z < 0)
		{    
			angel *= -1;
		}		
		totalRotation += angel;
		lastPoint = forward;
	}

    /// <summary>
    /// call when setInitial rotation value.(1 or -1)
    /// </summary>
	public void SetInitialValue()
	{
		lastPoint = transform.TransformDirection(Vector3.right);
		// eulerAngles.z runs from 0 to 360, so any start above 60 is capped at 60, including small
		// nose-down tilts such as 350.
		DefaultRotationAngle = transform.eulerAngles.z; 
		if(DefaultRotationAngle > 60)
		{
			DefaultRotationAngle = 60;
		}
		lastPoint.z = 0;
		totalRotation = 0f;
		miLeftRotation = 0;
		miRightRotation = 0;
		DataHadler.TotalRotaion = 0;
		// BachFlip3 is kept once it reaches 3; below that it restarts on each take-off and
		// landing.
		if(MissionData.BachFlip3 <3)
		{
			MissionData.BachFlip3 = 0;
		}
	}

    /// <summary>
    /// Returns nnumber of rotation you have performed in air. 
    /// </summary>
	public int nrOfRotations
	{
		// Whole flips: totalRotation over (360 − start angle), truncated. With a start angle of
		// 30, ±330 gives ±1 and 329 gives 0.
		get { return (int)totalRotation / (360 - (int)DefaultRotationAngle); }
	}

    /// <summary>
    /// self instance.
    /// </summary>
    public static CountRotation Instance
    {
        get { return mScrCountRotation; }
        set
        {
            if (mScrCountRotation == null)
            {
                mScrCountRotation = value;
            }
        }
    }
	
    /// move the score text(+2) in upper
	private void MoveText()
	{
		shInstance.PlayAudio(shInstance.gpScorePopUp,true);
		mScoretextRenderer.enabled = true;
		// Truck position goes through main-camera screen space into the GUI camera's world space.
		Vector3 worldPosition = camera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(transform.position));
		worldPosition.z = 0.0f;
		Animations.Move(_flipScorText,worldPosition,mfinalPosition,1.3f,0f,false,EaseEffect.linear,0,false,false,DisableText);
		Animations.Fade(_flipScorText,1f,0.4f,0.8f,0.5f,EaseEffect.linear,0,false,false,null);
	}
	
    // disable text after animation
	private void DisableText()
	{
		mScoretextRenderer.enabled = false;
	}
}
