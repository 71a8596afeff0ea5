/*
 * Keeps a keyed save store in memory and copies the fields of registered ISavable objects into and
 * out of it. Initialize fills the store through CheckData, loads every registered savable, and
 * then starts a loop that saves all of them every 90 seconds, but only while the hibritSave flag
 * is set. Going to the background also saves all savables. Set, Save and SaveDefaults each rewrite
 * the whole store to one text file: the data is serialized to binary and then Base64-encoded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System.Linq;
using System.Reflection;
using Sirenix.Serialization;

namespace LanroTra.Systems.Save
{
    [DefaultExecutionOrder(-9999)]
    [DisallowMultipleComponent]
    public partial class SaveSystem : BaseSystem<SaveSystem>
    {
        #region Private Variables

        /// <summary>
        /// Seconds between passes of HibritSaveCoroutine. A pass does nothing unless hibritSave is
        /// set.
        /// </summary>
        private const int HIBRIT_SAVE_DURATION = 90;
        /// <summary>
        /// Static, so one registry is shared by the class. LoadAll and SaveAll walk a snapshot of
        /// it.
        /// </summary>
        private static List<ISavable> savables { get; set; } = new List<ISavable>();

        /// <summary>
        /// Replaced whole by Read. Every key that Get, Set, Load and Save use lives in this one
        /// object.
        /// </summary>
        [SerializeField, HideInInspector] private SaveData saveData;
        /// <summary>
        /// While true, Set and Save skip their unchanged-value check and always store the value.
        /// </summary>
        private bool isFirstRun;
        /// <summary>
        /// Read and cleared by HibritSaveCoroutine after it runs SaveAll, so each raised flag
        /// causes at most one timed save.
        /// </summary>
        private bool hibritSave;
        private Coroutine hibritSaveCoroutine;

        #endregion

        #region Properties

        private static string SavePath => Application.persistentDataPath;

        private static string SaveFileNameWithExtention => "SaveDataBits.txt";

        /// <summary>
        /// For example: persistentDataPath + "/SaveDataBits.txt", the single file that Write
        /// overwrites and DeleteSave removes.
        /// </summary>
        private static string SaveFullPath => SavePath + "/" + SaveFileNameWithExtention;

        /// <summary>
        /// The PlayerPrefs key that HasBackup checks and DeleteBackup removes.
        /// </summary>
        private static string SavePrefsBackupKey => "SAVEDATAPREFSBACKUP";

        private DataFormat DataFormat => DataFormat.Binary;

        #endregion

        #region Public Functions

        /// <summary>
        /// Read must run before LoadAll so that savables receive the loaded values. The timed-save
        /// loop starts last.
        /// </summary>
        public override void Initialize()
        {
            DontDestroyOnLoad(gameObject);
            Read();
            LoadAll();
            Debug.Log("SaveSystem Initialized");
            StartHibritSaveCoroutine();
        }

        private void StartHibritSaveCoroutine()
        {
            hibritSaveCoroutine = StartCoroutine(HibritSaveCoroutine());
        }

        /// <summary>
        /// Never exits on its own. It runs until Unity stops it, for example when the object is
        /// destroyed or deactivated.
        /// </summary>
        private IEnumerator HibritSaveCoroutine()
        {
            while (true)
            {
                yield return new WaitForSeconds(HIBRIT_SAVE_DURATION);
                if (hibritSave)
                {
                    SaveAll();
                    hibritSave = false;
                }
            }
        }

        /// <summary>
        /// Unity passes true when the app is paused or sent to the background, which is the last
        /// reliable point to persist data on platforms that may kill a paused app.
        /// </summary>
        private void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus)
            {
                SaveAll();
            }
        }

        /// <summary>
        /// loads saved data from memory.
        /// </summary>
        public void Read()
        {
            saveData = CheckData();
        }

        /// <summary>
        /// serialize save data & save as a file.
        /// </summary>
        public void Write()
        {
            byte[] saveBytesNonEncrypted = SerializationUtility.SerializeValue(saveData, DataFormat);
            // Base64 turns the binary bytes into text so that WriteAllText can store them.
            var text = Convert.ToBase64String(saveBytesNonEncrypted);
            if (!Directory.Exists(SavePath))
            {
                Directory.CreateDirectory(SavePath);
            }

            // Overwrites the whole file with the full store on every call.
            File.WriteAllText(SaveFullPath, text);
            Debug.Log("Save written to => " + SaveFullPath);
        }

        /// <summary>
        /// Set a value by key, and saves it to storage
        /// </summary>
        public void Set<T>(string key, T value)
        {
            // When isFirstRun is true, this check is skipped and the value is always stored and
            // written.
            if (!isFirstRun && saveData.Equals(SerializationUtility.SerializeValue(value, DataFormat)))
            {
                return;
            }

            saveData.SetValue(key, value);
            Write();
        }

        /// <summary>
        /// Stores the value only when the current value equals default(T). For an int key, a stored
        /// 0 counts as unset and is overwritten, just like a missing key.
        /// </summary>
        public void SetDefault<T>(string key, T value)
        {
            if (EqualityComparer<T>.Default.Equals(saveData.GetValue<T>(key), default))
            {
                Set(key, value);
            }
        }

        /// <summary>
        /// Gets a value by a key
        /// </summary>
        public T Get<T>(string key, T defaultValue = default)
        {
            return saveData.GetValue<T>(key, defaultValue);
        }

        /// <summary>
        /// Attempts to load a savable object with data from the already loaded saved data.
        /// </summary>
        public void Load<T>(T target) where T : ISavable
        {
            // Fields marked [SavedAs], public or not, are loaded; properties are not.
            foreach (FieldInfo field in SavedFields(target))
            {
                // The field's current value is passed as the fallback for Get, and the result is
                // written back into the field.
                object loadedValue = Get(SaveKey(field), field.GetValue(target));
                field.SetValue(target, loadedValue);
            }
        }

        /// <summary>
        /// Saves a savable object to the storage
        /// </summary>
        public void Save<T>(T source) where T : ISavable
        {
            foreach (FieldInfo field in SavedFields(source))
            {
                // When isFirstRun is true, every field is stored regardless of its earlier value.
                if (!isFirstRun &&
                    saveData.GetValue(SaveKey(field))?.Equals(SerializationUtility.SerializeValue(field.GetValue(source),
                        DataFormat)) == true)
                {
                    continue;
                }

                // Keys are the [SavedAs] key, else the field name, so renaming an unkeyed field
                // leaves its earlier saved value under the old name.
                saveData.SetValue(SaveKey(field), field.GetValue(source));
                Debug.Log(field.Name + " Save!");
            }

            // Writes once per Save call, after all fields, whereas Set writes once per key.
            Write();
        }

        /// <summary>
        /// Copies a field into the store when its key reads back null, leaving existing values
        /// alone, and writes the file even if nothing changed.
        /// </summary>
        public void SaveDefaults<T>(T source) where T : ISavable
        {
            foreach (FieldInfo field in SavedFields(source))
            {
                object value = saveData.GetValue(SaveKey(field));
                if (value == null || value.Equals(default))
                {
                    saveData.SetValue(SaveKey(field), field.GetValue(source));
                }
            }

            Write();
        }

        #endregion

        #region Static Functions

        /// <summary>
        /// Checks only the save file, not the PlayerPrefs backup.
        /// </summary>
        public static bool HasSave()
        {
            return File.Exists(SaveFullPath);
        }

        public static bool HasBackup()
        {
            return PlayerPrefs.HasKey(SavePrefsBackupKey);
        }

        /// <summary>
        /// Does nothing if there is no file. The in-memory saveData is left untouched.
        /// </summary>
        public static void DeleteSave()
        {
            if (!File.Exists(SaveFullPath))
            {
                return;
            }

            File.Delete(SaveFullPath);
        }

        public static void DeleteBackup()
        {
            PlayerPrefs.DeleteKey(SavePrefsBackupKey);
        }

        #endregion

        public void LoadAll()
        {
            if (savables == null)
                savables = new List<ISavable>();

            // ToList takes a snapshot, so PostLoad can add or remove savables without breaking the
            // loop. Each savable is loaded and then gets PostLoad before the next one starts.
            foreach (ISavable savable in savables.ToList())
            {
                Load(savable);
                savable.PostLoad();
            }
        }

        public void SaveAll()
        {
            foreach (ISavable savable in savables.ToList())
            {
                // PreSave runs first so that the savable can refresh its fields. Because each Save
                // call writes the file, N savables cause N writes.
                savable.PreSave();
                Save(savable);
            }
        }
    }
}
