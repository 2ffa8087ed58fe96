/*
 * Immediately switches to StateSplash on begin.
 */
using RenvaTra.Applications;

public class StateBoot : ApplicationState
{
	public StateBoot()
	{

	}

	public override void Begin()
	{
		base.Begin();
		ChangeState(new StateSplash());
	}


}
