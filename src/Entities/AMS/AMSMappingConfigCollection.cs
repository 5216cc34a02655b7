/*
 * Holds AMSMappingConfig elements keyed by MappingConfigID, so two entries with the same ID count
 * as one element, and Remove finds entries by that ID. The configuration system calls
 * CreateNewElement for each add item it reads.
 */
using System.Configuration;

namespace TalraRio.Entities.AMS
{
    public class AMSMappingConfigCollection : ConfigurationElementCollection
    {
        #region Public Definitions

        public AMSMappingConfigCollection()
        {
        }

        public AMSMappingConfig this[int index]
        {
            get
            {
                return (AMSMappingConfig)BaseGet(index);
            }
            // Replaces the element at index. The old element is removed first so that BaseAdd
            // inserts into the freed position.
            set
            {
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                BaseAdd(index, value);
            }
        }

        public void Add(AMSMappingConfig element)
        {
            BaseAdd(element);
        }

        public void Clear()
        {
            BaseClear();
        }

        #endregion

        protected override ConfigurationElement CreateNewElement()
        {
            return new AMSMappingConfig();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((AMSMappingConfig)element).MappingConfigID;
        }

        public void RemoveAt(int index)
        {
            BaseRemoveAt(index);
        }

        public void Remove(AMSMappingConfig customMediaPath)
        {
            BaseRemove(customMediaPath.MappingConfigID);
        }
    }
}
