// Stand-in for the Unity engine's scenes and prefabs (stand-in-only API): a plain stand-in that lets the project's
// code run; no rendering, physics or sound. Nothing is loaded from a scene: each serialized reference is a blank
// placeholder, and the table below adds only what the reading code determines.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Placeholders
    {
        private const int k_MaxDepth = 8;
        private const int k_ArrayLength = 6;

        // Keys: "<name of the GameObject holding the component>/<field>" or "<component class name>/<field>".

        /// <summary>Array elements named by the code that reads them (their names select handlers).</summary>
        private static readonly Dictionary<string, string[]> s_ArrayNames = new Dictionary<string, string[]>
        {
            { "GamingPanel/m_BtnBottoms", new[] { "Scratch", "Lotto", "Game", "Spin" } },
            { "LeftPanel/m_Btns", new[] { "FreeTokens", "RedeemCash", "RedeemReward", "Rank", "Wheel", "Lotto", "Raffle", "Settings" } },
            { "FreeTokensPanel/m_BtnFrees", new[] { "Video", "Invite" } },
        };

        /// <summary>Components a field's placeholder carries besides the field's own type.</summary>
        private static readonly Dictionary<string, string[]> s_FieldComponents = new Dictionary<string, string[]>
        {
            { "CenterContentMgr/m_RectTrsContent", new[] { "UnityEngine.UI.HorizontalLayoutGroup" } },
            { "m_MiningListView/m_CellTemplate", new[] { "SydaTia.Game.UpgradeButton" } },
            { "m_ShopListView/m_CellTemplate", new[] { "SydaTia.Game.ShopButton" } },
            { "m_DailyListView/m_CellTemplate", new[] { "SydaTia.Game.TaskItem" } },
            { "m_AchievementListView/m_CellTemplate", new[] { "SydaTia.Game.TaskItem" } },
        };

        /// <summary>Field placeholders that hold one blank child (the code reads their first child).</summary>
        private static readonly HashSet<string> s_OneChild = new HashSet<string>
        {
            "ScratchPanel/m_ImgGuideMain",
            "ScratchPanel/m_ImgGuideBouns",
        };

        /// <summary>Field placeholders that sit in a blank container of that name (the code shows and hides their parent).</summary>
        private static readonly Dictionary<string, string> s_Containers = new Dictionary<string, string>
        {
            { "FlopStartPopPanel/m_TxtCountDownTime", "CountDown" },
        };

        /// <summary>Field placeholders that the prefab keeps hidden until the code shows them.</summary>
        private static readonly HashSet<string> s_Hidden = new HashSet<string>
        {
            "HomePanel/m_BonusButton",
        };

        /// <summary>Fields whose component goes on the placeholder of another field of the same component.</summary>
        private static readonly Dictionary<string, string> s_SharedObjects = new Dictionary<string, string>
        {
            { "ScratchPanel/m_CardController", "m_ScratchCardMain" },
            { "ScratchPanel/m_EraseProgress", "m_ScratchCardMain" },
            { "ScratchPanel/m_CardController2", "m_ScratchCardMain2" },
            { "ScratchPanel/m_EraseProgress2", "m_ScratchCardMain2" },
        };

        /// <summary>Serialized values a prefab would set on the field's component, applied before its Awake.</summary>
        private static readonly Dictionary<string, Dictionary<string, object>> s_FieldValues = new Dictionary<string, Dictionary<string, object>>
        {
            { "TurntablePanel/m_Upgradebutton", new Dictionary<string, object> { { "isTurntableUpgradeButton", true } } },
        };

        /// <summary>Components added on a component's own object when it is added (key: class full name).</summary>
        private static readonly Dictionary<string, string[]> s_Companions = new Dictionary<string, string[]>
        {
            { "SydaTia.Game.GamingBottomBtn", new[] { "UnityEngine.UI.Image", "UnityEngine.UI.Button" } },
            { "SydaTia.Game.BombItem", new[] { "UnityEngine.BoxCollider", "UnityEngine.Rigidbody" } },
            // ItemAdBig wires the Button on its own root (RectTrsSelf.GetComponent<Button>()).
            { "SydaTia.Game.ItemAdBig", new[] { "UnityEngine.UI.Button" } },
        };

        /// <summary>Child paths added under a component's object when it is added, each with its component (or none).</summary>
        private static readonly Dictionary<string, string[][]> s_CompanionChildren = new Dictionary<string, string[][]>
        {
            {
                "SydaTia.Game.SimulationMgr", new[]
                {
                    // StoneControl before PipeControl: the pipes allocate from the stone pools at start.
                    new[] { "GearControl", "SydaTia.Game.GearControl" },
                    new[] { "StoneControl", "SydaTia.Game.StoneControl" },
                    new[] { "PipeControl", "SydaTia.Game.PipeControl" },
                    new[] { "EdgeControl", "SydaTia.Game.EdgeControl" },
                    new[] { "BallControl", "SydaTia.Game.BallControl" },
                }
            },
            { "TurntablePanel", new[] { new[] { "Turntablelist/Turntable" } } },
            { "SydaTia.Game.UIClipPanel", new[] { new[] { "UIClipImage", "SydaTia.Game.UIClipImage" } } },
        };

        /// <summary>Components of the templates Resources.Load returns, where the loading code alone determines them.</summary>
        private static readonly Dictionary<string, string[]> s_Assets = new Dictionary<string, string[]>
        {
            { "Stone1", new[] { "SydaTia.Game.Stone" } },
            { "Stone2", new[] { "SydaTia.Game.Stone" } },
            { "Stone3", new[] { "SydaTia.Game.Stone" } },
            { "State2", new[] { "SydaTia.Game.Stone" } },
            { "State3", new[] { "SydaTia.Game.Stone" } },
            { "State4", new[] { "SydaTia.Game.Stone" } },
            { "Star0", new[] { "SydaTia.Game.Star" } },
            { "Star1", new[] { "SydaTia.Game.Star" } },
            { "Star2", new[] { "SydaTia.Game.Star" } },
            { "Star3", new[] { "SydaTia.Game.Star" } },
            { "Star4", new[] { "SydaTia.Game.Star" } },
            { "GoldItem", new[] { "UnityEngine.UI.Image", "UnityEngine.Rigidbody", "UnityEngine.BoxCollider" } },
            { "ItemTicketOne", new[] { "SydaTia.Game.ListItemBase" } },
            { "ItemTicketTwo", new[] { "SydaTia.Game.ListItemBase" } },
            { "ItemLotteryTicket", new[] { "SydaTia.Game.ListItemBase" } },
            { "ItemSpread", new[] { "SydaTia.Game.ListItemBase" } },
            { "ItemLuckySpin", new[] { "SydaTia.Game.ListItemBase" } },
            { "ItemGrandTotal", new[] { "SydaTia.Game.ListItemBase" } },
        };

        private static readonly Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();
        private static int s_Depth;

        /// <summary>
        /// Run by AddComponent before the component's Awake: adds its companions, then fills every null serialized
        /// field of component type (a blank child named after the field, filled the same way), GameObject (a blank
        /// child), array of those (6 children, field name + index, unless named above), Sprite or Material (a blank
        /// asset).
        /// </summary>
        public static void Fill(Component component)
        {
            if (s_Depth >= k_MaxDepth || component is Transform)
            {
                return;
            }
            s_Depth++;
            try
            {
                GameObject go = component.gameObject;
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    string[] companions;
                    if (s_Companions.TryGetValue(type.FullName, out companions))
                    {
                        foreach (string name in companions)
                        {
                            Type companion = Resolve(name);
                            if (companion != null && go.GetComponent(companion) == null)
                            {
                                go.AddComponent(companion);
                            }
                        }
                    }
                    string[][] children;
                    if (s_CompanionChildren.TryGetValue(type.FullName, out children))
                    {
                        foreach (string[] child in children)
                        {
                            Transform trs = MakePath(go.transform, child[0]);
                            Type childType = child.Length > 1 ? Resolve(child[1]) : null;
                            if (childType != null && trs.GetComponent(childType) == null)
                            {
                                trs.gameObject.AddComponent(childType);
                            }
                        }
                    }
                }
                List<FieldInfo> fields = SerializedFields(component.GetType());
                foreach (FieldInfo field in fields)
                {
                    FillField(component, field, fields);
                }
            }
            finally
            {
                s_Depth--;
            }
        }

        /// <summary>
        /// A Resources template: a GameObject carrying the components the table names, or the project component of
        /// that name (SydaTia.Game first, then the global namespace); else a blank asset (a Sprite for Load(name)).
        /// Templates are kept out of the frame loop (isAsset).
        /// </summary>
        internal static Object CreateAsset(string name, Type type)
        {
            if (type == typeof(Object) || type == typeof(GameObject))
            {
                List<Type> components = new List<Type>();
                string[] names;
                if (s_Assets.TryGetValue(name, out names))
                {
                    foreach (string typeName in names)
                    {
                        Type component = Resolve(typeName);
                        if (component != null && !component.IsAbstract)
                        {
                            components.Add(component);
                        }
                    }
                }
                else
                {
                    Type component = Resolve("SydaTia.Game." + name) ?? Resolve(name);
                    if (component != null && typeof(Component).IsAssignableFrom(component) && !component.IsAbstract)
                    {
                        components.Add(component);
                    }
                }
                if (names != null || components.Count > 0)
                {
                    GameObject go = new GameObject(name);
                    go.isAsset = true;
                    foreach (Type component in components)
                    {
                        go.AddComponent(component);
                    }
                    return go;
                }
                if (type == typeof(GameObject))
                {
                    return null;
                }
                type = typeof(Sprite);
            }
            Object asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        private static Type Resolve(string typeName)
        {
            return Type.GetType(typeName);
        }

        private static T Lookup<T>(Dictionary<string, T> table, Component owner, string field)
        {
            T value;
            if (table.TryGetValue(owner.gameObject.name + "/" + field, out value) || table.TryGetValue(owner.GetType().Name + "/" + field, out value))
            {
                return value;
            }
            return default(T);
        }

        private static bool IsPlaceholderType(Type type)
        {
            return type == typeof(GameObject) || (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.ContainsGenericParameters);
        }

        /// <summary>
        /// Public or [SerializeField] instance fields, base classes first; static, readonly and [NonSerialized] ones
        /// are not serialized.
        /// </summary>
        private static List<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> fields;
            if (!s_Fields.TryGetValue(type, out fields))
            {
                fields = new List<FieldInfo>();
                for (Type t = type; t != typeof(Component); t = t.BaseType)
                {
                    List<FieldInfo> declared = new List<FieldInfo>();
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute), false) && (field.IsPublic || field.IsDefined(typeof(SerializeField), false)))
                        {
                            declared.Add(field);
                        }
                    }
                    fields.InsertRange(0, declared);
                }
                s_Fields[type] = fields;
            }
            return fields;
        }

        private static void FillField(Component component, FieldInfo field, List<FieldInfo> fields)
        {
            object current = field.GetValue(component);
            if (current != null && !(current is Array && ((Array)current).Length == 0))
            {
                return;
            }
            string sharedWith = Lookup(s_SharedObjects, component, field.Name);
            if (sharedWith != null)
            {
                // Filling the host field puts this field's component on the same object.
                FieldInfo host = fields.Find(f => f.Name == sharedWith);
                if (host != null)
                {
                    FillField(component, host, fields);
                }
                return;
            }
            Type type = field.FieldType;
            object value = null;
            if (IsPlaceholderType(type))
            {
                value = NewChild(component, field, field.Name, type, fields);
            }
            else if (type.IsArray && IsPlaceholderType(type.GetElementType()))
            {
                string[] names = Lookup(s_ArrayNames, component, field.Name);
                if (names == null)
                {
                    names = new string[k_ArrayLength];
                    for (int i = 0; i < names.Length; i++)
                    {
                        names[i] = field.Name + i;
                    }
                }
                Array array = Array.CreateInstance(type.GetElementType(), names.Length);
                for (int i = 0; i < names.Length; i++)
                {
                    array.SetValue(NewChild(component, null, names[i], type.GetElementType(), fields), i);
                }
                value = array;
            }
            else if (type == typeof(Sprite) || type == typeof(Material))
            {
                Object asset = (Object)Activator.CreateInstance(type, true);
                asset.name = field.Name;
                value = asset;
            }
            if (value != null)
            {
                field.SetValue(component, value);
            }
        }

        /// <summary>
        /// A child named after the field carrying the field's component (filled the same way) and what the table adds.
        /// It is built inactive and activated once complete, so its Awake sees the whole placeholder.
        /// </summary>
        private static object NewChild(Component owner, FieldInfo field, string name, Type type, List<FieldInfo> fields)
        {
            string container = field != null ? Lookup(s_Containers, owner, field.Name) : null;
            GameObject go = new GameObject(name, false, container != null ? MakePath(owner.transform, container) : owner.transform);
            object value = type == typeof(GameObject) ? (object)go : go.AddComponent(type);
            if (field != null)
            {
                string[] extras = Lookup(s_FieldComponents, owner, field.Name);
                if (extras != null)
                {
                    foreach (string typeName in extras)
                    {
                        Type extra = Resolve(typeName);
                        if (extra != null && go.GetComponent(extra) == null)
                        {
                            go.AddComponent(extra);
                        }
                    }
                }
                if (s_OneChild.Contains(owner.gameObject.name + "/" + field.Name))
                {
                    new GameObject(name + "0", true, go.transform);
                }
                Dictionary<string, object> values = Lookup(s_FieldValues, owner, field.Name);
                if (values != null)
                {
                    foreach (KeyValuePair<string, object> pair in values)
                    {
                        value.GetType().GetField(pair.Key).SetValue(value, pair.Value);
                    }
                }
                foreach (FieldInfo other in fields)
                {
                    if (Lookup(s_SharedObjects, owner, other.Name) == field.Name && other.GetValue(owner) == null)
                    {
                        other.SetValue(owner, go.GetComponent(other.FieldType) ?? go.AddComponent(other.FieldType));
                    }
                }
            }
            int depth = s_Depth;
            s_Depth = 0;
            go.SetActive(field == null || !s_Hidden.Contains(owner.gameObject.name + "/" + field.Name));
            s_Depth = depth;
            return value;
        }

        private static Transform MakePath(Transform root, string path)
        {
            Transform current = root;
            foreach (string part in path.Split('/'))
            {
                Transform next = current.Find(part);
                if (next == null)
                {
                    next = new GameObject(part, true, current).transform;
                }
                current = next;
            }
            return current;
        }
    }
}
