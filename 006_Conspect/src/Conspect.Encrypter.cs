namespace Conspect {
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Resources;
    using System.Security.Cryptography;
    using System.Text;
    using System.Windows.Forms;

    public partial class Encrypter {
        private static readonly string key = Resource.KeyResource;

        public static string EncryptFile(string path) {            
            if (!System.IO.File.Exists(path)) return String.Empty;
            string text = String.Empty;
            try { text = System.IO.File.ReadAllText(path); } catch (Exception) { }
            return Conspect.Encrypter.Encrypt(text, key);
        }

        public static string DecryptFile(string path) {
            if (!System.IO.File.Exists(path)) return String.Empty;
            string text = String.Empty;
            try { text = System.IO.File.ReadAllText(path); } catch (Exception) { }
            return Conspect.Encrypter.Decrypt(text, key);
        }

        public static string Encrypt(string plain_text) {
            return String.IsNullOrEmpty(plain_text) ? String.Empty : Conspect.Encrypter.Encrypt(plain_text, key);
        }

        public static string Decrypt(string encrypt_text) {            
            return String.IsNullOrEmpty(encrypt_text) ? String.Empty : Conspect.Encrypter.Decrypt(encrypt_text, key);
        }

        /// <summary>
        /// AES over the UTF-8 text, keyed by the SHA-256 of the key; the output is Base64 of IV + cipher text.
        /// </summary>
        public static string Encrypt(string text, string key) {
            using (Aes aes = Aes.Create()) {
                aes.Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(key));
                byte[] plain = Encoding.UTF8.GetBytes(text);
                byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                byte[] result = new byte[aes.IV.Length + cipher.Length];
                aes.IV.CopyTo(result, 0);
                cipher.CopyTo(result, aes.IV.Length);
                return Convert.ToBase64String(result);
            }
        }

        public static string Decrypt(string text, string key) {
            using (Aes aes = Aes.Create()) {
                aes.Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(key));
                byte[] data = Convert.FromBase64String(text);
                byte[] iv = new byte[16];
                Array.Copy(data, iv, 16);
                aes.IV = iv;
                return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(data, 16, data.Length - 16));
            }
        }
    }

    [DebuggerNonUserCodeAttribute()]
    [GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resource() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Conspect.Properties.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string Conspect {
            get {
                return ResourceManager.GetString("Conspect", resourceCulture);
            }
        }

        internal static string ConspJS {
            get {
                return ResourceManager.GetString("ConspJS", resourceCulture);
            }
        }

        internal static string KeyResource {
            get {
                return ResourceManager.GetString("key", resourceCulture);
            }
        }

        internal static string ThemesXSLT {
            get {
                return ResourceManager.GetString("ThemesXSLT", resourceCulture);
            }
        }
    }
}
