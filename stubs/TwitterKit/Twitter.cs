// Stand-in for Twitter Kit for Unity (TwitterKit.Unity: Twitter, TwitterSession, ApiError): log-in always succeeds, composed tweets are recorded.
using System;
using System.Collections.Generic;

namespace TwitterKit.Unity
{
    public class TwitterSession
    {
        internal readonly string userName;

        internal TwitterSession(string userName)
        {
            this.userName = userName;
        }
    }

    public class ApiError
    {
        public string message;

        internal ApiError(string message)
        {
            this.message = message;
        }
    }

    public static class Twitter
    {
        // Every call, in order ("Init", "LogIn", "Compose text|image|#tags", ...).
        internal static readonly List<string> Log = new List<string>();

        // Composed tweets as "text|imageUri|hashtags".
        internal static readonly List<string> Composed = new List<string>();

        private static long lastTweetId = 1000;

        public static TwitterSession Session { get; private set; }

        internal static void ResetState()
        {
            Session = null;
            Composed.Clear();
            Log.Clear();
        }

        public static void AwakeInit()
        {
            ServiceStandIn.Record(Log, "Twitter", "AwakeInit");
        }

        public static void Init()
        {
            ServiceStandIn.Record(Log, "Twitter", "Init");
        }

        // The player signs in; the session is set and the success callback runs on the next frame.
        public static void LogIn(Action<TwitterSession> successCallback = null, Action<ApiError> failureCallback = null)
        {
            ServiceStandIn.Record(Log, "Twitter", "LogIn");
            // The failureCallback is never called, and no sign-in screen is shown. The session is
            // set on the next frame whatever happens, where the real kit can fail or be cancelled
            // by the player.
            ServiceStandIn.NextFrame(() =>
            {
                Session = new TwitterSession("player");
                if (successCallback != null)
                {
                    successCallback(Session);
                }
            });
        }

        public static void LogOut()
        {
            Session = null;
            ServiceStandIn.Record(Log, "Twitter", "LogOut");
        }

        public static void RequestEmail(TwitterSession session, Action<string> successCallback = null, Action<ApiError> failureCallback = null)
        {
            ServiceStandIn.Record(Log, "Twitter", "RequestEmail");
            // Unlike the real kit, which asks the service for the account's address, this makes
            // one from the session's user name.
            ServiceStandIn.NextFrame(() =>
            {
                if (session == null)
                {
                    if (failureCallback != null)
                    {
                        failureCallback(new ApiError("Not logged in"));
                    }
                }
                else if (successCallback != null)
                {
                    successCallback(session.userName + "@example.invalid");
                }
            });
        }

        // Records the tweet the player would post; the success callback gets a tweet id on the next frame.
        public static void Compose(TwitterSession session, string imageUri, string text, string[] hashtags = null,
            Action<string> successCallback = null, Action<ApiError> failureCallback = null, Action cancelCallback = null)
        {
            string tags = hashtags == null ? "" : string.Join(" ", hashtags);
            // No composer is shown and cancelCallback is never called. With a session, every tweet
            // counts as posted, where the real kit lets the player cancel.
            if (session == null)
            {
                ServiceStandIn.Record(Log, "Twitter", "Compose without session");
                ServiceStandIn.NextFrame(() =>
                {
                    if (failureCallback != null)
                    {
                        failureCallback(new ApiError("Not logged in"));
                    }
                });
                return;
            }
            string tweet = text + "|" + imageUri + "|" + tags;
            Composed.Add(tweet);
            ServiceStandIn.Record(Log, "Twitter", "Compose " + tweet);
            string tweetId = (++lastTweetId).ToString();
            ServiceStandIn.NextFrame(() =>
            {
                if (successCallback != null)
                {
                    successCallback(tweetId);
                }
            });
        }
    }
}
