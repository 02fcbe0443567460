using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Encrypts stored keys with the master password: AES-256-CBC, key and IV from PBKDF2 (HMAC-SHA1)
/// over a random 8-byte salt, written as Base64 of "Salted__" + salt + ciphertext, the format of
/// "openssl enc -aes-256-cbc -pbkdf2 -md sha1 -base64 -A". Key versions 3 and lower use 1000
/// iterations, version 4 uses 10000.
/// </summary>
public static class Crypto
{
    private static readonly byte[] Magic = Encoding.ASCII.GetBytes("Salted__");

    public static string Encrypt(string plain, string password, int version)
    {
        if (string.IsNullOrEmpty(plain))
        {
            return plain;
        }

        byte[] salt = new byte[8];
        using (RandomNumberGenerator random = RandomNumberGenerator.Create())
        {
            random.GetBytes(salt);
        }

        byte[] cipher;
        using (Aes aes = CreateAes(password, salt, version))
        using (ICryptoTransform encryptor = aes.CreateEncryptor())
        {
            byte[] data = Encoding.UTF8.GetBytes(plain);
            cipher = encryptor.TransformFinalBlock(data, 0, data.Length);
        }

        byte[] result = new byte[16 + cipher.Length];
        Buffer.BlockCopy(Magic, 0, result, 0, 8);
        Buffer.BlockCopy(salt, 0, result, 8, 8);
        Buffer.BlockCopy(cipher, 0, result, 16, cipher.Length);
        return Convert.ToBase64String(result);
    }

    /// <summary>
    /// A wrong password or damaged data gives null, which the caller reads as missing keys.
    /// </summary>
    public static string Decrypt(string cipher, string password, int version)
    {
        if (string.IsNullOrEmpty(cipher))
        {
            return null;
        }

        try
        {
            byte[] data = Convert.FromBase64String(cipher);
            if (data.Length < 16)
            {
                return null;
            }

            byte[] salt = new byte[8];
            Buffer.BlockCopy(data, 8, salt, 0, 8);
            using (Aes aes = CreateAes(password, salt, version))
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
            {
                // Strict UTF-8: a wrong password that happens to give valid padding almost always
                // gives invalid text, and is caught below.
                return new UTF8Encoding(false, true).GetString(decryptor.TransformFinalBlock(data, 16, data.Length - 16));
            }
        }
        catch (CryptographicException)
        {
            return null;
        }
        catch (FormatException)
        {
            return null;
        }
        catch (DecoderFallbackException)
        {
            return null;
        }
    }

    private static Aes CreateAes(string password, byte[] salt, int version)
    {
        // OpenSSL takes the key and then the IV from one PBKDF2 output of 48 bytes.
        byte[] keyAndIv;
        using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, salt, version <= 3 ? 1000 : 10000))
        {
            keyAndIv = pbkdf2.GetBytes(48);
        }

        byte[] key = new byte[32];
        byte[] iv = new byte[16];
        Buffer.BlockCopy(keyAndIv, 0, key, 0, 32);
        Buffer.BlockCopy(keyAndIv, 32, iv, 0, 16);

        Aes aes = Aes.Create();
        aes.Mode = CipherMode.CBC;
        aes.Padding = PaddingMode.PKCS7;
        aes.Key = key;
        aes.IV = iv;
        return aes;
    }
}
