// Stand-in for the NCMB (NIFTY Cloud mBaaS) Unity SDK's NCMBUser: sign-up, log-in, log-out, the device's current user, save and fetch of its fields, against the local store (NCMBStore).
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace NCMB
{
    public class NCMBUser : NCMBObject
    {
        private static NCMBUser _currentUser;
        private static string _currentUserStorePath;

        internal string ObjectId;

        public string UserName { get; set; }

        public string Password { get; set; }

        /// <summary>The user logged in on this device; it lasts across restarts, as the SDK keeps the session on the device.</summary>
        public static NCMBUser CurrentUser
        {
            get
            {
                string path = NCMBStore.FilePath;
                if (_currentUserStorePath != path)
                {
                    _currentUserStorePath = path;
                    _currentUser = null;
                    NCMBStore.Data data = NCMBStore.Load();
                    NCMBStore.UserRecord record;
                    if (data.currentUser != null && data.users.TryGetValue(data.currentUser, out record))
                    {
                        _currentUser = FromRecord(data.currentUser, record);
                    }
                }
                return _currentUser;
            }
        }

        public void SignUpAsync(NCMBCallback callback)
        {
            NCMBException error = null;
            NCMBStore.Data data = NCMBStore.Load();
            if (string.IsNullOrEmpty(UserName) || string.IsNullOrEmpty(Password))
            {
                error = new NCMBException("E400003", "userName and password are required.");
            }
            else if (data.users.ContainsKey(UserName))
            {
                error = new NCMBException("E409001", "userName is duplication.");
            }
            else
            {
                var record = new NCMBStore.UserRecord { objectId = NCMBStore.NewObjectId(), passwordHash = NCMBStore.Hash(Password) };
                CopyFieldsTo(record);
                data.users[UserName] = record;
                data.currentUser = UserName;
                NCMBStore.Save(data);
                ObjectId = record.objectId;
                SetCurrent(this);
            }
            Finish("SignUpAsync " + UserName, error, callback);
        }

        public static void LogInAsync(string name, string password, NCMBCallback callback)
        {
            NCMBException error = null;
            NCMBStore.Data data = NCMBStore.Load();
            NCMBStore.UserRecord record;
            if (name == null || !data.users.TryGetValue(name, out record) || record.passwordHash != NCMBStore.Hash(password))
            {
                error = new NCMBException("E401002", "Authentication error with ID/PASS incorrect.");
            }
            else
            {
                data.currentUser = name;
                NCMBStore.Save(data);
                SetCurrent(FromRecord(name, record));
            }
            Finish("LogInAsync " + name, error, callback);
        }

        public static void LogOutAsync()
        {
            LogOutAsync(null);
        }

        /// <summary>
        /// Log-out only clears the session kept in the local store and the cached current user,
        /// unlike the NCMB SDK, which also sends a log-out request to the server.
        /// </summary>
        public static void LogOutAsync(NCMBCallback callback)
        {
            NCMBStore.Data data = NCMBStore.Load();
            data.currentUser = null;
            NCMBStore.Save(data);
            SetCurrent(null);
            Finish("LogOutAsync", null, callback);
        }

        public void SaveAsync(NCMBCallback callback)
        {
            NCMBException error = null;
            NCMBStore.Data data = NCMBStore.Load();
            NCMBStore.UserRecord record = OwnRecord(data);
            if (record == null)
            {
                error = new NCMBException("E404001", "No data available.");
            }
            else if (data.currentUser != UserName)
            {
                error = new NCMBException("E401001", "Authentication error by header incorrect.");
            }
            else
            {
                CopyFieldsTo(record);
                NCMBStore.Save(data);
            }
            Finish("SaveAsync " + UserName, error, callback);
        }

        public void FetchAsync(NCMBCallback callback)
        {
            NCMBException error = null;
            NCMBStore.Data data = NCMBStore.Load();
            NCMBStore.UserRecord record = OwnRecord(data);
            if (record == null)
            {
                error = new NCMBException("E404001", "No data available.");
            }
            else
            {
                CopyFieldsFrom(record);
            }
            Finish("FetchAsync " + UserName, error, callback);
        }

        private void CopyFieldsTo(NCMBStore.UserRecord record)
        {
            foreach (KeyValuePair<string, object> pair in Fields)
            {
                record.fields[pair.Key] = NCMBStore.ToJson(pair.Value);
            }
        }

        private void CopyFieldsFrom(NCMBStore.UserRecord record)
        {
            Fields.Clear();
            foreach (KeyValuePair<string, JsonElement> pair in record.fields)
            {
                Fields[pair.Key] = NCMBStore.FromJson(pair.Value);
            }
        }

        // This user's record in the store (same name and object id), or null.
        private NCMBStore.UserRecord OwnRecord(NCMBStore.Data data)
        {
            NCMBStore.UserRecord record;
            return UserName != null && data.users.TryGetValue(UserName, out record) && record.objectId == ObjectId ? record : null;
        }

        private static NCMBUser FromRecord(string name, NCMBStore.UserRecord record)
        {
            var user = new NCMBUser { UserName = name, ObjectId = record.objectId };
            user.CopyFieldsFrom(record);
            return user;
        }

        private static void SetCurrent(NCMBUser user)
        {
            _currentUserStorePath = NCMBStore.FilePath;
            _currentUser = user;
        }

        /// <summary>
        /// Every call in this stub finishes and runs its callback on the calling thread before the
        /// calling method returns, unlike the NCMB SDK, which sends a request to the server and
        /// calls back only once the answer arrives.
        /// </summary>
        private static void Finish(string what, NCMBException error, NCMBCallback callback)
        {
            Debug.Log("NCMB " + what + (error == null ? " ok" : " error " + error.ErrorCode));
            if (callback != null)
            {
                callback(error);
            }
        }
    }
}
