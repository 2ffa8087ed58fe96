// Stand-in for UnityEngine.AddComponentMenu: places a script in the editor's component menu; no effect here.
using System;
namespace UnityEngine;
public class AddComponentMenu : Attribute
{
	public AddComponentMenu(string menuName) { }
}
