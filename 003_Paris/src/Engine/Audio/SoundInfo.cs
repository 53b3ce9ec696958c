/*
 * Value holder for one sound: asset name, volume, loop flag and pool size, which the constructor
 * copies from its four arguments unchanged.
 */
#region Using Statements

using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;
using Paris.Engine.System;
using Paris.Engine.Scene;
using Paris.System.Helper;

#endregion

namespace Paris.Engine.Audio
{
	public struct SoundInfo
	{
		public SoundInfo( string i_sSoundName, int i_iVolume, bool i_bLoop, int i_iPoolSize )
		{
			SoundName	= i_sSoundName;
			Volume		= i_iVolume;
			Loop		= i_bLoop;
			PoolSize	= i_iPoolSize;
		}

		public int		Volume;
		public bool		Loop;
		public string	SoundName;
		public int		PoolSize;
	}
}
