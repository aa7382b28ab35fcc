using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using LitJson;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// 存档读写：每个数据类一个 JSON 文件 Application.persistentDataPath/&lt;类名&gt;.json（LitJson）。
    /// Everything is static, so a data class needs no handler subclass:
    /// DataClassHandler&lt;GameData&gt;.Load(); DataClassHandler&lt;GameData&gt;.EnableAutoSave();
    /// A subclass (GameInfoMgr) calls the same two from its constructor.
    /// </summary>
    public class DataClassHandler<T> where T : IDataClass, new()
    {
        /// <summary>
        /// Null until Load.
        /// </summary>
        public static T data;

        /// <summary>
        /// The change count of data's recorder at the last save; -1 when not saved since Load.
        /// </summary>
        private static int m_SavedChangeCount = -1;
        private static int m_AutoSaveTimerID = -1;

        protected DataClassHandler()
        {

        }

        private static string filePath
        {
            get { return Path.Combine(Application.persistentDataPath, typeof(T).Name + ".json"); }
        }

        /// <summary>
        /// Reads the saved file. With no file, or one that cannot be read, starts a new save:
        /// data = new T(), then InitWithEmptyData. data is set before either init runs, since
        /// the game's init code reads it. OnDataLoadFinish runs in both cases.
        /// </summary>
        public static void Load()
        {
            RegisterExporters(typeof(T), new HashSet<Type>());
            m_SavedChangeCount = -1;
            data = null;
            string path = filePath;
            if (File.Exists(path))
            {
                try
                {
                    data = JsonMapper.ToObject<T>(File.ReadAllText(path));
                }
                catch (Exception e)
                {
                    Log.e(string.Format("Load {0} failed, starting a new save: {1}", path, e.Message));
                    data = null;
                }
            }

            if (data == null)
            {
                data = new T();
                data.InitWithEmptyData();
            }
            data.OnDataLoadFinish();
        }

        /// <summary>
        /// Saves once a real second when data changed since the last save (or was never saved
        /// since Load), and at once when the application pauses or quits (sent by Timer).
        /// </summary>
        public static void EnableAutoSave()
        {
            Timer timer = TMonoSingleton<Timer>.S;
            timer.Cancel(m_AutoSaveTimerID);
            m_AutoSaveTimerID = timer.Post2Really(OnAutoSaveTick, 1, -1);
            TSingleton<EventSystem>.S.Register(EngineEventID.OnApplicationPauseChange, OnApplicationEvent);
            TSingleton<EventSystem>.S.Register(EngineEventID.OnApplicationQuit, OnApplicationEvent);
        }

        /// <summary>
        /// Writes data to its file now.
        /// </summary>
        public static void Save()
        {
            if (data == null)
            {
                return;
            }
            m_SavedChangeCount = data.GetChangeCount();
            File.WriteAllText(filePath, JsonMapper.ToJson(data));
        }

        private static void SaveIfDirty()
        {
            if (data != null && data.GetChangeCount() != m_SavedChangeCount)
            {
                Save();
            }
        }

        private static void OnAutoSaveTick(int count)
        {
            SaveIfDirty();
        }

        private static void OnApplicationEvent(int key, params object[] param)
        {
            if (key == (int)EngineEventID.OnApplicationPauseChange && !(bool)param[0])
            {
                return;
            }
            SaveIfDirty();
        }

        /// <summary>
        /// LitJson writes public static fields and properties as well (the data classes' static
        /// "data", TaskInfo's constants), which loops or cannot be read back. So every class or
        /// struct of this assembly reachable from T through public fields is written as its public
        /// instance fields only: those are the saved state.
        /// </summary>
        private static void RegisterExporters(Type type, HashSet<Type> done)
        {
            if (type.IsArray)
            {
                RegisterExporters(type.GetElementType(), done);
                return;
            }
            if (type.IsGenericType)
            {
                foreach (Type arg in type.GetGenericArguments())
                {
                    RegisterExporters(arg, done);
                }
            }
            if (type.Assembly != typeof(T).Assembly || type.IsPrimitive || type.IsEnum || !done.Add(type))
            {
                return;
            }

            typeof(DataClassHandler<T>).GetMethod("RegisterExporter", BindingFlags.NonPublic | BindingFlags.Static)
                .MakeGenericMethod(type).Invoke(null, null);
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                RegisterExporters(field.FieldType, done);
            }
        }

        private static void RegisterExporter<TValue>()
        {
            JsonMapper.RegisterExporter<TValue>(WritePublicFields);
        }

        private static void WritePublicFields<TValue>(TValue obj, JsonWriter writer)
        {
            writer.WriteObjectStart();
            foreach (FieldInfo field in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                writer.WritePropertyName(field.Name);
                JsonMapper.ToJson(field.GetValue(obj), writer);
            }
            writer.WriteObjectEnd();
        }
    }
}
