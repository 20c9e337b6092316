/*
 * Base behaviour for a GUI panel. It tracks an open/close state, reads touch or mouse input each
 * frame, raycasts through the UI camera against GUILayerMask and routes presses to EX2D_Button
 * components whose CallBackClass has this object's name. Derived panels override the virtual
 * hooks. After PlayOpenAnimation or PlayCloseAnimation, input stays off until OnOpened or OnClosed
 * runs. A tap fires only if the release lands on the same-named button while the panel is not
 * moving. A child dummy button made in Start is passed to OnButtonPressed when Escape is released.
 */
using UnityEngine;

public class EX2D_GUIController : MonoBehaviour
{

	public enum State
	{
		Idle,
		Opening,
		Opened,
		Closing,
		Closed
	}
	/// <summary>
	/// Open and Close with "None" jump straight to Opened or Closed. Any other name leaves the
	/// state at Opening or Closing until OnOpened or OnClosed is called.
	/// </summary>
	private State currentState = State.Closed;

	private Camera GUICamera;

	public LayerMask GUILayerMask;
	public bool ControllerEnabled;
	private GameObject dummyBackKeyButton;
	public bool BackKeyEnabled;
	public bool CurrentFlag;

	protected Object payloadObject;

	/// <summary>
	/// Multiplied into the pressed button's scale on touch start. Release sets the scale to (1,1,1)
	/// instead of dividing back, so a button always ends at unit scale.
	/// </summary>
	private static Vector3 mPressedScale = new Vector3(1.05f, 1.05f, 1f);

	protected Vector3 mBeginInputPosition;
	protected Vector3 mPrevInputPosition;
	protected string mBeginInputButton;
	protected EX2D_Button mPressedButton;

	public State GetState()
	{
		return currentState;
	}

	protected bool IsMoving() { return currentState == State.Opening || currentState == State.Closing; }

	// Use this for initialization
	void Awake()
	{
		// Initialize runs in Awake, before Start assigns GUICamera, so overrides cannot use the
		// camera yet.
		this.Initialize();
	}

	void Start()
	{
		GUICamera = GameController.GameUICamera;

		// ハードキーBackボタンダミー登録
		dummyBackKeyButton = new GameObject("ButtonBack");
		EX2D_Button button = dummyBackKeyButton.AddComponent<EX2D_Button>();
		// No collider is added to the dummy, so raycasts never hit it; it is reached only through
		// OnEscape under the name ButtonBack.
		button.CallBackClass = gameObject;
		dummyBackKeyButton.transform.parent = gameObject.transform;
	}

	// Update is called once per frame
	void Update()
	{
		// OnUpdateMain runs every frame, even during animations with ControllerEnabled false.
		// Touch handling, Escape and OnUpdateSub run only while enabled.
		this.OnUpdateMain();

		if (!ControllerEnabled)return;

		this.CheckTouch();
		this.OnUpdateSub();
	}

