/*
 * Wraps a Unity Button: hovering shows an optional icon, pressing plays an optional clip, and
 * clicks are forwarded to onClick. Pointer down sets press and pointer up clears it. While press
 * is set, Update calls onPress once every frame.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonUI : EntityGameObject, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{
	[SerializeField] protected Button buttonComponent;
	[SerializeField] protected Image icon;
	[SerializeField] protected AudioClip clip;

	public OnClick onClick;
	public OnClick onPress;
	
	private AudioPoint sfx;

	public bool press
	{
		get;
		protected set;
	}

	public bool interactable
	{
		get{ return this.buttonComponent.interactable; }
		set{ this.buttonComponent.interactable = value; }
	}

	public Button component
	{
		get {return this.buttonComponent;}
	}

	private void Reset() {this.buttonComponent = GetComponent<Button>();}
	private void Start() {ActiveIcon(false);}

	/// <summary>
	/// The listener is added on enable and removed on disable, so a button that is enabled again
	/// never forwards one click twice.
	/// </summary>
	private void OnEnable(){
		this.buttonComponent.onClick.AddListener(Click);
	}

	private void OnDisable(){ 
		this.buttonComponent.onClick.RemoveListener(Click);
	}

	private void Update(){
		if(!this.press){ return; }
		if(onPress != null){ onPress(); }
	}
	
	private void Click(){
		if(onClick != null){ onClick(); }
	}

	public void OnPointerEnter(PointerEventData data){
		ActiveIcon(true);
	}

	public void OnPointerExit(PointerEventData data){
		ActiveIcon(false);
	}

	public void OnPointerDown(PointerEventData data){
		this.press = true;
		// A missing clip only skips the sound, because press has already been set.
		if(null == clip){ return; }
		AudioSystem.PlaySFXOneShot(clip);
	}

	public void OnPointerUp(PointerEventData data){
		this.press = false;
	}

	/// <summary>
	/// Does nothing when no icon is assigned; Start hides the icon until the pointer enters.
	/// </summary>
	private void ActiveIcon(bool value)
	{
		if(null == this.icon){ return; }
		this.icon.enabled = value;
	}
}
