/*
 * Turns the command-line arguments into a ParamFlag bit set and applies their side effects on
 * static settings. Named flags are OR-ed together, "-scale=N" forces the renderer scale and
 * "+connect_lobby <id>" stores a lobby id and consumes the next argument. The Windowed,
 * SingleThread and NoSound flags are applied after all arguments are parsed.
 */
using System;
using Paris.Engine.Audio;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.System.Networking;
using Paris.Game;

namespace Paris
{
    internal class Params
    {
    }

    public static class ParamManager
    {
        #region GetParamFlag
        /// <summary>
        /// Strips every '-' and lowercases before comparing with each enum name, so "--Windowed"
        /// gives "windowed" and matches Windowed; text that matches no name yields None.
        /// </summary>
        public static ParamFlag GetParamFlag(string arg)
        {
            var param = arg.Replace("-", "").ToLower();
            foreach (ParamFlag flag in Enum.GetValues(typeof(ParamFlag)))
            {
                if (flag.ToString().ToLower() == param)
                {
                    return flag;
                }
            }

            return ParamFlag.None;
        }
        #endregion

        #region ParseParams
        public static ParamFlag ParseParams(string[] args)
        {
            ParamFlag flags = ParamFlag.None;
            for (int i = 0; i < args.Length; i++)
            {
                var flag = GetParamFlag(args[i]);
                if (flag != ParamFlag.None)
                    flags |= flag;
                else if (args[i].ToLower().StartsWith("-scale="))
                {
                    var strsize = args[i].Substring("-scale=".Length);
                    int size = Convert.ToInt32(strsize);
                    if (size > 0)
                        Renderer.ForcedScale = size;
                }
                else if (args[i].StartsWith("+connect_lobby") && args.Length > i + 1)
                {
                    var lobby = Convert.ToUInt64(args[i + 1]);
                    NetworkManager.ConnectLobby = lobby;
                    ++i;
                }
            }

            if ((flags & ParamFlag.Windowed) != 0)
            {
                SettingsSaveGame.StartWindowed = true;
            }

            if ((flags & ParamFlag.SingleThread) != 0)
            {
                ContextManager.ThreadedLoad = false;
            }

            if ((flags & ParamFlag.NoSound) != 0)
            {
                AudioManager.Singleton.NoSound = true;
            }

            return flags;
        }
        #endregion
    }
}
