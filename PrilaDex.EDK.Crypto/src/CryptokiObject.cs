using System;
using System.Collections.Generic;

namespace PrilaDex.EDK.Crypto
{
    /// <summary>
    /// Represents an object in a token. 
    /// It is distinguished from a software object by the fact that it continues to exist and maintain its identity after the cryptoki session with the token 
    /// is closed and after the cryptoki library is finalized. 
    /// A software object does not exist after the cryptoki library is finalized, and probably does not exist after the cryptoki session is closed. 
    /// Some objects are attached to an application while others are publicly available. 
    /// This access control is one way to prevent unauthorized access to token objects. 
    /// See C_GetAttributeValue, C_SetAttributeValue, and the CryptokiStorage class for further discussion of access control. 
    /// A token can have virtually any type of object stored on it, as long as it is identified by an Object ID. 
    /// Some of the most common kinds of token objects are certificates, and public, private and secret keys.
    /// </summary>
    public class CryptokiObject
    {
        private List<IObjectAttribute> attributes;
        private UInt32 objectHandle;

        /// <summary>
        /// Gets and sets object handle.
        /// </summary>
        public UInt32 ObjectHandle
        {
            get
            {
                return this.objectHandle;
            }
            set
            {
                this.objectHandle = value;
            }
        }

        /// <summary>
        /// Gets specific type attribute value.
        /// </summary>
        /// <typeparam name="T">type attribute value</typeparam>
        /// <param name="attributeType">type</param>
        /// <param name="defaultValue">value</param>
        /// <returns>value</returns>
        protected T GetAttributeValue<T>(Type attributeType, T defaultValue)
        {
            // This throws NullReferenceException if attributes was set to null through the
            // Attributes setter.
            foreach (IObjectAttribute attr in this.attributes)
            {
                // The match is on the exact runtime type, so a subclass of the attribute type is
                // not found.
                if (attr.GetType() == attributeType)
                {
                    // If the attribute's value type is not T, the as cast gives null and reading
                    // SpecificValue throws.
                    return (attr as ObjectAttribute<T>).SpecificValue;
                }
            }
            // When no attribute of the type exists, the fallback is returned, for example
            // ObjectClass.Data for Class.
            return defaultValue;
        }

        /// <summary>
        /// Gets object class.
        /// </summary>
        public virtual ObjectClass Class
        {
            get
            {
                return GetAttributeValue<ObjectClass>(typeof(ClassAttribute), ObjectClass.Data);
            }
        }

        /// <summary>
        /// Gets and sets object attributes.
        /// These may be used to set or retrieve the value of an object's attributes. 
        /// Attributes provide specific information about a given object. 
        /// For example, the attributes associated with an RSA public key include but are not limited to the following: modulus, public exponent, local, and encrypt. 
        /// Attributes are divided into two categories: those that apply on all cryptoki objects, and those that apply to one or more objects.
        /// </summary>
        public IObjectAttribute[] Attributes
        {
            get
            {
                // The getter returns a copy, so changing the returned array does not change the
                // object.
                if (this.attributes != null)
                    return this.attributes.ToArray();
                else
                    return null;
            }
            set
            {
                // The list is filled again in place, so the new array replaces the old attributes
                // completely and is not merged with them.
                if (value != null)
                {
                    if (this.attributes == null)
                        this.attributes = new List<IObjectAttribute>();
                    else
                        this.attributes.Clear();

                    this.attributes.AddRange(value);
                }
                else
                {
                    this.attributes = null;
                }
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="objectHandle">object handle</param>
        /// <param name="attributes">object attributes</param>
        public CryptokiObject(UInt32 objectHandle, IObjectAttribute[] attributes)
        {
            this.objectHandle = objectHandle;
            // This goes through the setter so that the array passed in is copied into the list.
            this.Attributes = attributes;
        }

        /// <summary>
        /// Constructor implements default behavior.
        /// </summary>
        public CryptokiObject()
            : this(0, new IObjectAttribute[] { new ClassAttribute() })
        {
        }

        /// <see cref="System.Object.ToString()"/>
        public override string ToString()
        {
            return string.Format("[{0}]", this.Class.ToString());
        }
    }

    /// <summary>
    /// Represents a cryptoki storage object and holds a storage unique identifier.
    /// </summary>
    public class Storage : CryptokiObject
    {
        /// <summary>
        /// Gets whether this object will be stored on the token or in the memory. 
        /// If Token is set to True the object will be placed on the token, otherwise it will be kept in the memory. 
        /// For example, a session key must not be stored as a token object.
        /// </summary>
        public virtual bool Token
        {
            // These Storage getters return fixed values and do not read the attribute list.
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets whether the object can only be accessed after the user has been authenticated. 
        /// If this is True, the user must be logged in through the C_Login cryptoki function in order to be able to access the object. 
        /// </summary>
        public bool Private
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets whether the token can be changed after it has been created. 
        /// For example the modulus of an RSA key cannot be changed. 
        /// </summary>
        public bool Modifiable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets a description of the object such as “John’s public RSA key”. 
        /// This is for easy identification of the object by a user. 
        /// </summary>
        public string Label
        {
            get
            {
                return string.Empty;
            }
        }
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="storageHandle">storage handle.</param>
        /// <param name="attributes">input attributes</param>
        public Storage(uint storageHandle, IObjectAttribute[] attributes)
            : base(storageHandle, attributes)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Storage()
            : this(0, new IObjectAttribute[] { new TokenAttribute(), new PrivateAttribute(), new LabelAttribute() })
        {
        }
    }
}
