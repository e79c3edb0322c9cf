// Stand-in for KeyValid.KeyValidate, the outside library that checks the format of a product key
// before the key is sent to the licensing service. Its key format is not known here, so the
// stand-in accepts no key: every key is reported as not valid, and no key is ever made.
using System;

namespace KeyValid
{
	public class KeyValidate
	{
		/// <summary>Checks a product key's format. The stand-in accepts no key.</summary>
		public bool Validate(string key)
		{
			if (key == null || key.Trim().Length == 0)
			{
				throw new InvalidKeyFormatException("No key was given.");
			}

			return false;
		}
	}

	/// <summary>Raised by KeyValidate.Validate when a key is not in the product key format.</summary>
	public class InvalidKeyFormatException : Exception
	{
		public InvalidKeyFormatException(string message)
			: base(message)
		{
		}
	}
}
