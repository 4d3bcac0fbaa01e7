/*
 * Obscures text by XORing each character with a repeating key; Decrypt runs the same transform.
 */
using System.Text;

namespace TallaRix
{
	static class Encryptor
	{
		private static string key = "ENCRYPTION_KEY_PLACEHOLDER";

		public static string Encrypt(string msg)
		{
			StringBuilder sb = new StringBuilder();

			for (int i = 0, j = 0; i < msg.Length; i++, j = (j + 1) % key.Length)
			{
				// A character equal to its key character is copied as is, so a match gives that
				// character rather than '\0'.
				if (msg[i] == key[j])
				{
					sb.Append(msg[i]);
				}
				else
				{
					sb.Append((char)(msg[i] ^ key[j]));
				}
			}

			return sb.ToString();
		}

		public static string Decrypt(string msg)
		{
			return Encrypt(msg);
		}
	}
}
