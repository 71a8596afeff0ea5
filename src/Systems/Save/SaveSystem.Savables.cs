using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sirenix.Serialization;
using System.Reflection;
using UnityEngine;

namespace LanroTra.Systems.Save
{
    public partial class SaveSystem
    {
        private const BindingFlags SavedFieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private bool isRead;

        /// <summary>
        /// Registers a savable; once the save file is read, its saved fields are loaded at once.
        /// </summary>
        public static void Add(ISavable savable)
        {
            if (savables.Contains(savable))
                return;
            savables.Add(savable);

            SaveSystem saveSystem = Gybe.GetSystem<SaveSystem>();
            if (saveSystem != null && saveSystem.isRead)
            {
                saveSystem.Load(savable);
                savable.PostLoad();
            }
        }

        public static void Remove(ISavable savable)
        {
            savables.Remove(savable);
        }

        /// <summary>
        /// The fields marked [SavedAs], public or not, that are not marked [NonSaved].
        /// </summary>
        private static IEnumerable<FieldInfo> SavedFields(ISavable savable)
        {
            return savable.GetType()
                .GetFields(SavedFieldFlags)
                .Where(fieldInfo => fieldInfo.GetCustomAttribute<SavedAsAttribute>() != null &&
                                    fieldInfo.GetCustomAttribute<NonSavedAttribute>() == null);
        }

        private static string SaveKey(FieldInfo field)
        {
            return field.GetCustomAttribute<SavedAsAttribute>()?.Key ?? field.Name;
        }

        /// <summary>
        /// The save file decoded, or empty data when there is none or it cannot be read.
        /// </summary>
        private SaveData CheckData()
        {
            isRead = true;
            if (!HasSave())
            {
                isFirstRun = true;
                return new SaveData();
            }

            try
            {
                byte[] bytes = Convert.FromBase64String(File.ReadAllText(SaveFullPath));
                return SerializationUtility.DeserializeValue<SaveData>(bytes, DataFormat) ?? new SaveData();
            }
            catch (Exception exception)
            {
                Debug.LogError("Save file could not be read: " + exception.Message);
                isFirstRun = true;
                return new SaveData();
            }
        }
    }
}
