using System;
using System.Security.Cryptography;
using System.Text;

using System.Security;

/// <summary>
/// Reversible scrambling. Each char is XORed with KEY, repeated as needed, then the UTF-8 bytes are
/// Base64 encoded. Applying the XOR twice gives back the input.
/// </summary>
public class EncryptManager {

	public const string KEY = "Inhc13";
	/// <summary>
	/// new instance
	/// </summary>
	private static EncryptManager instance;
	/// <summary>
	/// The single instance is created on first use.
	/// </summary>
	public static EncryptManager getInstance(){
		if (instance == null)
						instance = new EncryptManager();
		return instance;
	}
	/// <summary>
	/// decode the text.
	/// </summary>
	/// <returns>The decode.</returns>
	/// <param name="text">Text.</param>
	public string decode(string text)
	{
		
		// Input that is not valid Base64 throws a FormatException here, outside xorMessage's
		// catch.
		byte[] b = Convert.FromBase64String(text);
		string d = xorMessage(System.Text.Encoding.UTF8.GetString(b));
		return d;
	}
	/// <summary>
	/// Encode the text
	/// </summary>
	/// <returns>The encode.</returns>
	/// <param name="text">Text.</param>
	public string encode(string text)
	{
		byte[] b = System.Text.Encoding.UTF8.GetBytes(xorMessage(text));
		string d = Convert.ToBase64String(b);
		return d;

	}
	/// <summary>
	/// Xors the message.
	/// </summary>
	/// <returns>The message.</returns>
	/// <param name="message">Message.</param>
	string xorMessage(string message)
	{
		try {
						if (message is string) {
						} else {
								return null;
						}
		
		
						char[] key = KEY.ToCharArray () ;
						char[] msg = message.ToCharArray ();
						int msgLength = msg.Length;
						int keyLength = key.Length;
						char[] newmsg = new char[msgLength];
		
						for (int i = 0; i < msgLength; i++) {
								// The key repeats every 6 chars. For example, i = 7 uses key[7 %
								// 6] = key[1].
								newmsg [i] = (char)(msg [i] ^ key [i % keyLength]);
						}
						msg = null;
						key = null;
						return new String (newmsg);
				} catch(Exception){
			return null;
				}

	}
}
