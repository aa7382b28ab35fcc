using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// A fresh data folder, scene and singletons for each test; the game started through
    /// GameplayMgr as the host starts it; "run N seconds" and "click this button".
    /// </summary>
    public class GameFixture : IDisposable
    {
        public readonly string dataDir;

        public GameFixture(bool adsReady = false)
        {
            dataDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
            Environment.SetEnvironmentVariable("ADS_READY", adsReady ? "1" : null);
            Start();
        }

        /// <summary>
        /// Builds the scene root and runs the first frame, in which GameplayMgr starts the game.
        /// </summary>
        public void Start()
        {
            FrameDriver.ResetScene();
            ResetStatics();
            new GameObject("GameplayMgr").AddComponent<GameplayMgr>();
            FrameDriver.Step(0.02f);
        }

        /// <summary>
        /// Quits (saving as a pause does) and starts again in the same data folder.
        /// </summary>
        public void Restart()
        {
            FrameDriver.SendApplicationPause(true);
            Start();
        }

        public void Run(float seconds)
        {
            FrameDriver.Run(seconds);
        }

        public GameInfo info
        {
            get { return DataClassHandler<GameInfo>.data; }
        }

        public GameData data
        {
            get { return DataClassHandler<GameData>.data; }
        }

        public AbstractPanel Panel(UIID id)
        {
            return UIMgr.S.FindPanel(id);
        }

        public T Panel<T>(UIID id) where T : AbstractPanel
        {
            return UIMgr.S.FindPanel(id) as T;
        }

        /// <summary>
        /// Finds an object by its path: the open panel's name, then the placeholder names, e.g.
        /// "HomePanel/m_TaskButton".
        /// </summary>
        public Transform Find(string path)
        {
            int cut = path.IndexOf('/');
            string root = cut < 0 ? path : path.Substring(0, cut);
            AbstractPanel panel = Panel((UIID)Enum.Parse(typeof(UIID), root));
            Assert.True(panel != null, root + " is not open");
            Transform found = cut < 0 ? panel.transform : panel.transform.Find(path.Substring(cut + 1));
            Assert.True(found != null, path + " not found");
            return found;
        }

        public T Get<T>(string path) where T : Component
        {
            return Find(path).GetComponent<T>();
        }

        public string Text(string path)
        {
            return Get<Text>(path).text;
        }

        /// <summary>
        /// Clicks as the player does, then lets one frame run.
        /// </summary>
        public void Click(string path)
        {
            Get<Button>(path).OnPointerClick(new PointerEventData());
            FrameDriver.Step(0.02f);
        }

        public void Dispose()
        {
            FrameDriver.ResetScene();
            ResetStatics();
            Environment.SetEnvironmentVariable("ADS_READY", null);
            try
            {
                Directory.Delete(dataDir, true);
            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// Drops every singleton and loaded save, so each test starts as a new process would.
        /// </summary>
        private static void ResetStatics()
        {
            Type[] generics = { typeof(TSingleton<>), typeof(TMonoSingleton<>), typeof(DataClassHandler<>) };
            foreach (Type type in typeof(GameplayMgr).Assembly.GetTypes())
            {
                for (Type t = type.BaseType; t != null; t = t.BaseType)
                {
                    if (t.IsGenericType && !t.ContainsGenericParameters && generics.Contains(t.GetGenericTypeDefinition()))
                    {
                        foreach (FieldInfo field in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                        {
                            if (!field.IsLiteral && !field.IsInitOnly)
                            {
                                field.SetValue(null, null);
                            }
                        }
                    }
                }
            }
            foreach (FieldInfo field in typeof(HedgehogTeam.EasyTouch.EasyTouch).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
            {
                if (typeof(Delegate).IsAssignableFrom(field.FieldType))
                {
                    field.SetValue(null, null);
                }
            }
        }
    }
}
