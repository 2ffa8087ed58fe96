// Stand-in for UnityEngine.HideInInspector: hides a field from the inspector; no effect here.
using System;
namespace UnityEngine;
public class HideInInspector : Attribute { }
