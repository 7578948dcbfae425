// Stand-in for the NCMB SDK, not the SDK: an object of a class in the data store, saved to the
// local store that replaces the server.
using System.Collections.Generic;

namespace NCMB
{
    public class NCMBObject
    {
        internal readonly string className;
        internal readonly Dictionary<string, object> fields;

        public NCMBObject(string className) : this(className, new Dictionary<string, object>())
        {
        }

        internal NCMBObject(string className, Dictionary<string, object> fields)
        {
            this.className = className;
            this.fields = fields;
        }

        public object this[string key]
        {
            get => fields[key];
            set => fields[key] = value;
        }

        /// <summary>Adds the object to the store; the callback gets null, or the error.</summary>
        public void SaveAsync(NCMBCallback callback)
        {
            NCMBException error = NCMBStore.Run(() => NCMBStore.Add(this));
            callback?.Invoke(error);
        }
    }
}
