// Stand-in for Firebase Authentication (Firebase.Auth), the sign-in service the game uses for cloud saves.
// The service can't be had here: accounts are made on this machine, and creating one signs it in.
using System;
using System.Threading.Tasks;

namespace Firebase.Auth
{
    public class FirebaseAuth
    {
        public static FirebaseAuth DefaultInstance { get; } = new FirebaseAuth();

        public FirebaseUser CurrentUser { get; private set; }

        public Task<FirebaseUser> CreateUserWithEmailAndPasswordAsync(string email, string password)
        {
            return Task.Run(() =>
            {
                CurrentUser = new FirebaseUser(Guid.NewGuid().ToString("N"));
                return CurrentUser;
            });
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
