using System.Collections.Generic;

namespace MovieFinder.ExtendedSolutions.YouTubeDecryptor
{
    /// <summary>
    /// Keeps the player data read for each clip id in this run, so a clip's page is read once.
    /// </summary>
    public class SignatureManager
    {
        private static Dictionary<string, string> playerData = new Dictionary<string, string>();

        public string GetPlayerData(string videoId)
        {
            lock (playerData)
            {
                string data;
                return playerData.TryGetValue(videoId, out data) ? data : null;
            }
        }

        public void KeepPlayerData(string videoId, string data)
        {
            lock (playerData)
            {
                playerData[videoId] = data;
            }
        }

        /// <summary>
        /// Forgets all kept player data, e.g. after a stream refused a download.
        /// </summary>
        public void Clear()
        {
            lock (playerData)
            {
                playerData.Clear();
            }
        }
    }
}
