using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using UnityEngine;

/// <summary>
/// The saved records and their files under Application.persistentDataPath. A file holds the AES
/// initialization vector followed by the encrypted BinaryFormatter stream of one record.
/// </summary>
public static class SaveAndLoad
{
    public static GStateData gStateDataHard3 = new GStateData();
    public static GStateData gStateDataHard4 = new GStateData();
    public static GStateData gStateDataHard5 = new GStateData();
    public static GStateData gStateDataHard6 = new GStateData();
    public static GStateData gStateDataHard7 = new GStateData();
    public static AchievementData achievementDataEncrypt = new AchievementData();

    // 32 bytes, so AES-256.
    private const string EncryptionKey = "c0l0urBl0ck5-5ave-Key-2f9A61e7Qx";

    /// <summary>
    /// Leaves data as it is when the file doesn't exist. A file that can't be decrypted or
    /// deserialized as T throws.
    /// </summary>
    public static void LoadEncrypted<T>(ref T data, string fileName)
    {
        string path = Path.Combine(Application.persistentDataPath, fileName);
        if (!File.Exists(path))
        {
            return;
        }

        using (FileStream file = File.OpenRead(path))
        using (Aes aes = CreateAes())
        {
            byte[] iv = new byte[aes.BlockSize / 8];
            file.ReadExactly(iv);
            aes.IV = iv;
            using (CryptoStream crypto = new CryptoStream(file, aes.CreateDecryptor(), CryptoStreamMode.Read))
            {
                data = (T)new BinaryFormatter().Deserialize(crypto);
            }
        }
    }

    public static void SaveEncrypted<T>(ref T data, string fileName)
    {
        string path = Path.Combine(Application.persistentDataPath, fileName);
        using (FileStream file = File.Create(path))
        using (Aes aes = CreateAes())
        {
            file.Write(aes.IV);
            using (CryptoStream crypto = new CryptoStream(file, aes.CreateEncryptor(), CryptoStreamMode.Write))
            {
                new BinaryFormatter().Serialize(crypto, data);
            }
        }
    }

    public static void ResetGameStateData(ref GStateData data)
    {
        data = new GStateData();
    }

    public static void ResetAchievementData(ref AchievementData data)
    {
        data = new AchievementData();
    }

    // A new random IV for every Aes instance; loading replaces it with the one in the file.
    private static Aes CreateAes()
    {
        Aes aes = Aes.Create();
        aes.Key = System.Text.Encoding.ASCII.GetBytes(EncryptionKey);
        return aes;
    }
}
