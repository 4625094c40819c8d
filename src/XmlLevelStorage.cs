/*
 * Stores challenge levels as XML. SerializeToXML writes a ChallengeLevelCollection to an XML file
 * under Resources/ChallengeMode. EncryptLevelFile must run after it: it encrypts that file into a
 * Base64 .dat file beside it. DeserializeXML reads levels back from the serializedLevelsDB
 * TextAsset. Encrypt and Decrypt share a key, ECB mode and PKCS7 padding, so output from one
 * round-trips through the other.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using System.Security.Cryptography;


public class XmlLevelStorage : MonoBehaviour
{
    public TextAsset serializedLevelsDB;

    #region Serialize and Deserialize

    public void SerializeToXML(ChallengeLevelCollection storedData)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(ChallengeLevelCollection));
        // StreamWriter overwrites any existing file at this path.
        TextWriter writer = new StreamWriter(Application.dataPath + "/Resources/ChallengeMode/SerializedLevelsDB.xml");
        serializer.Serialize(writer, storedData);
        writer.Close();
    }

    public void EncryptLevelFile()
    {
        // With OpenOrCreate, a missing XML file is created empty. The empty string then encrypts
        // to one 16-byte padding block, which is 24 Base64 characters.
        var fs = new FileStream(Application.dataPath + "/Resources/ChallengeMode/SerializedLevelsDB.xml", FileMode.OpenOrCreate);
        TextReader reader = new StreamReader(fs);

        var fileString = Encrypt(reader.ReadToEnd());

        reader.Close();

        TextWriter writer = new StreamWriter(Application.dataPath + "/Resources/ChallengeMode/SerializedLevelsDB.dat");
        writer.Write(fileString);
        writer.Close();
    }

    public ChallengeLevelCollection DeserializeXML()
    {
        try
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ChallengeLevelCollection));
            StringReader reader = new StringReader(serializedLevelsDB.text);
            XmlReaderSettings settings = new XmlReaderSettings();
            // A document with a DTD throws here; the catch logs it and returns null, so callers
            // must handle null.
            settings.ProhibitDtd = true;
            settings.XmlResolver = null;
            XmlReader xmlReader = XmlReader.Create(reader, settings);
            ChallengeLevelCollection storedData = serializer.Deserialize(xmlReader) as ChallengeLevelCollection;
            xmlReader.Close();
            reader.Close();
            return storedData;
        }
        catch (System.Exception e)
        {
            Debug.LogError("Couldn't load levels. Error: " + e);
            return null;
        }
    }

    #endregion

    static string Encrypt(string toEncrypt)
    {
        // The key is the UTF-8 bytes of this literal, and Decrypt must build exactly the same
        // bytes.
        byte[] keyArray = UTF8Encoding.UTF8.GetBytes("REPLACE_WITH_32_CHARACTER_KEY_00");
        byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);

        var rDel = new RijndaelManaged();
        rDel.Key = keyArray;
        rDel.Mode = CipherMode.ECB;
        rDel.Padding = PaddingMode.PKCS7;

        ICryptoTransform cTransform = rDel.CreateEncryptor();

        // The whole input is encrypted in one call, and PKCS7 pads it to a 16-byte multiple: 20
        // bytes become 32, which encode to 44 Base64 characters.
        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
        
        return Convert.ToBase64String(resultArray, 0, resultArray.Length);
    }

    public string Decrypt(string toDecrypt)
    {
        byte[] keyArray = UTF8Encoding.UTF8.GetBytes("REPLACE_WITH_32_CHARACTER_KEY_00");
        byte[] toDecryptArray = Convert.FromBase64String(toDecrypt);

        var rDel = new RijndaelManaged();
        rDel.Key = keyArray;
        rDel.Mode = CipherMode.ECB;
        rDel.Padding = PaddingMode.PKCS7;

        ICryptoTransform cTransform = rDel.CreateDecryptor();

        // Invalid Base64 throws FormatException earlier, and a wrong key or damaged data fails the
        // padding check here with a CryptographicException.
        byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);

        return UTF8Encoding.UTF8.GetString(resultArray);
    }
}
