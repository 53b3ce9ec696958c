/*
 * Runs an enemy platform that carries the VKJunior and VKSenior bosses and shares Junior's health.
 * After Reset it sits drained until two kings are registered on it through HasCollidedWith. It
 * then powers up and starts hovering, and from then on takes orders through MoveTo, JumpTo,
 * ChangeToSkyHighAtk and GotoDeadState. mTarget and mHover are shared by Tick, which steers
 * vertical speed toward the target, and by the state handlers that set them. PostTick drags every
 * king in mOnArc along with the arc's displacement. Reset must run while both kings exist in the
 * active scene, because health, fight zone, floor height and render order are read from Junior.
 */
namespace Paris.Game.Actor
{
   using global::System.Linq;

   using Paris.Engine;
   using Paris.Engine.Audio;
   using Paris.Engine.GameObject;
   using Paris.Engine.Graphics.Animations;
   using Paris.Engine.Physic;
   using Paris.Engine.Scene;
   using Paris.Engine.System.Helper;
   using Paris.Game.Actor.GameCutscene;
   using Paris.Game.Data;
   using Paris.System.FSM;

   using Microsoft.Xna.Framework;
   using global::System.Collections.Generic;

   using global::System.IO;
   using Paris.AnimationData;
   using Paris.Damage;

   public class TempleArc : Enemy
   {
      /// <summary>
      /// Horizontal max-speed magnitude used by StateMove; Reset also sets horizontal acceleration
      /// to twice this value (480).
      /// </summary>
      static readonly float FLY_SPEED = 240.0f;

      /// <summary>
      /// Vertical max-speed magnitude while hovering; the hover steering in Tick accelerates at
      /// twice this value (40).
      /// </summary>
      static readonly float HOVER_SPEED = 20.0f;

      /// <summary>
      /// Tolerance around mTarget. IsMoving and StateActivating compare it squared against the
      /// squared distance, while Tick compares it against the raw vertical gap.
      /// </summary>
      static readonly float HOVER_DISTANCE = 3.0f;

      /// <summary>
      /// Added to a base position to get the hover target; the negative Y lifts the target 34
      /// units, since negative Y is upward here (see JumpImpulse).
      /// </summary>
      static readonly Vector3 HOVER_OFFSET = new Vector3(0, -34, 0);

      /// <summary>
      /// Standing spots relative to the arc: index 1 is used for VKJunior, index 0 for any other
      /// king (see GetJumpTarget).
      /// </summary>
      static readonly Vector3[] VK_OFFSET = new Vector3[] { new Vector3(-36, -94, 0), new Vector3(29, -94, 0) };

      static readonly Vector2[] GHOSTS_OFFSET = new Vector2[] { new Vector2(-80, -28), new Vector2(74, -28) };

      /// <summary>
      /// Values are cast to byte for the FSM: Idle 0 and Dead 1, then Activating 4, Move 5, Jump 6,
      /// SkyHighAtk 7, and Count equal to Custom at 8.
      /// </summary>
      enum TempleArcStates
      {
         Idle = 0,
         Dead = 1,
         WaitingForActivation = 3,
         Activating,
         Move,
         Jump,
         SkyHighAtk,
         Count,
         Custom = Count,
      }

      /// <summary>
      /// Kings currently riding the arc. HasCollidedWith adds them without duplicates, PostTick
      /// carries them, and StateWaitingForActivation waits for a count of exactly 2.
      /// </summary>
      List<ViolenceKing> mOnArc = new List<ViolenceKing>();

      /// <summary>
      /// Both are looked up in Reset; Junior supplies HP, MaxHP, fight zone and render priority,
      /// while Senior drives the sky-high FX timing.
      /// </summary>
      VKJunior mJunior;
      VKSenior mSenior;

      /// <summary>
      /// Seconds spent in StateActivating; it starts the hover after 0.5 and fades the dark overlay
      /// over 2.
      /// </summary>
      float mTimer;

      /// <summary>
      /// While true, DoDamage rejects every hit. It is set in Reset, cleared when activation ends,
      /// and set again on death.
      /// </summary>
      bool mIgnoreBullets;

