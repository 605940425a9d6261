/// <summary>
/// A state made of optional callbacks. Update runs onEnter once after construction or after each
/// Exit, then onUpdate, then every condition.
/// </summary>
public class State
{
	public delegate void Callback();

	private Callback onEnter;
	private Callback onUpdate;
	private Callback onExit;
	private Callback condition;

	private bool enter = true;

	public State()
	{

	}

	private void Enter()
	{
		if(!enter){ return; }
		if(onEnter != null){ onEnter(); }
		this.enter = false;
	}

	public void Update()
	{
		this.Enter();
		if(onUpdate != null){ onUpdate(); }
		if(condition != null){ condition(); }
	}

	public void Exit()
	{
		if(onExit != null){ onExit(); }
		this.enter = true;
	}

	/// <summary>
	/// Assigns callbacks by position: the first is enter, the second update, the third exit, and
	/// any further ones are ignored.
	/// </summary>
	public void Set(params Callback[] callbacks)
	{
		for(int i = 0; i < callbacks.Length; i++)
		{
			switch(i)
			{
				case 0: this.OnEnter(callbacks[i]); break;
				case 1: this.OnUpdate(callbacks[i]); break;
				case 2: this.OnExit(callbacks[i]); break;
			}
		}
	}
	public void OnEnter(Callback callback) {this.onEnter = callback;}
	public void OnUpdate(Callback callback) {this.onUpdate = callback;}
	public void OnExit(Callback callback) {this.onExit = callback;}
	/// <summary>
	/// Uses += so conditions accumulate, unlike the other setters, which replace.
	/// </summary>
	public void Condition(Callback callback) {this.condition += callback;}
}
