/*
 * WCF client for IViewITListener that forwards SearchAsset over its channel. Disposing it aborts a
 * faulted channel and closes any other.
 */
using TalraRio.Entities.ViewIT;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace TalraRio.WCF
{
    public class ViewITClient : ClientBase<IViewITListener>, IViewITListener, IDisposable
    {
        public ViewITClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) { }

        /// <summary>
        /// Searches for the results of the asset type passed
        /// </summary>

        public void SearchAsset(List<Dictionary<string, string>> searchCriteria, ITAssetType assetType)
        {
            // No reply is returned, so the caller only learns of failure through an exception.
            Channel.SearchAsset(searchCriteria, assetType);
        }

        /// <summary>
        /// Close on a faulted channel throws, so a faulted client is aborted instead.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (this.State == CommunicationState.Faulted)
            {
                this.Abort();
            }
            else
            {
                this.Close();
            }
        }
    }
}
