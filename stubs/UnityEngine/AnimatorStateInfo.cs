// Stand-in for UnityEngine.AnimatorStateInfo: no state information is kept here.
namespace UnityEngine;
public struct AnimatorStateInfo { }
