/*
 * Carries one hit's damage amount, damage type and owner, and stamps it with an id drawn from a
 * counter shared by every instance. The three-argument constructor and RefreshID both take the
 * next id from that counter, while the parameterless constructor leaves the id at 0, which the
 * counter never hands out.
 */
using Paris.Engine;

namespace Paris.Damage
{
    public class DamageInfo
    {
        public DamageInfo() { }

        public DamageInfo(GameObject2d i_owner, float i_dmg, DamageType i_damageType)
        {
            m_damage = i_dmg;
            m_damageType = i_damageType;
            m_damageId = GetAttackID();
            m_owner = i_owner;
        }

        public float Damage
        { 
            get
            {
                return m_damage;
            }
            set
            {
                m_damage = value;
            }
        }

        public GameObject2d Owner
        {
            get
            {
                return m_owner;
            }
        }

        public int               DamageID
        {
            get
            {
                return m_damageId;
            }
            set
            {
                m_damageId = value;
            }
        }

        public DamageType        TypeOfDamage
        {
            get
            {
                return m_damageType;
            }
        }

        /// <summary>
        /// Returns the counter value and advances it. Generated ids run from 1 to int.MaxValue - 2:
        /// after returning int.MaxValue - 2 the counter reaches int.MaxValue - 1 and wraps back to
        /// 1.
        /// </summary>
        private static int       GetAttackID()
        {
            int nRet = ms_nextDamageId;
            ms_nextDamageId++;
            if (ms_nextDamageId == int.MaxValue - 1)
                ms_nextDamageId = 1;
            return nRet;
        }

        /// <summary>
        /// Gives this instance a new id from the shared counter instead of the one it was built
        /// with.
        /// </summary>
        public void              RefreshID()
        {
            m_damageId = GetAttackID();
        }

        private DamageType          m_damageType;
        private int                 m_damageId;
        private float               m_damage;
        private GameObject2d        m_owner;

        private static int ms_nextDamageId = 1; // Start at 1 to distinguish between unassigned dmg id
        /// <summary>
        /// int.MinValue lies outside the 1 to int.MaxValue - 2 range of generated ids, so it never
        /// equals an id from GetAttackID.
        /// </summary>
        public const int MULTIHIT_DMGID = int.MinValue;
    }
}
