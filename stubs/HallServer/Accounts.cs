// Stand-in for the hall's account records, shared by the sign-in and game-server stand-ins: one guest per
// device id, with a login token and the author code the game server checks.
using System;
using System.Collections.Generic;

namespace HallServer
{
    public class Accounts
    {
        public class Account
        {
            public int userId;
            public string token;
            public string authorCode;
        }

        readonly Dictionary<string, Account> byDevice = new Dictionary<string, Account>();
        readonly Dictionary<string, Account> byToken = new Dictionary<string, Account>();
        int nextUserId = 10001;

        public Account Guest(string deviceId)
        {
            lock (byDevice)
            {
                if (!byDevice.TryGetValue(deviceId, out Account account))
                {
                    account = new Account { userId = nextUserId++, token = Guid.NewGuid().ToString("N"), authorCode = Guid.NewGuid().ToString("N") };
                    byDevice[deviceId] = account;
                    byToken[account.token] = account;
                }
                return account;
            }
        }

        public bool Has(string deviceId)
        {
            lock (byDevice) return byDevice.ContainsKey(deviceId);
        }

        public Account ByToken(string token)
        {
            lock (byDevice) return token != null && byToken.TryGetValue(token, out Account a) ? a : null;
        }

        public bool IsSignedIn(int userId, string authorCode)
        {
            lock (byDevice)
                foreach (Account a in byDevice.Values)
                    if (a.userId == userId && a.authorCode == authorCode) return true;
            return false;
        }
    }
}