      /// <summary>
      /// While true, Tick steers the vertical speed toward mTarget.Y; the value is also sent in
      /// network packets.
      /// </summary>
      bool mHover;
      Vector3 mTarget;

      /// <summary>
      /// Fight zone bottom minus 48, set in Reset. MoveTo offsets and the death hover height are
      /// measured upward from it.
      /// </summary>
      float mFloorPosition;

      GameCutscene.Cutscene mGameCutscene;

      /// <summary>
      /// Overlay effect drawn over the arc; while it is visible, DoDamage deflects hits.
      /// </summary>
      AnimatedObject2d mFX = new AnimatedObject2d();

      protected override bool IsBig { get { return true; } }

      protected override bool GoDirectlyToDeath { get { return false; } }

      /// <summary>
      /// Falls back to 1 when no Junior was found; the setter discards the value.
      /// </summary>
      public override int MaxHP { get => mJunior != null ? mJunior.MaxHP : 1; set { } }

      /// <summary>
      /// Reads and writes go to Junior, so damage dealt to the arc lowers Junior's health.
      /// </summary>
      public override int HP { get => mJunior != null ? mJunior.HP : 1; set { if (mJunior != null) mJunior.HP = value; } }

      public bool IsMoving
      {
         get
         {
            // A positive Y playfield collision resets the target height to the current one, so a
            // blocked vertical approach stops counting as movement. This getter therefore has a
            // side effect on mTarget.
            if (BodyComponent.PlayfieldCollision.Y > 0)
               mTarget.Y = Position.Y;
            // Distance to mTarget is measured in full 3D, so a horizontal gap larger than 3 also
            // reports moving.
            return m_fsm.IsInState((byte)TempleArcStates.Move) ||
               m_fsm.IsInState((byte)TempleArcStates.Jump) ||
               (Position - mTarget).LengthSquared() > HOVER_DISTANCE * HOVER_DISTANCE;
         }
      }
      /// <summary>
      /// Upward launch speed used as the initial velocity in StateJump.
      /// </summary>
      public override Vector3 JumpImpulse => new Vector3(0, -550, 0);
      public override bool HasRespawn => false;

      /// <summary>
      /// With no Junior this is Rectangle.Empty, so Reset would compute a floor of 0 - 48 = -48.
      /// </summary>
      public Rectangle FightZone { get => mJunior != null ? mJunior.GetFightZone() : Rectangle.Empty; }

      public override bool ShouldTick => true;
      public override bool ShouldUpdateNetwork => false;

      /// <summary>
      /// An empty view distance is paired with ShouldTick returning true, so the arc keeps updating
      /// regardless of view.
      /// </summary>
      public TempleArc() { m_viewDistance = Rectangle.Empty; }

      public override void Init()
      {
         base.Init();
         mFX.AnimationSetPath = @"2d\Animations\GameObjects\Boss\ViolenceKings\ArcFX\Arcfx";
         mFX.Init();

         // The cutscene is built once here, and the arc registers itself under "arc" so the
         // cutscene can refer to it.
         mGameCutscene = new GameCutscene.KingsOfViolence();
         mGameCutscene.Init();
         mGameCutscene?.AddOrUpdateCast("arc", this);
      }

      public override void Uninit()
      {
         base.Uninit();
         mFX.Uninit();
      }

      public override void CreateBody()
      {
         base.CreateBody();
         // Collides with both fall-through and physical playfield, which lets the landing checks
         // in StateJump and StateDead see the floor.
         BodyComponent.PlayfieldType = PlayfieldMask.FALLTHRU | PlayfieldMask.PHYSICALS;
         BodyComponent.CollisionType |= CollisionMask.PLAYFIELD;
      }

      protected override void AddStates()
      {
         base.AddStates();
         m_fsm.AddState(new FSM.State(StateWaitingForActivation));
         m_fsm.AddState(new FSM.State(StateActivating));
         m_fsm.AddState(new FSM.State(StateMove));
         m_fsm.AddState(new FSM.State(StateJump));
         m_fsm.AddState(new FSM.State(StateSkyHighAtk));
      }

