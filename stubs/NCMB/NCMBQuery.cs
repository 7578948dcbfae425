// Stand-in for the NCMB SDK, not the SDK: a query on one class of the local store that replaces
// the server, sorted and limited as asked.
using System.Collections.Generic;
using System.Linq;

namespace NCMB
{
    public class NCMBQuery<T> where T : NCMBObject
    {
        private readonly string className;
        private string descending;

        public NCMBQuery(string className)
        {
            this.className = className;
        }

        /// <summary>At most this many objects; 0 means no limit.</summary>
        public int Limit { get; set; }

        public NCMBQuery<T> OrderByDescending(string key)
        {
            descending = key;
            return this;
        }

        /// <summary>The callback gets the objects of the class in order, or the error.</summary>
        public void FindAsync(NCMBQueryCallback<T> callback)
        {
            IEnumerable<NCMBObject> ordered = null;
            NCMBException error = NCMBStore.Run(() => ordered = NCMBStore.Find(className));
            if (error != null)
            {
                callback(null, error);
                return;
            }
            if (descending != null)
            {
                ordered = ordered.OrderByDescending(o => o.fields.GetValueOrDefault(descending), NCMBStore.ValueOrder);
            }
            if (Limit > 0)
            {
                ordered = ordered.Take(Limit);
            }
            callback(ordered.Cast<T>().ToList(), null);
        }
    }
}
