// Stand-in for UnityEngine.Events.UnityEvent<T0, T1> and its UnityAction<T0, T1> delegate: a list of listeners called in order.
using System.Collections.Generic;
namespace UnityEngine.Events;
public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
public class UnityEvent<T0, T1>
{
	readonly List<UnityAction<T0, T1>> calls = new();
	public void AddListener(UnityAction<T0, T1> call) => calls.Add(call);
	public void RemoveListener(UnityAction<T0, T1> call) => calls.Remove(call);
	public void Invoke(T0 arg0, T1 arg1) { foreach (var c in calls.ToArray()) c(arg0, arg1); }
}