      /// <summary>
      /// Ordering matters: Junior must be looked up before mFloorPosition, because FightZone reads
      /// it.
      /// </summary>
      public override void Reset()
      {
         base.Reset();

         mGameCutscene?.Reset();

         mJunior = Paris.Engine.Scene.Scene2d.Active.GetGameObjectsOfType<VKJunior>().FirstOrDefault();
         mSenior = Paris.Engine.Scene.Scene2d.Active.GetGameObjectsOfType<VKSenior>().FirstOrDefault();
         mFX.Reset();
         mFX.Visible = false;
         mOnArc.Clear();
         mHover = false;
         mDisplayHPWithAnalyser = false;
         mFloorPosition = FightZone.Bottom - 48;
         // Sets X acceleration to 480 and Y to 40; SetFlySpeed later overrides only the Y part.
         BodyComponent.Displacement.Acceleration = new Vector3(FLY_SPEED * 2, HOVER_SPEED * 2, 0);
         mIgnoreBullets = true;
         m_fsm.SetState((byte)TempleArcStates.WaitingForActivation);
      }

      protected override void UpdatePriority()
      {
         base.UpdatePriority();
         // Keeps the cutscene drawn just behind the arc whenever the arc's priority is recomputed.
         if (mGameCutscene != null)
            mGameCutscene.RenderPriority = GetRenderPriority() - 0.001f;
      }

      public override void Tick(float deltaTime)
      {
         // The FX animation advances only while shown, so mFX.Finished can only become true while
         // it is visible.
         if (mFX.Visible)
            mFX.Tick(deltaTime);
         if (mHover)
         {
            // Update speed to reach mTarget
            float move = Position.Y - mTarget.Y;
            // Example: Y is 100 and target Y is 80, so move is 20. The max speed becomes 20 *
            // sign(-20) = -20 (upward) with accel 40. Within 3 units nothing is changed, and the
            // last limits stay.
            if (global::System.Math.Abs(move) > HOVER_DISTANCE)
            {
               float maxSpeed = HOVER_SPEED * global::System.Math.Sign(-move);
               float accel = HOVER_SPEED * 2;
               SetFlySpeed(maxSpeed, null, accel);
            }
         }
         // Hover limits are set before base.Tick, so the physics step this frame already uses
         // them.
         base.Tick(deltaTime);
      }

      public override void PostTick(float i_fDeltaTime)
      {
         base.PostTick(i_fDeltaTime);
         foreach (ViolenceKing obj in mOnArc)
         {
            // Moves the rider by the arc's last displacement so it stays on while the arc flies or
            // falls.
            obj.Position += BodyComponent.PreviousDisplacement;
            float headPos = obj.BodyComponent.CollisionRect.Bottom + obj.Position.Y;
            float arcPos = BodyComponent.CollisionRect.Top + Position.Y;
            // Example: headPos 210 and arcPos 200 give a shift of -10, lifting the rider so its
            // collision bottom sits on the arc top.
            if (arcPos < headPos)
               obj.Position += new Vector3(0, arcPos - headPos, 0);
         }
      }

      public bool IsOnArc(ViolenceKing king)
      {
         return mOnArc.Contains(king);
      }

      public void RemoveFromArc(ViolenceKing king)
      {
         // Removing a king that is not on the arc does nothing.
         if (mOnArc.Contains(king))
         {
            mOnArc.Remove(king);
         }
      }

      public override void Render()
      {
         base.Render();
         // The hurt flash is drawn only after activation has turned on mDisplayHPWithAnalyser, and
         // it follows Junior's flashing since the two share health.
         if (mDisplayHPWithAnalyser && mJunior.IsUnderFlashRatio && mJunior.IsFlashing)
         {
            Animator.Render(GetRenderPriority() - 0.001f, Animator.CurrentAnimation, Animator.CurrentFrameID, 1, Boss.HURT_FLASH_COLOR);
         }
         if (mFX.Visible)
         {
            mFX.SetPosition(Animator.Position2D);
            // The FX follows the arc's 2D animator position and is drawn slightly in front of it
            // (+0.03).
            mFX.Render(GetRenderPriority() + 0.03f);
         }
      }


      public override float GetRenderPriority()
      {
         if (mJunior == null)
            return base.GetRenderPriority();
         // The arc sorts just above Junior (+0.004), and its dark overlays use -0.001, so the
         // order among them holds as Junior's priority changes.
         return mJunior.GetRenderPriority() + 0.004f;
      }

