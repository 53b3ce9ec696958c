/*
 * Pairs a minimap name with an override string as a value type with two public fields.
 */
using Paris.System.Utilities;
using Microsoft.Xna.Framework;

namespace Paris.Engine.Scene
{
	public struct MinimapOverride
	{
		public string Minimap;
		public string Override;

		public MinimapOverride(string i_minimap, string i_override) { Minimap = i_minimap; Override = i_override; }
	}
}
