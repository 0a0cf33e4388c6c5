using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

// BinaryFormatter is obsolete on .NET; the package System.Runtime.Serialization.Formatters brings it back.
#pragma warning disable SYSLIB0011

namespace Zenvitia.Cinquillo
{
    /// <summary>
    /// Writes and reads whole [Serializable] objects as files in Application.persistentDataPath.
    /// </summary>
    public static class Persistence
    {
        #region Methods

        public static bool SaveToDisk(object data, string fileName)
        {
            //Guarda el objeto en un archivo
            try
            {
                using (FileStream file = File.Create(Path.Combine(Application.persistentDataPath, fileName)))
                {
                    new BinaryFormatter().Serialize(file, data);
                }
                return true;
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns null when the file does not exist or can't be read.
        /// </summary>
        public static object LoadFromDisk(string fileName)
        {
            //Carga el objeto de un archivo
            string path = Path.Combine(Application.persistentDataPath, fileName);
            if (!File.Exists(path))
                return null;

            try
            {
                using (FileStream file = File.OpenRead(path))
                {
                    return new BinaryFormatter().Deserialize(file);
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
                return null;
            }
        }

        #endregion
    }
}
