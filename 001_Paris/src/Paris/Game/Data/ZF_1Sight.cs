#region using

using Paris.GameEngine;
using ObjectDataBind;
using Paris.SDK;
using Paris.Engine.System;

#endregion using

namespace Paris.Game.Data
{
	public class ZF_1Sight : SightPartInfo
	{
        public override int AnimationID
        {
            get { return 29; }
        }
	}
}
