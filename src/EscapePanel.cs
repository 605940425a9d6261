/*
 * Panel that, when enabled, calls Data.SetMap with the next level and true unless that level is
 * Credits, then pauses the game. Its buttons load the Menu scene or continue to the next level.
 */
using UnityEngine;

public class EscapePanel : Panel
{
	[Header("Buttons")]
	[SerializeField] private ButtonUI _continue;
	[SerializeField] private ButtonUI _menu;

	private void Awake() {Game.Add(this);}
	private void OnDestroy() {Game.Remove(this);}

	private void OnEnable(){
		if(Game.nextLevel != "Credits")
		{
			Data.SetMap(Game.nextLevel, true);
		}
		Game.pause = true;
		BindButtons(true);
		FadeIn();
	}

	/// <summary>
	/// Resumes the game and unbinds both buttons, mirroring OnEnable.
	/// </summary>
	private void OnDisable(){
		Game.pause = false;
		BindButtons(false);
	}

	private void BindButtons(bool bind)
	{
		if(bind)
		{
			this._menu.onClick += Menu;
			this._continue.onClick += Continue;
		}
		else
		{
			this._menu.onClick -= Menu;
			this._continue.onClick -= Continue;
		}
	}

	private void Menu(){ Game.Load("Menu"); }
	private void Continue(){ Game.NextLevel(); } 
}