      public override Rectangle GetVulnerabilityBox()
      {
         return CollisionBox.OffsetExt(Position);
      }

      public Vector3 GetJumpTarget(ViolenceKing king)
      {
         // Example: for VKJunior this returns Position + (29, -94, 0), and for Senior Position +
         // (-36, -94, 0).
         return Position + VK_OFFSET[king is VKJunior ? 1 : 0];
      }

      public override bool DoDamage(GameObject2d hurtFrom, DamageInfo dmg)
      {
         // Repeated damage IDs, a dying arc, or mIgnoreBullets all reject the hit without a
         // deflect.
         if (HitAlreadyProcessed(dmg.DamageID) || IsDying || mIgnoreBullets)
            return false;

         bool deflect = false;
         // A hit is deflected when the attacker's attack box misses the animator's vulnerability
         // box, or while the FX is shown. Only hits that pass both checks reach base damage, which
         // lands on Junior through HP.
         deflect |= !this.Animator.GetVulnerabilityBox().Intersects(hurtFrom.GetAttackBox());
         deflect |= mFX.Visible;

         if (deflect)
         {
            DeflectDamage(hurtFrom, dmg);
            return false;
         }

         return base.DoDamage(hurtFrom, dmg);
      }

      public override void HasCollidedWith(RigidBody i_bodyContact)
      {
         // Only ViolenceKing contacts are recorded, each once, which keeps PostTick from moving a
         // rider twice per frame.
         if (i_bodyContact.Owner is ViolenceKing && !mOnArc.Contains<GameObject2d>(i_bodyContact.Owner))
         {
            mOnArc.Add((ViolenceKing)i_bodyContact.Owner);
         }
      }

      public void SetArcFlashing(bool enableFlash)
      {
         Animator.CurrentAnimation = enableFlash ? (int)ArcAnimList.Flash : (int)ArcAnimList.Normal;
      }

      /// <summary>
      /// A null offset keeps the current target height. Otherwise the height is measured up from
      /// the floor: with floor 400 and offset 50, target Y is 350. Without horizontal travel the X
      /// max speed is cleared and Move is not entered.
      /// </summary>
      public void MoveTo(float posX, float? floatOffset)
      {
         mTarget.X = posX;
         mTarget.Y = floatOffset.HasValue ? mFloorPosition - floatOffset.Value : mTarget.Y;
         if (global::System.Math.Abs(Position.X - mTarget.X) > float.Epsilon)
            m_fsm.ChangeState((byte)TempleArcStates.Move);
         else
            BodyComponent.Displacement.MaxSpeed *= Vector3.UnitY;
      }

      public void MoveTo(float posX) => MoveTo(posX, null);

      void SetFlySpeed(float max, float? current, float? accel)
      {
         // Only the Y components change. X max speed and X acceleration are kept, Z is zeroed, and
         // acceleration defaults to 60 when none is given.
         BodyComponent.Displacement.MaxSpeed = new Vector3(BodyComponent.Displacement.MaxSpeed.X, max, 0);
         BodyComponent.Displacement.Acceleration = new Vector3(BodyComponent.Displacement.Acceleration.X, accel ?? HOVER_SPEED * 3, 0);
         if(current.HasValue)
            BodyComponent.Displacement.Speed = new Vector3(BodyComponent.Displacement.Speed.X, current.Value, 0);
      }

      /// <summary>
      /// The target is taken whole, so its Y is used as the landing height when StateJump computes
      /// flight time.
      /// </summary>
      public void JumpTo(Vector3 target)
      {
         mTarget = target;
         m_fsm.ChangeState((byte)TempleArcStates.Jump);
      }

      public void ChangeToSkyHighAtk()
      {
         m_fsm.ChangeState((byte)TempleArcStates.SkyHighAtk);
      }

      public void GotoDeadState()
      {
         m_fsm.ChangeState((byte)TempleArcStates.Dead);
      }

      public override bool ReadPacket(BinaryReader i_packetReader)
      {
         // The read order must match WritePacket: target X, target Y, hover flag, and then base
         // data.
         mTarget = new Vector3(i_packetReader.ReadSingle(), i_packetReader.ReadSingle(), 0);
         mHover = i_packetReader.ReadBoolean();
         bool ret = base.ReadPacket(i_packetReader);
         if (!ret)
            return false;

         return true;
      }

