// Stand-in for UnityEngine.Events.UnityEvent<T0>: a one-argument event; no script adds or calls its listeners, so it keeps none.
namespace UnityEngine.Events;
public class UnityEvent<T0> { }
