using System.ServiceModel;
using TalraRio.Entities.Manage;
using TalraRio.Entities.Sync;
using TalraRio.Entities.ViewIT;

namespace TalraRio.Entities.AlmeTroHost
{
    /// <summary>
    /// The host service's contract: one endpoint serves the viewer, manager and sync operations.
    /// </summary>
    [ServiceContract]
    public interface IAlmeTroHost : IViewIT, IServeManager, ISync
    {
    }
}