      public override void WritePacket(BinaryWriter i_packetWriter)
      {
         i_packetWriter.Write(mTarget.X);
         i_packetWriter.Write(mTarget.Y);
         i_packetWriter.Write(mHover);

         base.WritePacket(i_packetWriter);
      }

      public override void StateIdle(FSM.StateStep stateStep, float deltaTime)
      {
         switch (stateStep)
         {
            case FSM.StateStep.Constructor:
               mFX.Visible = false;
               Animator.CurrentAnimation = (int)ArcAnimList.Normal;
               // Stops horizontal drift; vertical hovering is still handled by Tick.
               SetWalkSpeed(0, 0, 0);
               break;
            case FSM.StateStep.Tick:
               break;
            case FSM.StateStep.Destructor:
               break;
         }
      }
      

      public void StateWaitingForActivation(FSM.StateStep stateStep, float deltaTime)
      {
         switch (stateStep)
         {
            case FSM.StateStep.Constructor:
               // The body is disabled and zone damage stopped, so the drained arc neither moves
               // nor hurts until activation.
               Animator.CurrentAnimation = (int)ArcAnimList.Drained;

               StopZoneDamage();
               BodyComponent.Enabled = false;
               break;
            case FSM.StateStep.Tick:
               if (mFX.Finished)
               {
                  mFX.Visible = false;
               }
               // Activation waits for exactly two riders, Junior and Senior.
               if (mOnArc.Count == 2)
               {
                  m_fsm.ChangeState((byte)TempleArcStates.Activating);
               }
               break;
            case FSM.StateStep.Render:
               // Darkens the arc with a 75% black overlay drawn just behind it.
               Animator.Render(GetRenderPriority() - 0.001f, Animator.CurrentAnimation, Animator.CurrentFrameID, 1,
                   Helpers.WithAlpha(Color.Black, 0.75f));
               break;
         }
      }

      public void StateActivating(FSM.StateStep stateStep, float deltaTime)
      {
         switch (stateStep)
         {
            case FSM.StateStep.Constructor:
               mFX.Visible = true;
               mFX.CurrentAnimation = (int)ArcfxAnimList.Power;
               mTimer = 0;
               mDisplayHPWithAnalyser = true;
               Animator.CurrentAnimation = (int)ArcAnimList.Flash;
               break;
            case FSM.StateStep.Tick:
               mTimer += deltaTime;
               // The hover starts half a second in, rising toward the spawn position plus
               // HOVER_OFFSET.
               if (mTimer > 0.5f && !mHover)
               {
                  mHover = true;
                  mTarget = InitialPosition + HOVER_OFFSET;
               }

               // Leaves for Idle only once the arc is near the hover point and the power FX has
               // played out.
               if ((Position - mTarget).LengthSquared() < HOVER_DISTANCE * HOVER_DISTANCE && mFX.Finished)
               {
                  m_fsm.ChangeState((byte)TempleArcStates.Idle);
               }

               break;
            case FSM.StateStep.Render:
               // Fades the overlay from 0.75 to 0 over two seconds; at mTimer 1 the alpha is (1 -
               // 0.5) * 0.75 = 0.375.
               float alpha = ParisMath.Clamp(1 - mTimer / 2, 0, 1) * 0.75f;
               Animator.Render(GetRenderPriority() - 0.001f, Animator.CurrentAnimation, Animator.CurrentFrameID, 1,
                   Helpers.WithAlpha(Color.Black, alpha));
               break;
            case FSM.StateStep.Destructor:
               mFX.Visible = false;
               // Leaving activation makes the arc hittable and turns zone damage back on.
               mIgnoreBullets = false;
               StartZoneDamage();
               break;
         }
      }

