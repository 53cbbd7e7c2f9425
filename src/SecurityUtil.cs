/*
 * Symmetric encryption helpers built on .NET's Aes and DES classes, plus two helpers that run bash
 * commands. Files are encrypted with AES in ECB mode under a base64 key, which can be stored
 * XOR-masked at the start of the file. Passwords are encrypted with AES-CBC under the class key
 * and stored as uppercase hex of the IV followed by the ciphertext; PasswordDecryptAes and
 * DecryptData split these apart again. The static key arrays are shared by all methods, and the
 * token from getJwtToken is generated once and then cached in a static field.
 */
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Extensions.Configuration;

public static class SecurityUtil
{

    static byte[] ivaes = new byte[16]; // placeholder: AES IV
    /// <summary>
    /// Key for all password and data AES methods. It is 16 bytes, so those methods use AES-128.
    /// </summary>
    static byte[] keyaes = new byte[16]; // placeholder: AES key
    /// <summary>
    /// Key and IV for the DES decryption in PasswordDecrypt. Both must stay 8 bytes, the DES key
    /// and block size.
    /// </summary>
    static byte[] keydes = new byte[8]; // placeholder: DES key
    static byte[] ivdes = new byte[8]; // placeholder: DES IV
    // This method is used to encrypt the file.
    public static void FileEncryptAes(string fileLocation, string encryptedFileLocation, string keyBase64, bool embedKey=false)
    {
        // Create instance of Aes for
        // symmetric encryption of the data.
        FileStream targetFileStream;
        // Each failure before encryption starts prints a message, or nothing for other I/O errors,
        // and returns without telling the caller.
        try
        {
            targetFileStream = new FileStream(fileLocation, FileMode.Open, FileAccess.Read);
        }
        catch (FileNotFoundException)
        {
            Console.WriteLine("File not found:{0}", fileLocation);
            return;
        }
        catch (IOException)
        {
            return;
        };
        FileStream fileStream;
        try
        {
            // FileMode.Create truncates an existing output file. If a later step fails, the partly
            // written file is left in place.
            fileStream = new FileStream(encryptedFileLocation, FileMode.Create);
        }
        catch (IOException error)
        {
            Console.WriteLine(error.Message);
            targetFileStream.Close();
            return;
        };
        // The header is the bytes of "PKE" unmasked, then each key character XORed with its index
        // from 0. For example, 'A' (0x41) at index 0 stays 0x41 and 'B' (0x42) at index 1 becomes
        // 0x43. FileDecryptAes reads back exactly 44 key bytes, the length of a base64 key from
        // FileGenerateKeyAes.
        if (embedKey)
        {
            string keyInfo="PKE" + keyBase64;
            // Encoding.Default is UTF-8 on .NET Core and base64 is ASCII, so each key character
            // takes one byte.
            MemoryStream mem = new MemoryStream(Encoding.Default.GetBytes(keyInfo));
            for (int i=0; i < mem.Length;i++)
            {
                byte b = (byte)(mem.ReadByte());
                if (i >= 3)
                    b = (byte)(b ^ (byte)(i - 3));
                fileStream.WriteByte(b);
            }
        }
        using (Aes aes = Aes.Create())
        {
            // ECB with PKCS7 padding; FileDecryptAes must use the same settings to read the file
            // back.
            aes.Mode = CipherMode.ECB;
            aes.Padding = PaddingMode.PKCS7;
            aes.IV = ivaes;
            // Create CryptoStream object.
            ICryptoTransform icryptoTransform;
            try
            {
                // A key that is not valid base64, or that is not 16, 24 or 32 bytes long, throws
                // here and ends the method after both files are closed.
                aes.Key = Convert.FromBase64String(keyBase64);
                icryptoTransform = aes.CreateEncryptor(
                    aes.Key, aes.IV);
            }
            catch(Exception error)
            {
                Console.WriteLine(error.Message);
                targetFileStream.Close();
                fileStream.Close();
                return;
            }             
            CryptoStream cryptoStream;
            try
            {
                // cryptoStream to write encrypted data.
                cryptoStream =
                     new CryptoStream(fileStream,
                                icryptoTransform,
                                CryptoStreamMode.Write);
            }
            catch (Exception error)
            {
                Console.WriteLine(error.Message);
                targetFileStream.Close();
                fileStream.Close();
                return;
            }
            // Create buffer to hold
            // the read data at one time.
            byte[] buffer = new byte[1024];
            int receivedBytes;
            // The loop will execute until all the
            // bytes are read from the stream.
            try
            {
                // Copies the source in 1024-byte chunks. FlushFinalBlock writes the padded last
                // block, so the ciphertext is the source length rounded up to the next multiple of
                // 16: a 1000-byte file gives 1008 bytes and a 1024-byte file gives 1040.
                while ((receivedBytes = targetFileStream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    cryptoStream.Write(buffer, 0, receivedBytes);
                }
                cryptoStream.FlushFinalBlock();
            }
            catch (Exception error)
            {
                Console.WriteLine(error.Message);
            }
            finally
            {
                // Close all the opened streams.
                targetFileStream.Close();
                fileStream.Close();
                cryptoStream.Close();
            }
        }
    }

    // This method is used to decrypt the file.
    public static int FileDecryptAes(string cypherFileLocation, string decryptedFileLocation, string enteredKeyBase64, bool embededKey = false)
    {
        // Result codes: 0 success, 1 and 2 source open failures, 3 and 4 output create failures,
        // 10 missing key header, 5 unusable key, 6 stream setup failure, 7 failure while
        // decrypting or writing.
        FileStream fileStream;
        FileStream targetFileStream;
        // Copy of the entered key; it is replaced by the embedded key when embededKey is set.
        string decryptKey = new string(enteredKeyBase64);
        try
        {
            fileStream = new FileStream(cypherFileLocation, FileMode.Open, FileAccess.Read);
        }
        catch (FileNotFoundException)
        {
            Console.WriteLine("File not found:{0}", cypherFileLocation);
            return 1;
        }
        catch (IOException)
        {
            return 2;
        }

        try
        {
            targetFileStream = new FileStream(decryptedFileLocation, FileMode.Create);
        }
        catch (FileNotFoundException)
        {
            Console.WriteLine("File not found:{0}", cypherFileLocation);
            return 3;
        }
        catch (IOException)
        {
            fileStream.Close();
            return 4;
        }

        using (Aes aes = Aes.Create())
        {
            aes.Mode = CipherMode.ECB;
            aes.Padding = PaddingMode.PKCS7;
            aes.IV = ivaes;
            // Create CryptoStream object.

            ICryptoTransform icryptoTransform;
            // Holds the 44 masked key bytes read from the header.
            byte[] key = new byte[44];
            if (embededKey)
            {
                byte b1 = (byte)fileStream.ReadByte();
                byte b2 = (byte)fileStream.ReadByte();
                byte b3 = (byte)fileStream.ReadByte();
                // The first three bytes must be the "PKE" marker written by FileEncryptAes.
                if ((b1 != 0x50) || (b2 != 0x4B) || (b3 != 0x45) )
                {
                    Console.WriteLine("Key not found");
                    fileStream.Close();
                    targetFileStream.Close();
                    return 10;
                }

                // Undoes the mask applied on encryption: XOR with the same index restores each
                // base64 character.
                for (int i = 0; i < 44; i++)
                {
                    byte b = (byte)(fileStream.ReadByte());
                    b = (byte)(b ^ (byte)i);
                    key[i] = b;
                }

                // The ciphertext after the header starts at byte 47 of the file (3 + 44), where
                // the CryptoStream continues reading.
                decryptKey = Encoding.Default.GetString(key).Substring(0, 44);
            }

            try
            {
                // Invalid base64 or a wrong key length returns 5.
                aes.Key = Convert.FromBase64String(decryptKey);
                icryptoTransform = aes.CreateDecryptor(
                    aes.Key, aes.IV);
            }
            catch (Exception error)
            {
                Console.WriteLine(error.Message);
                fileStream.Close();
                targetFileStream.Close();
                return 5;

            }
            CryptoStream cryptoStream;

            try
            {
                // cryptoStream to read encrypted data.
                cryptoStream =
                     new CryptoStream(fileStream,
                               icryptoTransform,
                                CryptoStreamMode.Read);
            }
            catch (Exception error)
            {
                Console.WriteLine(error.Message);
                fileStream.Close();
                targetFileStream.Close();
                return 6;
            }
            // Create buffer to hold
            // the read data at one time.
            try
            {
                // A padding error on the last block, for example from a wrong key, is caught below
                // and returns 7. The finally block still closes all streams.
                byte[] buffer = new byte[1024];
                int receivedBytes;
                // The loop will execute until all the
                // bytes are read from the stream.
                while ((receivedBytes = cryptoStream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    targetFileStream.Write(buffer, 0, receivedBytes);
                }

                targetFileStream.Flush();
            }
            catch (Exception error)
            {
                Console.WriteLine(error.Message);
                return 7 ;
            }

            finally
            {
                // Close all the opened streams.
                fileStream.Close();
                targetFileStream.Close();
                cryptoStream.Close();
            }
        }

        return 0;
    }


    // Return a securly generated 256-bits key 
    public static string FileGenerateKeyAes()
    {

        // A 32-byte key encodes to 44 base64 characters ending in one '=', the length
        // FileDecryptAes expects for an embedded key.
        using (Aes aes = Aes.Create())
        {
            aes.KeySize = 256;
            aes.GenerateKey();
            string base64key = Convert.ToBase64String(aes.Key);
            return (base64key);
        }
    }

    /// <summary>
    /// Reads two hex characters per byte, so "0A1F" gives {0x0A, 0x1F}. A trailing odd character is
    /// dropped, and non-hex characters make Convert.ToByte throw.
    /// </summary>
    private static byte[] HexStringToByteArray(string hex)
    {
        byte[] arr = new byte[hex.Length / 2];

        for (int i = 0; i < arr.Length; ++i)
        {
            arr[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
        }

        return arr;
    }

    /// <summary>
    /// Maps '0'-'9', 'A'-'F' and 'a'-'f' by subtracting 48, 55 or 87 from the character code: '7'
    /// gives 7, 'B' gives 66 - 55 = 11 and 'b' gives 98 - 87 = 11. Other characters are not
    /// rejected and give values outside 0 to 15.
    /// </summary>
    private static int GetHexVal(char hex)
    {
        int val = (int)hex;
        return val - (val < 58 ? 48 : val < 97 ? 55 : 87);
    }

    /// <summary>
    /// Decodes hex pairs to bytes and reads them as UTF-8 text.
    /// </summary>
    private static string FromHexString(string hexString)
    {
        byte[] bytes = new byte[hexString.Length / 2];
        for (int i = 0; i < bytes.Length; ++i)
        {
            bytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
        }

        return Encoding.UTF8.GetString(bytes);
    }

    /// <summary>
    /// Decrypts a hex string with DES under keydes and ivdes. The decrypted bytes are converted to
    /// hex and back by FromHexString, which leaves them unchanged, so the result is their UTF-8
    /// text.
    /// </summary>
    public static string PasswordDecrypt(this string hexString)
    {
        byte[] receiveData = HexStringToByteArray(hexString);

        SymmetricAlgorithm des = DES.Create();
        ICryptoTransform DESDecrypt = des.CreateDecryptor(keydes, ivdes);
        byte[] outbyte = DESDecrypt.TransformFinalBlock(receiveData, 0, receiveData.Length);
        return FromHexString(BitConverter.ToString(outbyte).Replace("-", ""));
    }

    /// <summary>
    /// Extension method that returns uppercase hex of the IV followed by the CBC ciphertext under
    /// keyaes. For example, a 3-byte text pads to one 16-byte block, so the output is 32 bytes, or
    /// 64 hex characters.
    /// </summary>
    public static string PasswordEncryptAes(this string text, string password = "")
    {
        byte[] inputBytes = null!;
        byte[] outputBytes = null!;
        byte[] userSalt = null!;
        byte[]? iv = null;
        // A password longer than 32 characters supplies a fixed IV from its first 32 characters
        // read as hex (16 bytes), so the same text then encrypts to the same output. A password of
        // 32 characters or fewer is not used, and the random IV generated by Aes.Create applies
        // instead.
        if (password.Length > 32)
            userSalt = StringToByteArray(password.Substring(0, 32));
        if (userSalt != null)
        {
            iv = new byte[16];
            Buffer.BlockCopy(userSalt, 0, iv, 0, 16);
        }
        inputBytes = Encoding.UTF8.GetBytes(text);
        using (Aes aesAlg = Aes.Create())
        {
            aesAlg.Mode = CipherMode.CBC;
            if (iv == null)
                iv = aesAlg.IV;
            using (ICryptoTransform encryptor = aesAlg.CreateEncryptor(keyaes, iv))
                using (MemoryStream outputStream = new MemoryStream())
                {
                    // The IV is written first so the decrypt methods can read it back from the
                    // first 16 bytes.
                    outputStream.Write(iv, 0, iv.Length);
                    using (CryptoStream cryptoStream = new CryptoStream(outputStream, encryptor, CryptoStreamMode.Write))
                        cryptoStream.Write(inputBytes, 0, inputBytes.Length);

                    // Read only after the CryptoStream is disposed, because disposing it writes
                    // the final padded block.
                    outputBytes = outputStream.ToArray();
                }
        }

        // BitConverter gives text such as "0A-1F". Removing the dashes yields plain uppercase hex
        // that StringToByteArray accepts.
        return BitConverter.ToString(outputBytes).Replace("-", "");
    }

    /// <summary>
    /// Reverses PasswordEncryptAes: the first 16 bytes are the IV and the rest is the ciphertext.
    /// Every failure is logged and returns an empty string, so callers cannot tell a failure from
    /// an empty password.
    /// </summary>
    public static string PasswordDecryptAes(string password)
    {
        byte[] encriptedPasswordBytes = new byte[16];
        byte[] paswordBytes = StringToByteArray(password);
        // StringToByteArray returns null only for an odd number of characters. An empty string
        // gives an empty array, which instead fails in the block copy below.
        if (paswordBytes == null) //string empty
        {
            Logger.Log(Logger.MIdHelpers, Logger.Level.Info, $"Decrypt: error converting password");
            return "";
        }

        try
        {
            // Input shorter than 16 bytes throws here, and a wrong key or damaged ciphertext
            // throws during CopyTo; both end in the catch below.
            Buffer.BlockCopy(paswordBytes, 0, encriptedPasswordBytes, 0, encriptedPasswordBytes.Length);
            using (Aes aesAlg = Aes.Create())
            {
                aesAlg.Mode = CipherMode.CBC;

                using (ICryptoTransform decryptor = aesAlg.CreateDecryptor(keyaes, encriptedPasswordBytes))
                    using (MemoryStream encryptedStream = new MemoryStream(paswordBytes, encriptedPasswordBytes.Length, paswordBytes.Length - encriptedPasswordBytes.Length))
                        using (CryptoStream cryptoStream = new CryptoStream(encryptedStream, decryptor, CryptoStreamMode.Read))
                            using (MemoryStream decryptedStream = new MemoryStream())
                            {
                                cryptoStream.CopyTo(decryptedStream);
                                return Encoding.UTF8.GetString(decryptedStream.ToArray());
                            }
            }
        }
        catch
        {
            Logger.Log(Logger.MIdHelpers, Logger.Level.Info, $"Decrypt: could not decript password");
            return "";
        }
    }

    /// <summary>
    /// Uses the same layout as PasswordDecryptAes but takes raw bytes and has no catch. Inputs
    /// shorter than 16 bytes and padding errors therefore reach the caller as exceptions.
    /// </summary>
    public static string DecryptData(this byte[] encrypted)
    {
        byte[] encriptedPasswordBytes = new byte[16];
        Buffer.BlockCopy(encrypted, 0, encriptedPasswordBytes, 0, encriptedPasswordBytes.Length);
        using (Aes aesAlg = Aes.Create())
        {
            aesAlg.Mode = CipherMode.CBC;

            using (ICryptoTransform decryptor = aesAlg.CreateDecryptor(keyaes, encriptedPasswordBytes))
                using (MemoryStream encryptedStream = new MemoryStream(encrypted, encriptedPasswordBytes.Length, encrypted.Length - encriptedPasswordBytes.Length))
                    using (CryptoStream cryptoStream = new CryptoStream(encryptedStream, decryptor, CryptoStreamMode.Read))
                        using (MemoryStream decryptedStream = new MemoryStream())
                        {
                            cryptoStream.CopyTo(decryptedStream);
                            return Encoding.UTF8.GetString(decryptedStream.ToArray());
                        }
        }
    }

    /// <summary>
    /// Runs one bash command that stops the dropbear service, then sets mode 644 on its init script
    /// and binary, which removes their execute permission. The &amp;&amp; chain skips the chmod
    /// steps if stopping fails. The call blocks until bash exits, and errors starting the process
    /// are only logged.
    /// </summary>
    public static void SetSshConnection(IConfiguration config)
    {
        Logger.Log(Logger.MIdHelpers, Logger.Level.Info, $"Disable SetSshConnection");
        try
        {
            Process cmd = new Process();
            ProcessStartInfo cmdStartInfo = new ProcessStartInfo
            {
                WindowStyle = ProcessWindowStyle.Hidden,
                FileName = "/bin/bash",
                Arguments = " -c \"" +
                 "/etc/init.d/dropbear stop" + // Shut down the Dropbear service
                " && chmod 644" +
                " /etc/init.d/dropbear" + // script that start dropbear service it uses parameters in /etc/default/dropbear
                " && chmod 644" +
                " /usr/sbin/dropbear" + // dropbar service using keys from /etc/dropbear and options passed '-g'
                "\"",
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            cmd.StartInfo = cmdStartInfo;
            cmd.Start();

            cmd.WaitForExit();
        }
        catch (Exception error)
        {
            Logger.Log(Logger.MIdHelpers, Logger.Level.Info, $"SetSshConnection error: " + error.Message);
        }
    }

    public static void EnableFirewallOutputPort(int numPort)
    {
    }

    public static void EnableFirewallUdpPort(int numPort)
    {
    }
    /// <summary>
    /// Returns null for an odd number of characters. Otherwise each pair combines as high nibble *
    /// 16 + low nibble, so "1f" gives 1 * 16 + 15 = 31. Characters are not validated, so non-hex
    /// input yields wrong bytes rather than an error.
    /// </summary>
    private static byte[] StringToByteArray(string hex)
    {
        if (hex.Length % 2 != 0)
            return null!;

        byte[] arr = new byte[hex.Length >> 1];

        for (int i = 0; i < hex.Length >> 1; ++i)
        {
            arr[i] = (byte)((GetHexVal(hex[i << 1]) << 4) + (GetHexVal(hex[(i << 1) + 1])));
        }

        return arr;
    }

    /// <summary>
    /// Cache for getJwtToken; an empty value means no token has been generated yet.
    /// </summary>
    private static string token = "";

    /// <summary>
    /// The first call generates and caches the token. Later calls return the same string for the
    /// life of the process.
    /// </summary>
    public static string getJwtToken()
    {
        if (string.IsNullOrEmpty(token))
        {
            token = GenerateToken();
            Logger.Log(Logger.MIdHelpers, Logger.Level.Info, $"Token generated");
        }
        return token;
    }

    /// <summary>
    /// Produces 36 random characters from a-z and 0-9 read from /dev/urandom. echo adds a newline
    /// that ReadToEnd keeps, so the returned string is 37 characters.
    /// </summary>
    private static string GenerateToken()
    {
        try
        {
            Process cmd = new Process();
            ProcessStartInfo cmdStartInfo = new ProcessStartInfo
            {
                WindowStyle = ProcessWindowStyle.Hidden,
                FileName = "/bin/bash",
                Arguments = " -c \"tr -dc a-z0-9 </dev/urandom | head -c 36; echo\"",
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            cmd.StartInfo = cmdStartInfo;
            cmd.Start();

            cmd.WaitForExit();
            var token = cmd.StandardOutput.ReadToEnd();
            // A non-zero exit or any exception returns the same fixed fallback string, which
            // getJwtToken then caches like a generated token.
            if (cmd.ExitCode != 0)
            {
                Logger.Log(Logger.MIdHelpers, Logger.Level.Info, $"Error generating token");
                return "JWT_FALLBACK_TOKEN_PLACEHOLDER_00000";
            }
            else
            {
                return token;
            }
        }
        catch (Exception error)
        {
            Logger.Log(Logger.MIdHelpers, Logger.Level.Info, $"GenerateToken error: " + error.Message);
            return "JWT_FALLBACK_TOKEN_PLACEHOLDER_00000";
        }

    }
}
