/*
 * Exposes the mapping collection as a configuration section under the element
 * AMSMappingConfigCollection, whose items use the add, clear and remove tag names.
 */
using System.Configuration;

namespace TalraRio.Entities.AMS
{
    public class AMSMappingConfiguration : ConfigurationSection
    {
        [ConfigurationProperty("AMSMappingConfigCollection", IsDefaultCollection = false)]
        [ConfigurationCollection(typeof(AMSMappingConfigCollection), AddItemName = "add", ClearItemsName = "clear", RemoveItemName = "remove")]
        public AMSMappingConfigCollection CustomMappingConfigs
        {
            get
            {
                return (AMSMappingConfigCollection)this["AMSMappingConfigCollection"];
            }
        }
    }
}
