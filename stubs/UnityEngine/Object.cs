// Stand-in for UnityEngine.Object: names, the destroyed-equals-null rule, Destroy at the end of the
// frame, Instantiate as a deep copy of a GameObject tree and DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int instanceId = ++nextId;
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        public int GetInstanceID() => instanceId;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public static implicit operator bool(Object o) => !IsNull(o);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);

        public override int GetHashCode() => instanceId;

        /// <summary>
        /// Only the short type name is shown, so a GameObject named Cube prints as Cube
        /// (GameObject). Unity gives the full name, Cube (UnityEngine.GameObject).
        /// </summary>
        public override string ToString() => $"{name} ({GetType().Name})";

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        /// <summary>Unity keeps the object alive until the end of the frame, or until t seconds have passed.</summary>
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            PlayerLoop.QueueDestroy(obj, t);
        }

        internal virtual void DestroyNow() => destroyed = true;

        public static void DontDestroyOnLoad(Object target)
        {
            // Here a child object, or a component on one, marks its whole root to be kept. Unity
            // warns that DontDestroyOnLoad only works for root objects and their components.
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keptOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>
        /// Only components are searched, so FindObjectsOfType&lt;GameObject&gt;() returns an empty
        /// array here, where Unity returns the active GameObjects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().Where(c => c).ToArray();

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null, false);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);

        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Any other Object is copied field by field here, so the copy keeps the original's
            // instance ID and name. Unity gives the copy a new ID and a (Clone) name.
            if (source == null) return (T)original.MemberwiseClone();

            var map = new Dictionary<Object, Object>();
            using (var deferral = PlayerLoop.DeferMessages())
            {
                var copy = deferral.root = CloneTree(source, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component c && !(c is Transform)) CopySerializedFields(c, (Component)pair.Value, map);
                if (parent != null) copy.transform.SetParent(parent, instantiateInWorldSpace);
            }
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform.GetType()) { tag = source.tag };
            copy.SetActiveFlag(source.activeSelf);
            copy.transform.CopyLocalValues(source.transform);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var component in source.components)
            {
                if (component is Transform || component.destroyed) continue;
                var clone = copy.AddComponent(component.GetType());
                if (component is Behaviour b) ((Behaviour)clone).SetEnabledFlag(b.enabled);
                map[component] = clone;
            }
            foreach (Transform child in source.transform)
                CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static void CopySerializedFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
        {
            foreach (var field in SerializedFields(from.GetType()))
                field.SetValue(to, CopyValue(field.GetValue(from), field.GetValue(to), map, depth));
        }

        /// <summary>
        /// The fields Unity's serializer keeps: public or [SerializeField], not static, readonly or
        /// [NonSerialized]. The engine's own base classes hold only run-time state.
        /// </summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            // The field's type is not checked, so public Dictionary or interface fields are
            // returned too; Unity's serializer skips them.
            for (var t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                 && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)))
                        yield return f;
        }

        /// <summary>
        /// As Unity's serializer does for a component in a scene, null strings, lists, arrays and
        /// serializable classes among the serialized fields are filled with empty ones.
        /// </summary>
        internal static void FillSerializedDefaults(object target, int depth = 0)
        {
            foreach (var field in SerializedFields(target.GetType()))
            {
                var type = field.FieldType;
                if (field.GetValue(target) != null || typeof(Object).IsAssignableFrom(type) || depth > 7) continue;
                if (type == typeof(string)) field.SetValue(target, "");
                else if (type.IsArray) field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
                else if (type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly
                         || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    var value = Activator.CreateInstance(type, true);
                    field.SetValue(target, value);
                    if (!type.IsGenericType) FillSerializedDefaults(value, depth + 1);
                }
            }
        }

        static object CopyValue(object value, object current, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case string _: return value;
                case Array array:
                    var newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) newArray.SetValue(CopyValue(array.GetValue(i), null, map, depth), i);
                    return newArray;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) newList.Add(CopyValue(item, null, map, depth));
                    return newList;
            }
            var type = value.GetType();
            if (type.IsValueType) return value;
            if (depth > 7 || !type.IsDefined(typeof(SerializableAttribute), false) || type.Assembly == typeof(object).Assembly) return current;
            var copy = Activator.CreateInstance(type, true);
            CopySerializedFields(value, copy, map, depth + 1);
            return copy;
        }
    }
}