      public void StateMove(FSM.StateStep stateStep, float deltaTime)
      {
         switch (stateStep)
         {
            case FSM.StateStep.Constructor:
               mFX.Visible = false;
               Vector3 moveSpeed = BodyComponent.Displacement.MaxSpeed;
               // The sign of X max speed holds the travel direction, and the Tick reuses it to
               // measure the remaining distance.
               moveSpeed.X = Position.X < mTarget.X ? FLY_SPEED : -FLY_SPEED;
               BodyComponent.Displacement.MaxSpeed = moveSpeed;
               break;
            case FSM.StateStep.Tick:
               if (HP <= 0)
               {
                  GoToDeadState(false);
                  break;
               }

               // Remaining distance along the travel direction; zero or negative means the arc
               // reached or passed the target.
               float dist = BodyComponent.Displacement.MaxSpeed.X > 0 ?
                  mTarget.X - Position.X :
                  Position.X - mTarget.X;

               if (dist <= 0 || BodyComponent.HasCollidedWithPlayfieldOnX)
               {
                  // Snap to position
                  Vector3 snapPos = new Vector3(mTarget.X, Position.Y, 0);
                  // Example: moving right to 500 and now at 505 gives a dist of -5. posDiff is (5,
                  // 0, 0), so the arc and every rider shift by -5.
                  Vector3 posDiff = Position - snapPos;

                  Rectangle leftLimit = mJunior.GetFightZone();

                  for (int i = 0; i < mOnArc.Count; ++i)
                  {
                     var king = mOnArc[i];
                     king.Position -= posDiff;
                     // Check if position is outside the fight zone, put them to jump point instead
                     if (!leftLimit.Intersects(king.CollisionBox.OffsetExt(king.Position)))
                        king.Position = GetJumpTarget(king);
                  }

                  Position = snapPos;
                  m_fsm.ChangeState((byte)TempleArcStates.Idle);
               }
               break;
            case FSM.StateStep.Destructor:
               // Clean up the velocity
               BodyComponent.Displacement.MaxSpeed = BodyComponent.Displacement.MaxSpeed * Vector3.UnitY;
               BodyComponent.Displacement.Speed = BodyComponent.Displacement.Speed * Vector3.UnitY;
               break;
         }
      }

      public override void StateJump(FSM.StateStep stateStep, float deltaTime)
      {
         switch (stateStep)
         {
            case FSM.StateStep.Constructor:
               mHover = false;

               // Hover steering is off, and the jump becomes a gravity arc launched at -550.
               BodyComponent.Displacement.Speed = JumpImpulse;
               BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
               BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;

               // Horizontal speed to land on the target
               float time = CalculateTimeToLand(mTarget.Y);
               float dist = mTarget.X - Position.X;
               float speed = dist / time;
               BodyComponent.Displacement.MaxSpeed = new Vector3(speed, BodyComponent.Displacement.MaxSpeed.Y, 0);

               // Senior is snapped onto its spot and switched to IdleOnArc before takeoff.
               mSenior.Position = GetJumpTarget(mSenior);
               mSenior.ChangeState(VKSenior.SeniorStates.IdleOnArc);
               break;
            case FSM.StateStep.Tick:
               // Landing is falling or resting (Y speed >= 0) while touching playfield below
               // (negative Y collision).
               if (BodyComponent.Displacement.Speed.Y >= 0f && BodyComponent.PlayfieldCollision.Y < 0)
               {
                  if (IsVisibleOnScreen)
                  {
                     Scene2d.Active.ApplyGeneralCameraShakeInRange(Position2D, 800f, new Vector2(0, 5), 0.3f);
                     AudioManager.Singleton.PlaySound((int)SndID.VK_WeaponsLand);
                  }
                  m_fsm.ChangeState((byte)TempleArcStates.Idle);
               }
               break;
            case FSM.StateStep.Destructor:
               // After landing the arc rises again to hover 34 units above where it touched down.
               mTarget = Position + HOVER_OFFSET;
               mHover = true;
               SetWalkSpeed(0, 0, 0);
               break;
         }
      }