	protected void CheckTouch()
	{
		Vector3 pos;
		// Stays Stationary when nothing changed this frame, so none of the branches below runs.
		TouchPhase touchPhase = TouchPhase.Stationary;

		if (Input.touchCount > 0)
		{
			pos = Input.GetTouch(0).position;
			touchPhase = Input.GetTouch(0).phase;
		}
		else
		{
			// Simulate touch events from mouse events
			if (Input.GetMouseButtonDown(0))
			{
				touchPhase = TouchPhase.Began;
				mPrevInputPosition = Input.mousePosition;

			}

			// mPrevInputPosition is only updated in the Moved branch, so any pointer motion
			// reports Moved, even with no button held. The checks run in order, so within one
			// frame Ended overrides Moved, which overrides Began.
			if (mPrevInputPosition != Input.mousePosition)
			{
				touchPhase = TouchPhase.Moved;
			}

			if (Input.GetMouseButtonUp(0))
			{
				touchPhase = TouchPhase.Ended;
			}
			pos = Input.mousePosition;
		}

		// Touch tap start input
		if (touchPhase == TouchPhase.Began)
		{
			// The name is cleared first, so a touch that hits no button cannot match a button on
			// release.
			mBeginInputPosition = pos;
			mBeginInputButton = string.Empty;

			// Raycast
			Ray ray = GUICamera.ScreenPointToRay(pos);
			RaycastHit hitInfo;
			// Only colliders on GUILayerMask layers within 1000 units are hit.
			if (Physics.Raycast(ray, out hitInfo, 1000.0f, GUILayerMask.value))
			{
				EX2D_Button btn = hitInfo.collider.gameObject.GetComponent<EX2D_Button>();
				if (btn != null)
				{
					mBeginInputButton = btn.name;
					mPressedButton = btn;

					// フィードバックエフェクト
					mPressedButton.gameObject.transform.localScale =
					Vector3.Scale(mPressedButton.gameObject.transform.localScale, mPressedScale);
					// Ownership is checked by GameObject name, not by reference, so a
					// CallBackClass that merely shares the name also passes.
					if (mPressedButton.CallBackClass != null && mPressedButton.CallBackClass.name == gameObject.name)
					{
						// タッチ開始
						mPressedButton.OnTouchBeganCallBack();
					}
				}
			}

			// 派生先のタッチ開始セットを呼ぶ
			this.OnTouchBegan();
		}
		else if (touchPhase == TouchPhase.Moved)
		{
			mPrevInputPosition = pos;
			this.OnTouchMoved();
		}
		else if (touchPhase == TouchPhase.Ended)
		{
			// A false return from OnTouchEnded suppresses the tap, but the pressed scale is still
			// reset below.
			bool ret = this.OnTouchEnded();
			if (ret == true) {
				// Raycast
				Ray ray = GUICamera.ScreenPointToRay (pos);
				RaycastHit hitInfo;
				if (Physics.Raycast (ray, out hitInfo, 1000.0f, GUILayerMask.value)) {
					EX2D_Button btn = hitInfo.collider.gameObject.GetComponent<EX2D_Button> ();
					// Requires the same button name as at press, a panel not Opening or Closing,
					// an enabled component and this controller as owner by name. ButtonEnable is
					// checked later, inside InvokeCallBack.
					if (btn != null && btn.name == mBeginInputButton && btn.CallBackClass != null && !IsMoving () && btn.enabled == true && btn.CallBackClass.name == gameObject.name) {
						btn.InvokeCallBack ();
					}
				}
			}

			if (mPressedButton)
			{
				mPressedButton.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			}
			mPressedButton = null;
		}
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			this.OnEscape();
		}

	}

	private void CheckTransition()
	{
		switch (currentState)
		{
			case State.Opening:
				break;
			case State.Closing:
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// 	コントローラーの開放処理
	/// </summary>
	public virtual void Open(string animationName)
	{
		// anable Game Object
		gameObject.SetActive(true);

		//Set the Localized title string
		this.AssignLocalizedStrings();

		// Any other name hands control to PlayOpenAnimation, which leaves ControllerEnabled
		// unchanged until OnOpened runs.
		if (animationName.Equals("None"))
		{
			currentState = State.Opened;
			ControllerEnabled = true;
			this.OnOpened();
		}
		else
		{
			this.PlayOpenAnimation(animationName);
		}
	}

	public virtual void Open(string animationName, Object payload)
	{
		// The payload is kept until Close, which destroys it, so the controller owns it from here.
		payloadObject = payload;
		this.Open(animationName);
	}

	public virtual void Close(string animationName)
	{

		if (payloadObject != null)
		{
			Destroy(payloadObject);
			payloadObject = null;
		}

		if (animationName.Equals("None"))
		{
			currentState = State.Closed;
			ControllerEnabled = false;
			this.OnClosed();
			// disable Game Object
			gameObject.SetActive(false);
		}
		else
		{
			// Input is switched off at once, so no taps land during the close animation; the
			// object stays active until OnClosed.
			ControllerEnabled = false;
			this.PlayCloseAnimation(animationName);
		}
	}

	protected virtual void AssignLocalizedStrings()
	{
	}

	protected virtual void PlayOpenAnimation(string animationName)
	{
		currentState = State.Opening;
	}

	protected virtual void PlayCloseAnimation(string animationName)
	{
		currentState = State.Closing;
	}

	public virtual void OnOpened()
	{
		currentState = State.Opened;
		ControllerEnabled = true;
	}

	public virtual void OnClosed()
	{
		currentState = State.Closed;
		ControllerEnabled = false;

		// disable Game Object
		gameObject.SetActive(false);
	}


	/// <summary>
	/// ボタンが押されたときのコールバック
	/// 派生クラス側で上手く使う
	/// </summary>
	/// <param name="iButton">I button.</param>
	public virtual void OnButtonPressed(EX2D_Button iButton)
	{
	}

	/// <summary>
	/// 	サブクラスのアップデートで毎フレーム呼ばれる
	/// </summary>
	protected virtual void OnUpdateMain() {}

	protected virtual void OnUpdateSub() {}

	/// <summary>
	/// タッチ開始・移動・終了
	/// </summary>
	protected virtual bool OnTouchBegan()
	{
		return true;
	}

	protected virtual bool OnTouchMoved()
	{
		return true;
	}

	protected virtual bool OnTouchEnded()
	{
		return true;
	}

    public virtual void OnButtonTouched(EX2D_Button iButton)
    {
    }

	public virtual void Initialize() {}

	public virtual void OnEscape()
	{
		// The back key acts only when the panel is fully Opened with input on.
		if (ControllerEnabled && this.BackKeyEnabled && !IsMoving() && currentState == State.Opened)
		{
			// The dummy stands in for a pressed button, so the back key is handled by the same
			// OnButtonPressed as every other button.
			this.OnButtonPressed(dummyBackKeyButton.GetComponent<EX2D_Button>());
		}
	}


    public Camera GetCamera() { return GUICamera; }




}
