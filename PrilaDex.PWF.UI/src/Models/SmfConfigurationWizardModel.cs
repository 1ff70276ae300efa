/*
 * Holds the same config and business pair as SmfConfigurationModel, plus settable fields that
 * callers fill in. These cover company names and NIPs, an admin password, and sender and receiver
 * invitation choices.
 */
using PrilaDex.PWF.Defs;
using PrilaDex.Common.Styles.Generic.Commons;
using System.Collections.Generic;

namespace PrilaDex.PWF.UI.Models
{
    public class SmfConfigurationWizardModel
    {
        public ConfigInfo Config { get; private set; }

        public ISmfBusiness SmfBusiness { get; private set; }

        public bool InvitedSenderOrReceiver { get; set; }
        public string SmfAdminCompanyName   { get; set; }
        public string SmfAdminCompanyNip    { get; set; }
        public string InvitedToSmfCompanyNip { get; set; }
        public string InvitedToSmfCompanyName { get; set; }
        public bool LogginOrWasInvited { get; set; }

        public Dictionary<int, string> SendersToInvite { get; set; }
        public Dictionary<int, string> ReceiversToInvite { get; set; }

        public string SmfAdminPassword { get; set; }
        public string ReceiverToInvite { get; set; }
        public string SenderToInvite { get; set; }
        public int? ReceiverToInviteId { get; set; }
        public int? SenderToInviteId { get; set; }
        /// <summary>
        /// Only LogginOrWasInvited gets a non-default start value. The invite dictionaries, strings
        /// and ids stay null, and InvitedSenderOrReceiver stays false, until assigned.
        /// </summary>
        public SmfConfigurationWizardModel(ConfigInfo config, ISmfBusiness smfBusiness)
        {
            Config = XmlSerialization.DeepCopy(config);
            SmfBusiness = smfBusiness;

            LogginOrWasInvited = true;
        }

        /// <summary>
        /// Built from SmfConfigurationModel.CreateDesignTime, so its Config passes through
        /// XmlSerialization.DeepCopy twice and SmfBusiness is null.
        /// </summary>
        public static SmfConfigurationWizardModel CreateDesignTime()
        {
            var smfConfigurationModel = SmfConfigurationModel.CreateDesignTime();
            var model = new SmfConfigurationWizardModel(smfConfigurationModel.Config, smfConfigurationModel.SmfBusiness);
            return model;
        }
    }
}
