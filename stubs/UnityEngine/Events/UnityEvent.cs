// Stand-in for UnityEngine.Events: UnityAction delegates and UnityEvent listener lists.
using System.Collections.Generic;
namespace UnityEngine.Events;
public delegate void UnityAction();
public delegate void UnityAction<T0>(T0 arg0);
public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
public class UnityEvent
{
	readonly List<UnityAction> calls = new();
	public void AddListener(UnityAction call) => calls.Add(call);
	public void RemoveListener(UnityAction call) => calls.Remove(call);
	public void Invoke() { foreach (var c in calls.ToArray()) c(); }
}
public class UnityEvent<T0>
{
	readonly List<UnityAction<T0>> calls = new();
	public void AddListener(UnityAction<T0> call) => calls.Add(call);
	public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
	public void Invoke(T0 arg0) { foreach (var c in calls.ToArray()) c(arg0); }
}
public class UnityEvent<T0, T1>
{
	readonly List<UnityAction<T0, T1>> calls = new();
	public void AddListener(UnityAction<T0, T1> call) => calls.Add(call);
	public void RemoveListener(UnityAction<T0, T1> call) => calls.Remove(call);
	public void Invoke(T0 arg0, T1 arg1) { foreach (var c in calls.ToArray()) c(arg0, arg1); }
}
