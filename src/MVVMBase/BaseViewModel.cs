/*
 * Empty view-model base; all notification and alert behaviour comes from BaseNotifyObject.
 */
using TalraRio.Entities.CustomControls;

namespace TalraRio.MVVMBase
{
    public class BaseViewModel : BaseNotifyObject
    {
        public BaseViewModel()
        {
        }
    }
}
