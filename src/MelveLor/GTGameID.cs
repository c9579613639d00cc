/*
 * Loads the game ID and the two app IDs from a binary-serialized TextAsset named MelveLorSetting
 * under Resources. The constructor is private, so callers get instances only through LoadSetting.
 * A nested binder restricts deserialization to this single type.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace MelveLor {
    [Serializable]
    public class GTGameID {
        [SerializeField]
        public string GameID;
        [SerializeField]
        public string iOS_AppID;
        [SerializeField]
        public string android_AppID;
        private GTGameID ()  {}
        public static GTGameID LoadSetting() {
            GTGameID setting = null;
            TextAsset asset = Resources.Load<TextAsset> ("MelveLorSetting");
            // With no asset, the result is an instance whose three fields are all null.
            if (null == asset) {
                return new GTGameID();
            }

            try {
                // An empty asset likewise gives a blank instance.
                if (asset.bytes.Length == 0){ return new GTGameID();}  
                else {
                    Stream stream = new MemoryStream(asset.bytes); 
                    try {
                        BinaryFormatter binaryFormatter = new BinaryFormatter();  
                        binaryFormatter.Binder = new SettingBinder();
                        // A SerializationException leaves setting null, so LoadSetting returns
                        // null here, unlike the missing or empty cases. That includes the
                        // exception the binder throws for any other type.
                        setting = (GTGameID)binaryFormatter.Deserialize(stream);  
                    }catch (System.Runtime.Serialization.SerializationException){
                    }finally{
                        // Closed in finally so the stream is released whether or not
                        // deserialization succeeds.
                        stream.Close (); 
                    }
                }
            }
            catch (FileNotFoundException) {
                setting = new GTGameID();
            }

            return setting;
        }

        private sealed class SettingBinder : SerializationBinder {
            public override Type BindToType(string assemblyName, string typeName) {
                // Only an exact full type name is accepted, and the assembly name is ignored.
                if (typeName == typeof(GTGameID).FullName) {
                    return typeof(GTGameID);
                }
                throw new SerializationException("Unexpected type: " + typeName);
            }
        }
    }
}
