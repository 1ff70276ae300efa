/*
 * Pairs an ISmfBusiness with the ConfigInfo returned by XmlSerialization.DeepCopy, not the
 * argument itself.
 */
using PrilaDex.PWF.Defs;
using PrilaDex.Common.Styles.Generic.Commons;
using System;

namespace PrilaDex.PWF.UI.Models
{
    public class SmfConfigurationModel
    {
        public ConfigInfo Config { get; private set; }

        public ISmfBusiness SmfBusiness { get; private set; }

        public SmfConfigurationModel(ConfigInfo config, ISmfBusiness smfBusiness)
        {
            Config = XmlSerialization.DeepCopy(config);

            SmfBusiness = smfBusiness;
        }

        /// <summary>
        /// Design-time instance: synchronization on every 60 minutes and a null SmfBusiness. The
        /// nested initializer sets members on the SDriveConfig that the new ConfigInfo already
        /// holds rather than creating one.
        /// </summary>
        public static SmfConfigurationModel CreateDesignTime()
        {
            return new SmfConfigurationModel(new ConfigInfo()
            {
                SDriveConfig =
                {
                    AutomaticSynchronization        = true ,
                    SynchronizationInterval         = TimeSpan.FromMinutes(60d)
                }
            },
            null);
        }
    }
}
