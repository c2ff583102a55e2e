// Stand-in for PartaGames' Android local-notification plugin (PartaGames.Android.LocalNotificationUnity).
// There is no Android device here to post a notification on, so none is posted.
using System;

namespace PartaGames.Android
{
    public static class LocalNotificationUnity
    {
        public static void SendNotification(string title, string text, DateTime fireDate, int id)
        {
        }
    }
}
