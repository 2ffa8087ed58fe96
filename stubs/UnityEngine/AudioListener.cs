// Stand-in for UnityEngine.AudioListener: a component that marks the listening object; no sound is heard.
namespace UnityEngine;
public class AudioListener : Behaviour { }