      public void StateSkyHighAtk(FSM.StateStep stateStep, float deltaTime)
      {
         switch (stateStep)
         {
            case FSM.StateStep.Constructor:
               mFX.Visible = false;
               mFX.CurrentAnimation = (int)ArcfxAnimList.Power;
               break;
            case FSM.StateStep.Tick:
               // The FX sequence is driven by Senior's animation. Power waits for Senior's shield
               // begin, Begin advances when finished, Cycle loops the quake sound until Senior's
               // shield cycles, and End returns the arc to Idle.
               switch ((ArcfxAnimList)mFX.CurrentAnimation)
               {
                  case ArcfxAnimList.Power:
                     if (mSenior.Animator.CurrentAnimation == (int)SeniorAnimList.SkyhighSheildBegin)
                     {
                        mFX.CurrentAnimation = (int)ArcfxAnimList.SkyhighShieldPowerBegin;
                        mFX.Visible = true;
                        if (IsVisibleOnScreen)
                           AudioManager.Singleton.PlaySound((int)SndID.ViolenceKingsSkyhigh);
                     }
                     break;
                  case ArcfxAnimList.SkyhighShieldPowerBegin:
                     if (mFX.Finished)
                        mFX.CurrentAnimation++;
                     break;
                  case ArcfxAnimList.SkyhighShieldPowerCycle:
                     if (IsVisibleOnScreen || (Animator.CurrentAnimation == (int)ArcfxAnimList.SkyhighShieldPowerBegin && Animator.CurrentFrameID >= 2))
                        AudioManager.Singleton.PlaySound((int)SndID.VK_SuperMove_QuakeLoop);
                     if (mSenior.Animator.CurrentAnimation == (int)SeniorAnimList.SkyhighSheildCycle)
                     {
                        mFX.CurrentAnimation++;
                        if (IsVisibleOnScreen)
                           AudioManager.Singleton.PlaySound((int)SndID.ViolenceKingsChargeOrb);
                        AudioManager.Singleton.StopSound((int)SndID.VK_SuperMove_QuakeLoop);
                     }
                     break;
                  case ArcfxAnimList.SkyhighShieldPowerEnd:
                     if (mFX.Finished)
                     {
                        mFX.Visible = false;
                        m_fsm.ChangeState((byte)TempleArcStates.Idle);
                     }
                     break;
               }
               break;
            case FSM.StateStep.Destructor:
               break;
         }
      }

      public override void StateDead(FSM.StateStep stateStep, float deltaTime)
      {
         switch (stateStep)
         {
            case FSM.StateStep.Constructor:
               // Make sure Violence Kings on arc
               mHover = true;
               mIgnoreBullets = true;
               Animator.CurrentAnimation = (int)ArcAnimList.Flash;

               mTarget = new Vector3(Position.X, mFloorPosition - 64, 0);
               BodyComponent.Displacement.Enabled = true;
               BodyComponent.Displacement.Speed = Vector3.Zero;
               BodyComponent.Displacement.MaxSpeed = Vector3.Zero;

               mJunior.Position = GetJumpTarget(mJunior);
               HasCollidedWith(mJunior.BodyComponent);
               mSenior.Position = GetJumpTarget(mSenior);
               HasCollidedWith(mSenior.BodyComponent);
               break;
            case FSM.StateStep.Tick:
               // Once Junior's animation passes frame 128, the hover ends and the arc falls under
               // gravity with its drained look.
               if (mJunior.Animator.CurrentFrameID > 128 && mHover)
               {
                  Animator.CurrentAnimation = (int)ArcAnimList.Drained;
                  mHover = false;
                  BodyComponent.Displacement.Speed = Vector3.Zero;
                  BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
                  BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;
               }

               // m_bDead makes this landing run once: the body is disabled and the cutscene starts
               // at the arc's position, with a stronger shake than a normal jump landing.
               if (!m_bDead && BodyComponent.Displacement.Speed.Y >= 0f && BodyComponent.PlayfieldCollision.Y < 0)
               {
                  // Landed after the fall
                  m_bDead = true;
                  BodyComponent.Enabled = false;
                  if (mGameCutscene != null)
                  {
                     mGameCutscene.Position = this.Position;
                     mGameCutscene.Start();
                  }
                  if (IsVisibleOnScreen)
                  {
                     Scene2d.Active.ApplyGeneralCameraShakeInRange(Position2D, 800f, new Vector2(10, 10), 0.4f);
                     AudioManager.Singleton.PlaySound((int)SndID.VK_WeaponsLand);
                  }
               }
               break;
            case FSM.StateStep.Destructor:
               break;
         }
      }
   }
}
