/*
 * Declares the server-marked license calls. The three RetrieveLicense overloads identify the
 * account by nothing, by name or by numeric ID, alongside an order ID and an app GUID.
 * ActivateLicense takes raw activation bytes.
 */
using System;
using TeamServer.Configuration;

namespace TeamServer.Interfaces
{
    public interface ILicenseActivationAdapter
    {
        [TSServer]
        void RetrieveLicense(string orderID, string appGuid);

        [TSServer]
        void RetrieveLicense(string accountName, string orderID, string appGuid);

        [TSServer]
        void RetrieveLicense(int accountID, string orderID, string appGuid);

        [TSServer]
        void ActivateLicense(string appGuid, byte[] activationCode);
        
        [TSServer]
        Version GetServerVersion();
    }
}
