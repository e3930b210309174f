/*
 * Keeps a plain list of registered control objects. AddObject accepts duplicates, RemoveObject
 * drops only the first matching entry and does nothing if none matches, and Ojbects returns the
 * live list itself.
 */
using System.Collections.Generic;

namespace Irisium
{
    public class ObjectManager
    {
        private LogManager log;

        private List<IIrisiumControlObject> items;

        public List<IIrisiumControlObject> Ojbects
        {
            get { return items; }
        }

        public ObjectManager(LogManager log)
        {
            this.log = log;
            items = new List<IIrisiumControlObject>();
        }

        public void AddObject(IIrisiumControlObject controlObject)
        {
            items.Add(controlObject);
        }

        public void RemoveObject(IIrisiumControlObject controlObject)
        {
            items.Remove(controlObject);
        }
    }
}
