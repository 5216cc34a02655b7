/*
 * Sends asset searches to a listener on the same machine over a named pipe. Each call builds a new
 * ViewITClient, opens it, sends one search, and lets the client's Dispose close or abort the
 * channel.
 */
using TalraRio.Entities.ViewIT;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace TalraRio.WCF
{
    public class ViewITClientProxy : IViewITListener
    {
        
        private ViewITClient GetLocalProxy()
        {
            // Fixed local pipe address, so a listener must be hosted on this machine at that name
            // or the call fails.
            Uri url = new Uri("net.pipe://localhost/ViewITListener");
            NetNamedPipeBinding binding = new NetNamedPipeBinding();
            binding.MaxReceivedMessageSize = System.Int32.MaxValue;
            EndpointAddress endPoint = new EndpointAddress(url);
            ViewITClient client = new ViewITClient(binding, endPoint);
            return client;
        }

        #region IViewITListener Members

        public void SearchAsset(List<Dictionary<string, string>> searchCriteria, ITAssetType assetType)
        {
            try
            {
                using (ViewITClient client = GetLocalProxy())
                {
                    // Opening explicitly makes connection failures surface here, before the search
                    // is sent.
                    client.Open();
                    client.SearchAsset(searchCriteria, assetType);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion
    }
}
