/*
 * Resolves resource files under a hashed name: the file name the base class builds for a culture
 * is swapped for a Base64 SHA-1 digest.
 */
#region

using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Security.Cryptography;
using System.Text;

#endregion

namespace App.Questions.Cache
{
	internal class HashedResourceManager : ResourceManager
	{
		protected override string GetResourceFileName(CultureInfo culture)
		{
			return HashResourceName(base.GetResourceFileName(culture));
		}

		/// <summary>
		/// The digest input is the lowercased full name of the executing assembly followed by the
		/// name, encoded as UTF-8.
		/// </summary>
		internal static string HashResourceName(string name)
		{
			return
				Convert.ToBase64String(
					new SHA1CryptoServiceProvider().ComputeHash(
						Encoding.UTF8.GetBytes(Assembly.GetExecutingAssembly().FullName.ToLower() + name)));
		}

		#region Constructors

		public HashedResourceManager(string baseName, Assembly assembly) : base(baseName, assembly)
		{
		}

		#endregion
	}
}
