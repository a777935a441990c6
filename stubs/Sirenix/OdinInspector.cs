// Stand-in for Odin Inspector's attributes: they shape the Unity editor's inspector only, so they
// carry no behaviour.
using System;

namespace Sirenix.OdinInspector
{
	public enum ButtonSizes { Small }

	public class ButtonAttribute : Attribute { public ButtonAttribute(ButtonSizes size) { } }
	public class DrawWithUnityAttribute : Attribute { }
	public class MinValueAttribute : Attribute { public MinValueAttribute(double minValue) { } }
	public class ReadOnlyAttribute : Attribute { }
	public class ShowInInspectorAttribute : Attribute { }
	public class MinMaxSliderAttribute : Attribute { public MinMaxSliderAttribute(float min, float max) { } }
}
