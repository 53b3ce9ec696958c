/*
 * Holds per-effect tables for mod effects, plus extension methods that read them. Value, Name and
 * FormatedDescription each index an array by the ModFX enum's integer value, so every table must
 * stay aligned with that enum's order. GetModInfo looks up an item type's mod data through
 * ItemData.
 */
using System;
using Paris.Engine.System.Localisation;
using System.Linq;

namespace Paris.Game.Data
{
	public static class ModData
	{

		public const int MAX_MOD_FX = 2;

		public const int SIFT_CHANCE = 20;

		public const float ADRENALINE_RATIO = 0.4f;

		/// <summary>
		/// Indexed by (int)ModFX. Signs are kept here, but FormatedDescription shows only
		/// magnitudes.
		/// </summary>
		public static readonly float[] MOD_VALUES = { 0.1f, 0.4f, 0.4f, 1, 0.1f, 0, 1.5f, 1f, 1f, 0.2f, 0.2f, 1f, 0.4f, 0.33f, 100f, 100f, 100f, 100f, 100f, 100f, 1f, -0.20f, 0.4f, 1f, 0, 1f, 0.5f, 1f, 0.65f, -1f, 1f, 2f, 0.1f, 0.2f, 0.45f, 0.2f, 0, 1f, -0.5f, 25, -0.25f, -0.5f, -0.2f, -0.5f, -0.5f, -1, -2.5f, -0.1f, -2.5f, -0.1f, -2.5f, -1, -2.5f, -0.5f, -0.1f, 0, -0.25f, 0, -1, -1, 0.2f, 0.25f, -0.5f, -0.25f, -0.5f, 0.03f, 0.1f, 0.05f, 0.03f, -0.1f, 1f, -3, 3, 0.1f, -0.5f, 0.1f, 0.1f, 0.1f, 0.1f };

		/// <summary>
		/// Parallel to MODFX_DESCRIPTION_LOC_ID and MOD_VALUES, so a new effect must be added to
		/// all three at the same position.
		/// </summary>
		public static readonly int[] MODFX_NAME_LOC_ID = { 113, 1287, 1289, 1377, 1379, 1381, 1383, 1281, 1385, 1053, 1283, 1387, 1291, 1389, 1391, 1393, 1395, 1397, 1399, 1401, 1403, 1293, 1056, 1405, 1275, 1407, 1303, 1409, 1411, 1413, 1415, 1057, 1055, 1279, 1273, 1297, 1417, 1419, 114, 1054, 1058, 1059, 1060, 1277, 1285, 1295, 1421, 1423, 1425, 1427, 1429, 1431, 1433, 1435, 1437, 1439, 1441, 1443, 1445, 1447, 1449, 1451, 1453, 1455, 1457, 3557, 3558, 3559, 3560, 3561, 3562, 3563, 3564, 3565, 3566, 3567, 3568, 3569, 3570 };

		public static readonly int[] MODFX_DESCRIPTION_LOC_ID = { 1243, 1288, 1290, 1378, 1380, 1382, 1384, 1282, 1386, 1244, 1284, 1388, 1292, 1390, 1392, 1394, 1396, 1398, 1400, 1402, 1404, 1294, 1246, 1406, 1276, 1408, 1304, 1410, 1412, 1414, 1416, 1247, 1245, 1280, 1274, 1298, 1418, 1420, 1248, 1249, 1250, 1251, 1252, 1278, 1286, 1296, 1422, 1424, 1426, 1428, 1430, 1432, 1434, 1436, 1438, 1440, 1442, 1444, 1446, 1448, 1450, 1452, 1454, 1456, 1458, 3571, 3572, 3573, 3574, 3575, 3576, 3577, 3578, 3579, 3580, 3581, 3582, 3583, 3584 };

		public static ModInfo GetModInfo(this ItemType itemType)
		{
			// Generic item lookup through ItemData, typed as ModInfo.
			return ItemData.GetItemInfo<ModInfo>(itemType);
		}

		public static float Value(this ModFX fx)
		{
			// An enum value past the end of the table throws IndexOutOfRangeException, as it does
			// in Name and FormatedDescription.
			return MOD_VALUES[(int)fx];
		}

		public static string Name(this ModFX fx)
		{
			return LocManager.Singleton.GetString(MODFX_NAME_LOC_ID[(int)fx]);
		}

		public static string FormatedDescription(this ModFX fx)
		{
			string loc = LocManager.Singleton.GetString(MODFX_DESCRIPTION_LOC_ID[(int)fx]);

			// A percent placeholder gets the value scaled by 100, so -0.25 shows as 25%. Otherwise
			// the raw magnitude is used, so -2.5 shows as 2.5. Because the absolute value is
			// taken, any minus or reducing wording must come from the localized text itself.
			if (loc.Contains("{0}%"))
				loc = string.Format(loc, Math.Abs(MOD_VALUES[(int)fx] * 100));
			else
				loc = string.Format(loc, Math.Abs(MOD_VALUES[(int)fx]));

			return loc;
		}
	}
}
