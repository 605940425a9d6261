/// <summary>
/// Runs the current State; SetState exits the old one, and the new one enters on its next Update.
/// </summary>
public class StateMachine
{
	private State state = new State();

	public StateMachine()
	{

	}

	public void Update()
	{
		this.state.Update();
	}

	public void SetState(State value)
	{
		this.state.Exit();
		this.state = value;
	}
}
