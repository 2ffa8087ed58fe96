// Stand-in for UnityEngine.SerializeField: marks a private field the inspector sets; no effect here.
using System;
namespace UnityEngine;
public class SerializeField : Attribute { }
