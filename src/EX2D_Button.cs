/*
 * Turns a GameObject into a tappable button whose controller calls OnTouchBeganCallBack on press
 * and InvokeCallBack on release. When MethodToInvoke is empty, Start binds both delegates to the
 * EX2D_GUIController on CallBackClass. Otherwise InvokeCallBack sends a message with that method
 * name. ButtonEnable gates both entry points.
 */
using UnityEngine;

public class EX2D_Button : MonoBehaviour
{
	public GameObject CallBackClass;
	public string MethodToInvoke;
	private OnButtonPressedDelegate MethodDelegate;
	private OnButtonTouchedDelegate OnTouchedDelegate;
	public Object PayloadObject;
	public string AliasName;
	public bool ButtonEnable = true;
	public bool UseClickSound;
	public string ClickSoundName;
	public int id;

	// Use this for initialization
	void Start()
	{
		if (CallBackClass != null) {
			// Only an exact empty string binds the delegates; a null MethodToInvoke leaves them
			// unset.
			if (MethodToInvoke == string.Empty) {
				MethodDelegate = new OnButtonPressedDelegate (CallBackClass.GetComponent<EX2D_GUIController> ().OnButtonPressed);
				OnTouchedDelegate = new OnButtonTouchedDelegate (CallBackClass.GetComponent<EX2D_GUIController> ().OnButtonTouched);
			}
		}
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void InvokeCallBack()
	{
		if (!ButtonEnable)return;

		if (UseClickSound && ClickSoundName != string.Empty)
		{
			App.Sound.PlaySE(ClickSoundName, -1.0f, 0.0f, false); 
		}

		if (MethodDelegate != null)
		{
			// The name is checked again here, so a MethodToInvoke set after Start skips the bound
			// delegate and falls through to SendMessage.
			if (MethodToInvoke == string.Empty || MethodToInvoke == null)
			{
				MethodDelegate(this);
				return;
			}
		}

		if (CallBackClass != null && MethodToInvoke != null && MethodToInvoke != string.Empty) {
			CallBackClass.SendMessage(MethodToInvoke, this, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void OnTouchBeganCallBack()
	{
		if (!ButtonEnable)return;

		if (OnTouchedDelegate != null)
		{
			OnTouchedDelegate(this);
			return;
		}
	}

}
