using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace PrilaDex.JPK.ApplicationLayer.Domain
{
    /// <summary>
    /// The settings of JPK sending, kept as XML by JpkSettingsService: the main folder of the
    /// reports and the other folders used so far, the metadata folders of the trusted profile, how
    /// files are authorised, the gate, the control type and the certificate store (the
    /// user's personal one unless set).
    /// </summary>
    [Serializable]
    public class SendJpkSettings
    {
        public string DocumentsPath { get; set; }

        public string MetadataDocumentsPath { get; set; }

        public string SignedMetadataDocumentsPath { get; set; }

        public AuthorizationType Authorization { get; set; }

        public GateType GateType { get; set; }

        public ControlType ControlType { get; set; }

        public StoreLocation StoreLocation { get; set; } = StoreLocation.CurrentUser;

        public StoreName StoreName { get; set; } = StoreName.My;

        public List<ArchivalPath> DocumentsPathsArchivalList { get; set; } = new List<ArchivalPath>();
    }
}
