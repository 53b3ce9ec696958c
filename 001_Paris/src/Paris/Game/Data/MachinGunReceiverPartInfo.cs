/*
 * Abstract base for machine-gun receivers that fixes GunType to MachineGun and TriggerType to
 * Automatic, whatever the attached gun reports. It adds magazine priority, active-reload and
 * animation settings that subclasses may override. ReceiverPartInfo.ComputeStats checks for
 * subclasses of this type so that they keep the gun's full CAP stat.
 */
namespace Paris.Game.Data
{

        public abstract class MachinGunReceiverPartInfo : ReceiverPartInfo
        {
            public override GunType GunType
            {
                get { return GunType.MachineGun; }
            }
            public override ShotType TriggerType
            {
                get { return ShotType.Automatic; }
            }
            public virtual float MagazinePriority
            {
                get { return GunPartPriority.Under.GetValue(); }
            }
            public virtual ActiveReloadInfo MagazineActiveReload
            {
                get { return ActiveReloadInfo.Profiles.Default.GetInfo(); }
            }
            public virtual int MagazineAnimationID
            {
                // A subclass that does not override this reports -1, which marks that it sets no
                // magazine animation.
                get { return -1; }
            }
        
            
        }
}
