using System;
using System.IO;
using System.Xml.Serialization;

namespace PrilaDex.EDK.Definition
{
    [Serializable]
    public class AutorizationDataBase
    {
        /// <summary>
        /// Loads any autorization file
        /// </summary>
        /// <param name="FileName">File name</param>
        /// <seealso cref="SaveToFile"/>
        public static object LoadFromFile(string FileName, Type typeOfObject)
        {
            // Every failure, whether opening or deserializing, is caught and results in a null
            // return instead of an exception.
            Stream str = null;
            object data = null;

            // open file and deserialize the xml
            try
            {
                // try loading the file first
                str = File.OpenRead(FileName);

                XmlSerializer ser = new XmlSerializer(typeOfObject);

                try
                {
                    // Deserialization failures are caught separately, so a malformed file also
                    // returns null.
                    data = ser.Deserialize(str);
                }
                catch
                {
                    data = null;
                }
            }
            catch
            {
                data = null;
            }
            finally
            {
                try
                {
                    if (str != null)
                        str.Close();
                }
                catch
                { }
            }

            return data;
        }

        /// <summary>
        /// Saves Autorization data to file
        /// </summary>
        /// <param name="FileName">File name</param>
        /// <seealso cref="LoadFromFile"/>
        public virtual bool SaveToFile(string FileName)
        {
            Stream str = null;
            bool bSuccess = true;

            // create file and serialize the xml
            try
            {
                // try creating the file first
                str = File.Open(FileName, FileMode.Create);

                // The runtime type is serialized, so derived types such as SAutorizationData write
                // all their own public properties.
                XmlSerializer ser = new XmlSerializer(this.GetType());

                try
                {
                    ser.Serialize(str, this);
                }
                catch
                {
                    bSuccess = false;
                }
            }
            catch
            {
                bSuccess = false;
            }
            finally
            {
                try
                {
                    // If File.Open fails, str is null; the NullReferenceException thrown here is
                    // swallowed by the empty catch.
                    str.Close();
                }
                catch
                { }
            }

            return bSuccess;
        }
    }
}
