#region Using Statements
using System;
using System.ComponentModel;
#endregion // Using Statements

namespace Paris
{
	/// <summary>
	/// Bit flags, so values combine with |. Each option owns one bit, starting at 1 &lt;&lt; 1
	/// (value 2), so bit 0 is never used. A new option needs a fresh power of two that overlaps no
	/// other.
	/// </summary>
	[Flags]
	public enum ParamFlag
	{
		// Nothing.
		[Browsable(false)]
		None			= 0,

		// Force windowed start
		[Description("Force windowed start")]
		Windowed		= 1 << 1,

		// Always render 1 frame for 1 update. Recommended for PCs that
		// don't have any issues running at 60.
		[Description("Always render 1 frame for 1 update. Recommended for PCs that don't have any issues running at 60.")]
		ForceDraw		= 1 << 2,

		// Try to render as fast as possible.
		[Description("Try to render as fast as possible.")]
		DisableVSync		= 1 << 3,

		// Singlethread loading. Can improve load times.
		[Description("Singlethread loading. Can improve load times.")]
		SingleThread		= 1 << 4,

		// Will sleep instead of looping to run at 60. Less accurate.
		[Description("Will sleep instead of looping to run at 60. Less accurate.")]
		PowerSave		= 1 << 5,

		// Disables the main game getting forced onto a single thread.
		[Description("Disables the main game getting forced onto a single thread.")]
		DisableForceThread	= 1 << 6,

		// Mute all sounds
		[Description("Mute all sounds.")]
		NoSound			= 1 << 7,
	}
}
