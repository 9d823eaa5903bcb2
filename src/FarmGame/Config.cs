/*
 * Holds the login response and derives current server time from it. It also prices ground
 * upgrades.
 */
using UnityEngine;

namespace FarmGame {
	public class Config
    {
        private static LoginInfo.LoginSuccess _loginSuccess;

        public static LoginInfo.LoginSuccess loginSuccess {
            get {
                // Until a login is set, each read returns a new default object that is not stored,
                // so changes made to it are lost.
                if (_loginSuccess == null) {
                    return new LoginInfo.LoginSuccess();
                }
                return _loginSuccess;
            }
            set {
                _loginSuccess = value;
                // Pairs the server time with the local realtime clock at the moment of login.
                // Convert throws if now_time is not a parsable date.
                serviceTime = System.Convert.ToDateTime(_loginSuccess.now_time);
                loginTime = Time.realtimeSinceStartup;
            }
        }

        private static System.DateTime serviceTime;
        private static float loginTime;
        public static System.DateTime getTime() {
            // Server time advances with local realtime. A login at realtime 30 s read at 90 s
            // gives server time plus 60 s.
            return serviceTime.AddSeconds(Time.realtimeSinceStartup - loginTime);
        }

        public static int UpgradePrice(int groundLevel)
        {
            // Doubles per level: level 0 costs 2500, and level 3 costs 20000.
            return (int)(2500 * Mathf.Pow(2, groundLevel));
        }
    }
}
