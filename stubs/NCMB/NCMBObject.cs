// Stand-in for the NCMB (NIFTY Cloud mBaaS) Unity SDK's NCMBObject: a data-store object whose fields are read and written by key.
using System.Collections.Generic;

namespace NCMB
{
    public class NCMBObject
    {
        internal readonly Dictionary<string, object> Fields = new Dictionary<string, object>();

        internal NCMBObject()
        {
        }

        public object this[string key]
        {
            get
            {
                object value;
                if (!Fields.TryGetValue(key, out value))
                {
                    throw new KeyNotFoundException("The given key was not present in the dictionary.");
                }
                return value;
            }
            set
            {
                Fields[key] = value;
            }
        }

        public bool ContainsKey(string key)
        {
            return Fields.ContainsKey(key);
        }
    }
}
