// Stand-in for the Unity engine (UnityEngine.Object and the serialization attributes): a plain stand-in that lets the
// project's code run; no rendering, physics or sound.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int s_NextInstanceID;

        private int m_InstanceID = ++s_NextInstanceID;
        internal string m_Name = "";
        internal bool m_Destroyed;

        public string name
        {
            get
            {
                Component component = this as Component;
                return component != null && (object)component.m_GameObject != null ? component.m_GameObject.m_Name : m_Name;
            }
            set
            {
                Component component = this as Component;
                if (component != null && (object)component.m_GameObject != null)
                {
                    component.m_GameObject.m_Name = value;
                }
                else
                {
                    m_Name = value;
                }
            }
        }

        public int GetInstanceID()
        {
            return m_InstanceID;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override int GetHashCode()
        {
            return m_InstanceID;
        }

        public override bool Equals(object other)
        {
            Object obj = other as Object;
            if ((object)obj == null && other != null)
            {
                return false;
            }
            return this == obj;
        }

        /// <summary>
        /// As in Unity, a destroyed object compares equal to null.
        /// </summary>
        private static bool IsNull(Object obj)
        {
            return (object)obj == null || obj.m_Destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public static void Destroy(Object obj)
        {
            // Unity defers Destroy until after the current frame's updates, but this stub destroys
            // at once, so the object already compares equal to null when the call returns.
            DestroyImmediate(obj);
        }

        /// <summary>
        /// The object is destroyed when the simulated clock has advanced by t seconds.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            if (t <= 0f)
            {
                DestroyImmediate(obj);
                return;
            }
            FrameDriver.DestroyLater(obj, Time.time + t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj))
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component component = obj as Component;
            if (go != null)
            {
                go.DestroyNow();
            }
            else if (component is Transform)
            {
                // Given a Transform, this stub destroys its whole GameObject, whereas Unity
                // refuses to destroy a Transform component and logs an error.
                component.m_GameObject.DestroyNow();
            }
            else if (component != null)
            {
                component.DestroyNow();
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        /// <summary>
        /// This is empty in this stub, while in Unity it keeps the target's root object alive when
        /// a new scene is loaded.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        /// <summary>
        /// The first component of the type on an active scene object, in creation order.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in FrameDriver.s_Objects)
            {
                if (go.isLive && go.activeInHierarchy)
                {
                    if (type == typeof(GameObject))
                    {
                        return go;
                    }
                    Component component = go.GetComponent(type);
                    if (component != null)
                    {
                        return component;
                    }
                }
            }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Clone(original, parent);
        }

        /// <summary>
        /// Positions are kept local, so worldPositionStays makes no difference here.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Clone(original, parent);
        }

        /// <summary>
        /// Copies a GameObject hierarchy (or the hierarchy of a component, returning the copy of that component):
        /// new objects, fresh component instances with their fields copied, references inside the copied hierarchy
        /// pointing to the copies; then Awake/OnEnable on the copy as Unity does. Other objects (assets) are copied
        /// memberwise.
        /// </summary>
        private static Object Clone(Object original, Transform parent)
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject srcGo = original as GameObject;
            if (srcGo == null && original is Component)
            {
                srcGo = (original as Component).m_GameObject;
            }
            if (srcGo == null)
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.m_InstanceID = ++s_NextInstanceID;
                return copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneObjects(srcGo, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
                }
            }
            clone.m_Name = srcGo.m_Name + "(Clone)";
            if (parent != null)
            {
                clone.transform.SetParent(parent, false);
            }
            clone.OnHierarchyActivated();
            return map[original];
        }

        private static GameObject CloneObjects(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.m_Name, src.m_ActiveSelf, null);
            map[src] = go;
            foreach (Component component in src.m_Components)
            {
                Component copy = component is Transform ? go.transform : (Component)Activator.CreateInstance(component.GetType(), true);
                map[component] = copy;
                if (!(component is Transform))
                {
                    go.Attach(copy);
                }
            }
            foreach (Transform child in src.transform.m_Children)
            {
                GameObject childCopy = CloneObjects(child.m_GameObject, map);
                childCopy.transform.SetParent(go.transform, false);
            }
            return go;
        }

        private static readonly Dictionary<Type, List<FieldInfo>> s_CopyFields = new Dictionary<Type, List<FieldInfo>>();

        /// <summary>
        /// Value, string and Object fields (and arrays of them) are copied; other references (events, lists) keep the
        /// new instance's own. The stand-in's bookkeeping and the hierarchy are not copied.
        /// </summary>
        private static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            List<FieldInfo> fields;
            if (!s_CopyFields.TryGetValue(src.GetType(), out fields))
            {
                fields = new List<FieldInfo>();
                for (Type type = src.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    if (type == typeof(MonoBehaviour))
                    {
                        continue;
                    }
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Type ft = field.FieldType;
                        Type et = ft.IsArray ? ft.GetElementType() : ft;
                        if (field.IsInitOnly || field.Name == "m_Parent" || field.Name == "m_Children")
                        {
                            continue;
                        }
                        if (et.IsValueType || et == typeof(string) || typeof(Object).IsAssignableFrom(et))
                        {
                            fields.Add(field);
                        }
                    }
                }
                s_CopyFields[src.GetType()] = fields;
            }
            foreach (FieldInfo field in fields)
            {
                field.SetValue(dst, Remap(field.GetValue(src), map));
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object obj = value as Object;
            Object mapped;
            if (obj != null && map.TryGetValue(obj, out mapped))
            {
                return mapped;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                if (typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                {
                    for (int i = 0; i < copy.Length; i++)
                    {
                        copy.SetValue(Remap(copy.GetValue(i), map), i);
                    }
                }
                return copy;
            }
            return value;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public abstract class PropertyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    /// <summary>
    /// Only five key codes are defined here, unlike Unity's full enum, but each has the value Unity
    /// gives it.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Return = 13,
        Escape = 27,
        Space = 32,
    }
}
