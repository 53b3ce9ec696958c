/*
 * Draws one achievement as a row in a selection menu: its icon, its upper-cased name, a progress
 * bar, and either a localised completed label or a "value/requirement" count. The constructor
 * reads the achievement's requirement from AchievementsData and builds the count format.
 * UpdateAchievement reads the lock state from the player's save and sets the progress value.
 * Render draws only from those values. Unlocked starts false and progress starts at zero, so
 * UpdateAchievement must run before Render for the row to match the save.
 */
using System.Linq;
using System.Text;

using Microsoft.Xna.Framework;

using Paris.Engine.Types;
using Paris.Engine.System.Achievements;
using Paris.Engine.Graphics;
using Paris.Game.Actor;
using Paris.Game.Data;
using Paris.Game.HUD.SubMenu;

using Paris.Engine.System.Localisation;

namespace Paris.Game.Menu.Control
{
    public class AchievementSelectionItem : SelectionItem
    {
        private int m_achievementID = 0;
        private int m_requirement = 0;
        private FloatString m_progression = new FloatString();

        public AchievementSelectionItem(int i_achievementID)
        {
            m_achievementID = i_achievementID;
            m_requirement = AchievementsData.ACHIEVEMENTINFO[m_achievementID].m_iRequirement;
            // The count text becomes "{0}/" plus the requirement, so a requirement of 10 and a
            // progress of 3 show as "3/10".
            m_progression.Format = "{0}/" + m_requirement.ToString();
        }

        public bool Unlocked
        {
            get;
            set;
        }

        public void UpdateAchievement(Player i_player)
        {
            // The tracked stat is read only when a save exists and the stat id is not the
            // GameStatsID.Count sentinel. Otherwise 0 is passed, and the overload still reads the
            // lock state from the save.
            if(i_player.CurrentSave != null && AchievementsData.ACHIEVEMENTINFO[m_achievementID].m_statToTrack != GameStatsID.Count)
                UpdateAchievement(i_player, (int)i_player.CurrentSave.Stats[(int)AchievementsData.ACHIEVEMENTINFO[m_achievementID].m_statToTrack].GetValue());
            else
                UpdateAchievement(i_player, 0);
        }

        public void UpdateAchievement(Player i_player, int i_value)
        {
            if (i_player.CurrentSave != null)
            {
                // The lock state is read while holding AchievementManager's ThreadLock, so the
                // read and the progress update that depends on it happen together under that lock.
                lock (AchievementManager.Singleton.ThreadLock)
                {
                    Unlocked = i_player.CurrentSave.AchievementLockState[m_achievementID] != Engine.LockState.Locked;
                    // An unlocked achievement always shows a full bar. A locked one is clamped to
                    // the range 0 to the requirement: with a requirement of 10, a stat of 14 gives
                    // 10 and -2 gives 0.
                    if (Unlocked)
                        m_progression.Value = m_requirement;
                    else
                        m_progression.Value = ParisMath.Clamp(i_value, 0, m_requirement);
                }
            }
        }

        public override void Render(Vector2 i_vPos, bool i_bSelected, bool i_bCentered)
        {
            base.Render(i_vPos, i_bSelected, i_bCentered);

            Renderer renderer = Renderer.Singleton;

            Vector2 vPos = i_vPos + Position2D;
            Engine.System.Achievements.Achievement achievement = AchievementManager.Singleton.Achievements[m_achievementID];
            renderer.DrawTexture(Unlocked ? achievement.Icon : achievement.IconGrey,
                                 Vector2.Zero,
                                 Vector2.Zero,
                                 vPos - new Vector2(0, 8),
                                 Vector2.Zero,
                                 Color.White);

            renderer.DrawText(0, vPos + new Vector2(36, 0), achievement.Name.ToUpper(),
                                    Unlocked ? HUDSubMenu.TEXT_COLOR : HUDSubMenu.TEXT_COLOR_GREYED);

            // The outer 136x8 box and the inner black 134x6 box form a one-pixel frame. That
            // leaves a 132x4 fill area starting at +38,+4.
            renderer.DrawBox(new Rectangle((int)vPos.X + 36, (int)vPos.Y + 2, 136, 8), HUDSubMenu.TEXT_COLOR);
            renderer.DrawBox(new Rectangle((int)vPos.X + 37, (int)vPos.Y + 3, 134, 6), Color.Black);

            // Not completed?  Add a grey base
            if (!Unlocked)
                renderer.DrawBox(new Rectangle((int)vPos.X + 38, (int)vPos.Y + 4, 132, 4), HUDSubMenu.TEXT_COLOR_GREYED);

            // Even if we don't have actual progress, give a bit of green if it's completed, so it fills the box
            if (m_progression.Value > 0)
            {
                // The fill width is the fraction of the requirement times 132, truncated: 5 out of
                // 20 gives 0.25, which is 33 pixels. The guard above means a requirement of 0
                // never reaches this division, because the clamp keeps the value at 0.
                float x = (float)m_progression.Value / m_requirement;
                int progressBarWidth = (int)(132.0f * x);
                renderer.DrawBox(new Rectangle((int)vPos.X + 38, (int)vPos.Y + 4, progressBarWidth, 4), HUDSubMenu.TEXT_COLOR_GREEN);

                // A one-pixel black line marks where the fill stops, drawn only while the
                // achievement is locked.
                if (!Unlocked)
                    renderer.DrawLine(new Vector2(vPos.X + 38 + progressBarWidth, vPos.Y + 4), new Vector2(vPos.X + 38 + progressBarWidth, vPos.Y + 8), Color.Black);
            }

            // The x offset 172 is the right edge of the bar (36 + 136), so the right-aligned label
            // ends flush with the bar.
            renderer.DrawTextAligned(0, vPos + new Vector2(172, 20), Unlocked ? LocManager.Singleton.GetString(3652).ToUpper() : m_progression.StringValue,
                                        Unlocked ? HUDSubMenu.TEXT_COLOR : HUDSubMenu.TEXT_COLOR_GREYED, Renderer.Alignement.Right);
        }
    }
}
