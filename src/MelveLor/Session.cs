/*
 * Holds login state plus the IDs loaded once from GTGameID when the session is constructed; the
 * three ID properties read that loaded instance.
 */
namespace MelveLor {
    public class Session {
        private GTGameID gameId;
        private readonly string FENRORIA_Session = "Gtoken_Session";
        public Session() {
            gameId = GTGameID.LoadSetting();
        }
        public string GameId {
            get {
                return gameId.GameID;
            }
        }
        public string iOS_AppID {
            get {
                return gameId.iOS_AppID;
            }
        }
        public string android_AppID {
            get {
                return gameId.android_AppID;
            }
        }
        /// <summary>
        /// True once SessionId holds any non-empty string; setting it to null or empty makes this
        /// false again.
        /// </summary>
        public bool HasLoggedIn {
            get{ return !string.IsNullOrEmpty(this.SessionId); }
        }

        public UserProfile CurrentUser { get; set; }
        public  string SessionId { get; set; }
    }
}
