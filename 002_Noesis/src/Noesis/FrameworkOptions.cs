/*
 * Noesis property options; each member is one distinct bit, so they combine by OR, e.g.
 * AffectsMeasure | AffectsRender gives 0x22.
 */
namespace Noesis
{
	public enum FrameworkOptions
	{
		None = 0x1,
		AffectsMeasure = 0x2,
		AffectsArrange = 0x4,
		AffectsParentMeasure = 0x8,
		AffectsParentArrange = 0x10,
		AffectsRender = 0x20,
		Inherits = 0x40,
		OverridesInheritanceBehavior = 0x80,
		NotDataBindable = 0x100,
		BindsTwoWayByDefault = 0x200,
		SubPropertiesDoNotAffectRender = 0x800,
		UpdateSourceTriggerLostFocus = 0x1000,
		UpdateSourceTriggerExplicit = 0x2000
	}
}
