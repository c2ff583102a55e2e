// Stand-in for Firebase Authentication (Firebase.Auth), the sign-in service the game uses for cloud saves.
// The service can't be had here: e-mail accounts are kept in memory on this machine; creating one signs it in.
// Each call returns its task completed (faulted when the sign-in is refused).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Firebase.Auth
{
    public class FirebaseAuth
    {
        public static FirebaseAuth DefaultInstance { get; } = new FirebaseAuth();

        private readonly Dictionary<string, KeyValuePair<string, FirebaseUser>> _accounts = new Dictionary<string, KeyValuePair<string, FirebaseUser>>();

        public FirebaseUser CurrentUser { get; private set; }

        public Task<FirebaseUser> CreateUserWithEmailAndPasswordAsync(string email, string password)
        {
            CurrentUser = new FirebaseUser(Guid.NewGuid().ToString("N"));
            _accounts[email] = new KeyValuePair<string, FirebaseUser>(password, CurrentUser);
            return Task.FromResult(CurrentUser);
        }

        public Task<FirebaseUser> SignInWithEmailAndPasswordAsync(string email, string password)
        {
            KeyValuePair<string, FirebaseUser> account;
            if (!_accounts.TryGetValue(email, out account) || account.Key != password)
            {
                return Task.FromException<FirebaseUser>(new InvalidOperationException("The email address or password is wrong."));
            }
            CurrentUser = account.Value;
            return Task.FromResult(CurrentUser);
        }
    }

    public class FirebaseUser
    {
        public string DisplayName { get; } = string.Empty;
        public string UserId { get; }

        public FirebaseUser(string userId)
        {
            UserId = userId;
        }
    }
}
