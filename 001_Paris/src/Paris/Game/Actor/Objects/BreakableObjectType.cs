using Microsoft.Xna.Framework;
using Paris.Damage;
using Paris.Damage.Flags;
using Paris.Engine.Animation;
using Paris.Engine.Controllers;
using Paris.Engine.Logic;
using Paris.Engine.Physic.Collision;
using Paris.Engine.Render;
using Paris.Game.Env;
using Paris.Game.Env.Objects;
using Paris.Game.Gameplay;
using Paris.Physics;
using Paris.Game.Data;
using Paris.Game;
using Paris.Engine.Render.Text;
using Paris.Game.HUD.SubMenu.NPCMenu;
using Paris.Game.Actor.NPC;
using Paris.Engine.Input;
using Paris.Damage.DamageData;
using Paris.AnimationData;

namespace Paris.Game.Actor.Objects
{
	/// <summary>
	/// None is last (value 20), not 0, so a default-initialised field holds Barricade rather than
	/// None.
	/// </summary>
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
		None
	}
}
