/*
 * Lists the content assets to load up front, mapping each content path to the type it must be
 * loaded as. Sprite sheets, tilesets, backgrounds and editor art load as Texture2D, menu
 * definitions as GameMenu, and levels as Playfield. The only member is a static property that
 * rebuilds the whole table on every read. It then rewrites each key through
 * PathManager.NormalizePath, so callers receive keys in that normalized form rather than as
 * written here.
 */
using Microsoft.Xna.Framework.Graphics;
using Paris.Engine;
using Paris.Engine.Graphics.Playfield;
using Paris.System.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Paris.Game.Data
{
	static class ParisPreloadedGlobalAssets
	{
		/// <summary>
		/// Each get allocates and fills a new dictionary, so a caller that edits the result does
		/// not change what the next caller receives. Every read also repeats all the Add calls and
		/// the normalization pass.
		/// </summary>
		public static Dictionary<string, Type> Assets
		{
			get
			{
				// Dictionary.Add throws ArgumentException on a repeated key, so each path below
				// must be unique as written. For example, the Colonel texture appears twice, but
				// under the NPC and Camp folders, which keeps the keys distinct.
				Dictionary<string, Type> assets = new Dictionary<string, Type>();
				// Generic
				assets.Add("2d\\Animations\\Menu\\TransceiverNPCs\\TransceivernpcsTexture", typeof(Texture2D));
				assets.Add("Menu\\Generic\\TransceiverBackground", typeof(Texture2D));
				// Menus
				assets.Add("Menu\\Project\\CharacterSelection", typeof(GameMenu));
				assets.Add("Menu\\Project\\MainMenu", typeof(GameMenu));
				assets.Add("Menu\\Project\\MissionReport", typeof(GameMenu));
				assets.Add("Menu\\Project\\RadioOperator", typeof(GameMenu));
				assets.Add("Menu\\Project\\StartMenu", typeof(GameMenu));
				assets.Add("Menu\\Project\\ShopKeeper", typeof(GameMenu));
				assets.Add("Menu\\Project\\StartSubMenu", typeof(GameMenu));
				assets.Add("Menu\\Project\\FashionDesigner", typeof(GameMenu));
				assets.Add("Menu\\Project\\Cook", typeof(GameMenu));
				assets.Add("Menu\\Project\\Colonel", typeof(GameMenu));
				assets.Add("Menu\\Project\\Bobby", typeof(GameMenu));
				assets.Add("Menu\\Project\\GenericTalk", typeof(GameMenu));

				// Sprites
				assets.Add("2d\\Animations\\Menu\\MKLogo\\MklogoTexture",typeof(Texture2D));
				assets.Add("2d\\Animations\\Menu\\MKLogo\\MklogoTextureFlash",typeof(Texture2D));

				// The weapon parts (barrel, magazine, receiver, sight, stock) each have their own
				// texture entry, next to the knives sheet.
				assets.Add("2d\\Animations\\GameObjects\\Weapon\\Barrel\\BarrelTexture",typeof(Texture2D));
				assets.Add("2d\\Animations\\GameObjects\\Weapon\\Magazine\\MagazineTexture",typeof(Texture2D));
				assets.Add("2d\\Animations\\GameObjects\\Weapon\\Receiver\\ReceiverTexture",typeof(Texture2D));
				assets.Add("2d\\Animations\\GameObjects\\Weapon\\Sight\\SightTexture",typeof(Texture2D));
				assets.Add("2d\\Animations\\GameObjects\\Weapon\\Stock\\StockTexture",typeof(Texture2D));
				assets.Add("2d\\Animations\\GameObjects\\Knives\\KnivesTexture",typeof(Texture2D));

				assets.Add("2d\\Animations\\GameObjects\\NPC\\Bobby\\BobbyTexture",typeof(Texture2D));
				assets.Add("2d\\Animations\\GameObjects\\NPC\\Colonel\\ColonelTexture",typeof(Texture2D));
				assets.Add("2d\\Animations\\GameObjects\\NPC\\RadioOperator\\RadiooperatorTexture",typeof(Texture2D));
				assets.Add("2d\\Animations\\GameObjects\\NPC\\KnifeExpert\\KnifeexpertTexture",typeof(Texture2D));

				assets.Add("2d\\Animations\\GameObjects\\Camp\\FashionObelisk\\FashionobeliskTexture",typeof(Texture2D));
				assets.Add("2d\\Animations\\GameObjects\\Camp\\Cook\\CookTexture",typeof(Texture2D));
				assets.Add("2d\\Animations\\GameObjects\\Camp\\Colonel\\ColonelTexture",typeof(Texture2D));
				assets.Add("2d\\Animations\\GameObjects\\Camp\\RadioOperator\\RadiooperatorTexture",typeof(Texture2D));
				assets.Add("2d\\Animations\\GameObjects\\Camp\\KnifeExpert\\KnifeexpertTexture",typeof(Texture2D));

				assets.Add("2d\\Animations\\GameObjects\\Items\\C4\\C4Texture", typeof(Texture2D));

				assets.Add("2d\\Animations\\GameObjects\\FX\\Oil\\OilTexture", typeof(Texture2D));
				assets.Add("2d\\Animations\\GameObjects\\FX\\Blood\\BloodTexture", typeof(Texture2D));
				assets.Add("2d\\Animations\\GameObjects\\FX\\ElementalFX\\ElementalfxTexture",typeof(Texture2D));

				assets.Add("2d\\Animations\\GameObjects\\Bullet\\EnemyBullet\\EnemybulletTexture",typeof(Texture2D));
				assets.Add("2d\\Animations\\GameObjects\\Bullet\\PlayerBullet\\PlayerbulletTexture",typeof(Texture2D));
				
				// Playfields
				assets.Add("2d\\Level\\Playfield\\Levels\\Camp",typeof(Playfield));
				assets.Add("2d\\Level\\Playfield\\Levels\\jungle\\HuntingGrounds", typeof(Playfield));

				// Tilesets
				assets.Add("2d\\Level\\Tileset\\Tileset_MercKings",typeof(Texture2D));

				// Background images
				assets.Add("2d\\Level\\Tileset\\BG_Jungle", typeof(Texture2D));
				assets.Add("2d\\Level\\Tileset\\BG_City", typeof(Texture2D));
				assets.Add("2d\\Level\\Tileset\\BG_Camp", typeof(Texture2D));

				// Lighting
				assets.Add("2d\\Level\\Tileset\\SunBeams",typeof(Texture2D));

				// Editors
				assets.Add("Editor\\collisionkit", typeof(Texture2D));

				// ToDictionary also throws on duplicate keys, so two paths that become identical
				// after NormalizePath would fail here even though they passed the Add calls above.
				// The value types are carried over unchanged.
				assets = assets.ToDictionary(x => PathManager.NormalizePath(x.Key), x => x.Value);
				return assets; 
			}
		}
	}
}
