using UnityEngine;

/// <summary>
/// Opens and closes a UI panel through the Animator's IsOpen bool. Each frame, the panel accepts
/// input and blocks raycasts only while layer 0 is in the state named Open, so a panel in
/// transition ignores clicks.
/// </summary>
public class Menu : MonoBehaviour {

	private Animator _animator;
	public bool IsOpen {
		get { return _animator.GetBool ("IsOpen"); }

		set { _animator.SetBool ("IsOpen", value); }
	}

	private CanvasGroup _canvasGroup;
	// Use this for initialization
	public void Awake () {
		_animator = GetComponent<Animator>();
		_canvasGroup = GetComponent<CanvasGroup>();

		var rt = GetComponent<RectTransform>();
		// Zeroed offsets make the rect fill its anchors.
		rt.offsetMin = rt.offsetMax = new Vector2(0, 0);
	}
	
	// Update is called once per frame
	public void Update () {
		if (_animator.GetCurrentAnimatorStateInfo(0).IsName("Open"))
		{
			_canvasGroup.interactable = _canvasGroup.blocksRaycasts = true;
		}
		else
		{
			_canvasGroup.interactable = _canvasGroup.blocksRaycasts = false;

		}
       
	}
}
