/*
 * Declares the sync project entries read from an application configuration file: a section holding
 * a collection, whose elements each pair a source and target project name. Each element is keyed
 * by syncProjectID, and the collection uses that key for lookup and removal.
 */
using System;
using System.Configuration;

namespace TalraRio.Entities.Sync
{
    public class SyncProject : ConfigurationElement
    {
        /// <summary>
        /// Every new element gets a fresh GUID at once. Because CreateNewElement also calls this,
        /// an element read from config starts with a random id until its syncProjectID attribute
        /// overwrites it.
        /// </summary>
        public SyncProject()
        {
            this.syncProjectID = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// IsKey makes this the identity the collection uses to find and remove elements, so two
        /// entries with the same id clash.
        /// </summary>
        [ConfigurationProperty("syncProjectID", IsRequired = true, IsKey = true)]
        public string syncProjectID
        {
            get { return (string)this["syncProjectID"]; }
            set { this["syncProjectID"] = value; }
        }


        [ConfigurationProperty("sourceProjectName", IsRequired = true)]
        public string sourceProjectName
        {
            get { return (string)this["sourceProjectName"]; }
            set { this["sourceProjectName"] = value; }
        }


        [ConfigurationProperty("targetProjectName", IsRequired = true)]
        public string targetProjectName
        {
            get { return (string)this["targetProjectName"]; }
            set { this["targetProjectName"] = value; }
        }
    }

    public class SyncProjectCollection : ConfigurationElementCollection
    {
        public SyncProject this[int index]
        {
            get { return (SyncProject)BaseGet(index); }
            // Replacing by position: any element at index is removed first, then value is inserted
            // at that same index, so the count stays the same.
            set
            {
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                this.BaseAdd(index, value);
            }
        }

        public void Add(SyncProject element)
        {
            BaseAdd(element);
        }

        public void Clear()
        {
            BaseClear();
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new SyncProject();
        }

        /// <summary>
        /// Returns the key the base collection uses. Remove(SyncProject) and Remove(string) both
        /// resolve through this id.
        /// </summary>
        protected override Object GetElementKey(ConfigurationElement element)
        {
            return ((SyncProject)element).syncProjectID;
        }

        public void RemoveAt(int index)
        {
            BaseRemoveAt(index);
        }

        /// <summary>
        /// Removes by the element's id, not by reference, so any stored element with the same
        /// syncProjectID is the one removed.
        /// </summary>
        public void Remove(SyncProject syncProject)
        {
            BaseRemove(syncProject.syncProjectID);
        }

        public void Remove(String syncProjectID)
        {
            BaseRemove(syncProjectID);
        }
    }

    public class SyncProjectConfiguration : ConfigurationSection
    {
        /// <summary>
        /// The XML element names are add, clear and remove, matching the AddItemName,
        /// ClearItemsName and RemoveItemName settings.
        /// </summary>
        [ConfigurationProperty("SyncProjectCollection", IsDefaultCollection = false)]
        [ConfigurationCollection(typeof(SyncProjectCollection), AddItemName = "add", ClearItemsName = "clear", RemoveItemName = "remove")]
        public SyncProjectCollection SyncProjects
        {
            get { return (SyncProjectCollection)this["SyncProjectCollection"]; }
        }
    }
}
