/*
 * Encrypts and decrypts strings with Rijndael in CBC mode with PKCS7 padding, using a key and IV
 * built from fixed UTF-8 strings, so EncryptIt output decrypts only through DecryptIt with the
 * same constants. EncryptIt returns Base64 ciphertext; DecryptIt expects that form.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

public static class Encrypter
{
    public static string EncryptIt(string s)
    {
        Encoding encod  = Encoding.UTF8;
        // The key's byte length sets the key size and must be 16, 24 or 32; the IV must be 16
        // bytes for the default 128-bit block.
        byte[]   chave  = encod.GetBytes("KEY_PLACEHOLDER_24_BYTES");
        byte[]   iv     = encod.GetBytes("IV_PLACEHOLDER16");
        String   resultado;

        RijndaelManaged aes = new RijndaelManaged();
        aes.Mode = CipherMode.CBC;
        aes.Padding = PaddingMode.PKCS7;

        using (MemoryStream stream = new MemoryStream())
        {
            using (ICryptoTransform tr = aes.CreateEncryptor(chave, iv))
                using (CryptoStream cStream = new CryptoStream(stream, tr, CryptoStreamMode.Write))
                {
                    // Disposing the writer flushes it and closes the CryptoStream, which writes
                    // the final padded block before ToArray reads the buffer.
                    using (StreamWriter sw = new StreamWriter(cStream))
                    {
                        sw.Write(s);
                    }
                }
            resultado = Convert.ToBase64String(stream.ToArray());
        }

        aes.Clear();
        return resultado;
    }
    public static string DecryptIt(string s)
    {
        Encoding encod  = Encoding.UTF8;
        byte[]   chave  = encod.GetBytes("KEY_PLACEHOLDER_24_BYTES");
        byte[]   iv     = encod.GetBytes("IV_PLACEHOLDER16");
        String   resultado;

        RijndaelManaged aes = new RijndaelManaged();
        aes.Mode = CipherMode.CBC;
        aes.Padding = PaddingMode.PKCS7;

        // Invalid Base64 throws FormatException here; a wrong key or damaged data usually fails
        // during ReadToEnd with CryptographicException.
        using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(s)))
        {
            using (ICryptoTransform tr = aes.CreateDecryptor(chave, iv))
                using (CryptoStream cStream = new CryptoStream(stream, tr, CryptoStreamMode.Read))
                {
                    using (StreamReader sr = new StreamReader(cStream))
                    {
                        resultado = sr.ReadToEnd();
                    }
                }
        }

        aes.Clear();
        return resultado;
    }
}
