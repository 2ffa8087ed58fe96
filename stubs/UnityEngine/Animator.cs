// Stand-in for UnityEngine.Animator: records the state it was told to play; no animation runs.
namespace UnityEngine;
public class Animator : Behaviour
{
	public string currentState { get; private set; }
	public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) => currentState = stateName;
	public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => currentState = stateName;
	public void Rebind() => currentState = null;
}
