// Stand-in for the UnityEngine inspector and component attributes; only RequireComponent has an effect here (AddComponent adds the required component).
using System;
namespace UnityEngine;
public class SerializeField : Attribute { }
public class HideInInspector : Attribute { }
public class TextAreaAttribute : Attribute { }
public class RequireComponent : Attribute
{
	public Type m_Type0;
	public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
}
public class AddComponentMenu : Attribute
{
	public string componentMenu;
	public AddComponentMenu(string menuName) { componentMenu = menuName; }
}
public class HeaderAttribute : Attribute
{
	public string header;
	public HeaderAttribute(string header) { this.header = header; }
}
public class TooltipAttribute : Attribute
{
	public string tooltip;
	public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
}
public class RangeAttribute : Attribute
{
	public float min, max;
	public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
}
