
/*
 * Tinycom_screen clips valued 0 to 35 by position: noise, broken-eye, index and full-screen colour
 * frames, with the numbered attack runs last.
 */
namespace Paris.AnimationData
{
    public enum Tinycom_screenAnimList
    {
        Bignoise,
        X,
        /// <summary>
        /// Brokeneyes01 to Brokeneyes06 take the values 2 to 7.
        /// </summary>
        Brokeneyes01,
        Brokeneyes02,
        Brokeneyes03,
        Brokeneyes04,
        Brokeneyes05,
        Brokeneyes06,
        IndexAttack,
        IndexDeath,
        IndexIdle,
        IndexOff,
        IndexStunned,
        IndexStartup,
        Smallnoise01,
        Smallnoise02,
        Smallnoise03,
        Smallnoise04,
        Systemerror,
        Blackscreen,
        Bluescreen,
        Redscreen,
        Whiteredscreen,
        Whitebluescreen,
        /// <summary>
        /// IndexMissileattack01 is 24 and its four entries run to 27; IndexStompingattack01 to 08
        /// then take 28 to 35.
        /// </summary>
        IndexMissileattack01,
        IndexMissileattack02,
        IndexMissileattack03,
        IndexMissileattack04,
        IndexStompingattack01,
        IndexStompingattack02,
        IndexStompingattack03,
        IndexStompingattack04,
        IndexStompingattack05,
        IndexStompingattack06,
        IndexStompingattack07,
        IndexStompingattack08
    }
}
