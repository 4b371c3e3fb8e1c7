/*
 * Names the seven kinds of haptic feedback as enum values.
 */
namespace MoreMountains.NiceVibrations
{
	public enum HapticTypes {
		Selection,
		Success,
		Warning,
		Failure,
		LightImpact,
		MediumImpact,
		HeavyImpact
	}
}
