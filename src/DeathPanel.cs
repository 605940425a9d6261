/*
 * Panel that pauses the game while it is enabled and routes its two buttons to loading the Menu
 * scene or reloading the current level.
 */
using UnityEngine;

public class DeathPanel : Panel
{
	[Header("Buttons")]
	[SerializeField] private ButtonUI _retry;
	[SerializeField] private ButtonUI _menu;

	private void Awake() {Game.Add(this);}
	private void OnDestroy() {Game.Remove(this);}

	private void OnEnable(){
		Game.pause = true;
		BindButtons(true);
		FadeIn();
	}

	private void OnDisable(){
		Game.pause = false;
		BindButtons(false);
	}

	/// <summary>
	/// Subscribing on enable and unsubscribing on disable keeps one handler per button across
	/// repeated show and hide.
	/// </summary>
	private void BindButtons(bool bind)
	{
		if(bind)
		{
			this._menu.onClick += Menu;
			this._retry.onClick += Retry;
		}
		else
		{
			this._menu.onClick -= Menu;
			this._retry.onClick -= Retry;
		}
	}

	private void Menu(){ Game.Load("Menu"); }
	private void Retry(){ Game.ReloadLevel(); } 
}
