#if (UNITY_ANDROID || (UNITY_IPHONE && !NO_GPGS)) && !UNITY_EDITOR


using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.OurUtils;

namespace GooglePlayGames.Native
{
    internal class UnsupportedAppStateClient : AppStateClient
    {
        private readonly string mMessage;

        internal UnsupportedAppStateClient(string message)
        {
            this.mMessage = Misc.CheckNotNull(message);
        }

        /// <summary>
        /// Loads the specified state variable. Not supported on this platform;
        /// always throws with the configured message.
        /// </summary>
        /// <param name="slot">Slot number of the state variable to load.</param>
        /// <param name="listener">Listener to invoke on completion.</param>
        public void LoadState(int slot, OnStateLoadedListener listener)
        {
            throw new System.NotImplementedException(mMessage);
        }

        /// <summary>
        /// Updates the specified state variable. Not supported on this platform;
        /// always throws with the configured message.
        /// </summary>
        /// <param name="slot">Slot number of the state variable to update.</param>
        /// <param name="data">Data to update it with.</param>
        /// <param name="listener">Listener to invoke on completion.</param>
        public void UpdateState(int slot, byte[] data, OnStateLoadedListener listener)
        {
            throw new System.NotImplementedException(mMessage);
        }
    }
}

#endif
