/*
 * Kinds of breakable object, valued from Barricade 0 through BossBackground 19, with None last at
 * 20.
 */
using Microsoft.Xna.Framework;
using Paris.Damage;
using Paris.Game.Data;
using Paris.Game;
using Paris.Game.HUD.SubMenu;
using Paris.AnimationData;

namespace Paris.Game.Actor.Objects
{
	public enum BreakableObjectType
	{
		Barricade,
		Transceiver,
		Antenna,
		Obstacle,
		FuelTank,
		HEATMissile,
		Storage,
		Reactor,
		Radio,
		Generator,
		BrokenSteelSoldier,
		KeroseneTank,
		DoomsdayPrototype,
		StoneGate,
		Bomb,
		SecurityTerminal,
		CloningTube,
		Rocket,
		WeatherControlUnit,
        BossBackground,
		/// <summary>
		/// None is at the end, so a default zero value means Barricade, not None.
		/// </summary>
		None
	}
}
