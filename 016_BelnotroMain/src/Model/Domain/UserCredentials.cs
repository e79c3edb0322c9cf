using System;
using Belnotro.AppCloud.Licensing;
using Belnotro.Utils.Service;

namespace Belnotro.Main.Model.Domain
{
    /// <summary>
    /// Used for validation to the Server
    /// </summary>
    [Serializable]
    public sealed class UserCredentials : IComparable
    {
        private string m_username = string.Empty;
        private string m_password = string.Empty;
        /// <summary>
        /// LicenseType is XmlIgnore, so after XML deserialization this stays Trial.
        /// </summary>
        private LicenseType m_licenseType = LicenseType.Trial;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public UserCredentials()
        {
        }

        /// <summary>
        /// Property for the users name.  Removes the value will NULL any stored xml.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string Username
        {
            get
            {
                // An empty field means no user name was set; returning early keeps an empty string
                // out of FBCrypt.Decrypt.
                if (string.IsNullOrEmpty(m_username)) return string.Empty;
                return FBCrypt.Decrypt(m_username);
            }
            set
            {
                // Null and empty both store an empty string, so the getter always returns an empty
                // string for them, never null.
                if (!string.IsNullOrEmpty(value))
                    m_username = FBCrypt.Encrypt(value);
                else
                    m_username = string.Empty;
            }
        }

        /// <summary>
        /// Property for Password.  Removes the value with a NULL during XML serialization
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string Password
        {
            get
            {
                if (string.IsNullOrEmpty(m_password)) return string.Empty;
                return FBCrypt.Decrypt(m_password);
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                    m_password = FBCrypt.Encrypt(value);
                else
                    m_password = string.Empty;
            }
        }

        /// <summary>
        /// Property for LicenseType.  Removes the value with a NULL during XML serialization
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public LicenseType LicenseType
        {
            get { return m_licenseType; }
            set { m_licenseType = value; }
        }

        /// <summary>
        /// Helper property used during Xml Serialization
        /// </summary>
        [System.Xml.Serialization.XmlElement("Username")]
        public string XmlUsername
        {
            // Returns the encrypted form held in the field, so XML carries only ciphertext;
            // Username itself is XmlIgnore to keep the plain value out.
            get { return m_username; }
            // Stores the text as given with no encryption, because it is expected to be ciphertext
            // read back from XML; Username decrypts it on access.
            set { m_username = value; }
        }

        /// <summary>
        /// Helper property used during Xml Serialization
        /// </summary>
        [System.Xml.Serialization.XmlElement("Password")]
        public string XmlPassword
        {
            get { return m_password; }
            set { m_password = value; }
        }


        #region IComparable implementation
        /// <summary>
        /// Compares the UserCredential
        /// </summary>
        public int CompareTo(object other)
        {
            UserCredentials comparer = other as UserCredentials;
            // A null or non-UserCredentials argument compares as equal instead of throwing.
            if (comparer == null)
                return 0;
            // Compares the decrypted user names with culture-sensitive ordering, so sorting
            // decrypts each entry every time it is compared.
            return this.Username.CompareTo(comparer.Username);
        }
        #endregion

    }
}
