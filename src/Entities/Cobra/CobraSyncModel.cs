/*
 * Declares a Cobra sync model that inherits AMSSyncModel and adds nothing.
 */
using TalraRio.Entities.AMS;

namespace TalraRio.Entities.Cobra
{
    public class CobraSyncModel : AMSSyncModel
    {
        public CobraSyncModel()
        {

        }
    }
}
