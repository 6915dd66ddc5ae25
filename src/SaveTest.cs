/*
 * Keeps one SaveDataTest instance and stores it as DES-encrypted XML in the app's persistent data
 * folder. Awake must run first, because it builds the cipher and the file path that both saving
 * and loading use. FileLoad decrypts the file into strData. It then either deserializes that text
 * into myGameData or, when there is no file yet, writes the current data out. GameInfoFileSave
 * serializes myGameData to an XML string, and DataSave parses that string back into a fresh object
 * before encrypting it to disk.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using System;
using System.Runtime.Serialization.Formatters.Binary;

public class SaveTest : Singleton<SaveTest>{

	private string _FileLocation, _FileName;
	private string strData;
	private DESCryptoServiceProvider mCryptoProvider;
	private readonly string SECRET_KEY = "CHANGEME";
	private SaveDataTest myGameData = new SaveDataTest ();

    public void Awake(){

        mCryptoProvider = new DESCryptoServiceProvider();
        // DESCryptoServiceProvider accepts only an 8-byte key and IV, so the constant must encode
        // to exactly eight ASCII bytes or these setters throw.
        mCryptoProvider.Key = Encoding.ASCII.GetBytes(SECRET_KEY);
        mCryptoProvider.IV = Encoding.ASCII.GetBytes(SECRET_KEY);

        _FileLocation = Application.persistentDataPath;
        _FileName = "/InnovatorTest";
    }

    public void GameInfoFileSave(){

        strData = SerializeObject(myGameData);
        DataSave();
	}

    public bool FileLoad(){

        // A missing file comes back as an empty string and a failed read comes back as null; the
        // code below handles the two cases differently.
        strData = LoadXmlFromEncryptFile(_FileLocation + "//" + _FileName, mCryptoProvider);

        if (strData == null) {

            return false;
        }

        if (strData == "") {

            // There is no save yet, so the current in-memory data is written to give the next load
            // a file.
            GameInfoFileSave();
        } else {

            myGameData = (SaveDataTest)DeserializeObject (strData);

        }

		return true;
	}

    private void DataSave() {

        // Rebuilds myGameData from the string just serialized, so the object written to disk is a
        // copy parsed from that XML.
        myGameData = (SaveDataTest)DeserializeObject(strData);

        SerializeEncryptObject(_FileLocation + "//" + _FileName, myGameData, typeof(SaveDataTest), mCryptoProvider);
    }

	private static void SerializeEncryptObject(string path, object obj, Type type, SymmetricAlgorithm key){

		// FileMode.Create truncates any existing save before the encrypted bytes are written.
		using(var fs = File.Open(path, FileMode.Create, FileAccess.Write, FileShare.None)){

			using(var cs = new CryptoStream(fs, key.CreateEncryptor(), CryptoStreamMode.Write)){

				using (var writer = new StreamWriter (cs, Encoding.UTF8)) {

					try{

                        XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                        // Mapping the empty prefix to the empty namespace stops XmlSerializer from
                        // adding its default xsi and xsd declarations to the root element.
                        ns.Add("", "");

                        XmlSerializer serializer = new XmlSerializer(type);
                        serializer.Serialize(writer, obj, ns);
                    }catch(Exception e){

						// Serialization errors are only logged and not rethrown, so the caller
						// gets no signal that the write failed.
						_Debug.LogWarning(e.ToString());
					}finally{

						writer.Close();
						cs.Close();
						fs.Close();
					}
				}
			}
		}
	}

    private static string LoadXmlFromEncryptFile(string _filePath, SymmetricAlgorithm key) {

        if (!File.Exists(_filePath))
        {
            // An empty string, not null, signals that there is no save file yet.
            return "";
        }

        using (var fs = File.Open(_filePath, FileMode.Open))
        {

            using (var cs = new CryptoStream(fs, key.CreateDecryptor(), CryptoStreamMode.Read))
            {

                using (var reader = new StreamReader(cs, Encoding.UTF8))
                {

                    try
                    {
                        // The result is computed before the finally block runs, so closing the
                        // streams does not change the returned text.
                        return reader.ReadToEnd();
                    }
                    catch (Exception e)
                    {

                        _Debug.LogWarning(e.ToString());
                    }
                    finally
                    {

                        reader.Close();
                        cs.Close();
                        fs.Close();
                    }
                    // Reached only when reading or decrypting threw inside the try block.
                    return null;
                }
            }
        }
    }

    private string SerializeObject(object pObject){

		string XmlizedString = null;
		MemoryStream memoryStream = new MemoryStream();
		XmlSerializer xs = null;

        xs = new XmlSerializer(typeof(SaveDataTest));

        XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
		xs.Serialize (xmlTextWriter, pObject);
		memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
		// ToArray copies the whole buffer regardless of the stream's position, so no rewind is
		// needed after writing.
		XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
		return XmlizedString;
	}

	private object DeserializeObject(string pXmlizedString){

		XmlSerializer xs = null;

        xs = new XmlSerializer(typeof(SaveDataTest));

        // The string is turned back into UTF-8 bytes because XmlSerializer reads from a stream
        // here.
        MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
		return xs.Deserialize(memoryStream);
	}

	private string UTF8ByteArrayToString(byte[] characters){

		UTF8Encoding encoding = new UTF8Encoding();
		string constructedString = encoding.GetString(characters);
		return (constructedString);
	}

	private byte[] StringToUTF8ByteArray(string pXmlString){

		UTF8Encoding encoding = new UTF8Encoding();
		byte[] byteArray = encoding.GetBytes(pXmlString);
		return byteArray;
	}

}
