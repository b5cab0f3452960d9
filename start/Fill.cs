using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Start
{
    /// <summary>
    /// What a saved scene or prefab would hold: every serialized field still empty gets an object of
    /// its type. A GameObject or Transform field gets a child; a component field the one already
    /// above it in the chain of parents, else a child carrying it, filled the same way; an asset a
    /// blank placeholder; an array or list an empty one.
    /// </summary>
    public static class Fill
    {
        public static void Tree(GameObject root)
        {
            foreach (Component c in root.GetComponentsInChildren<Component>(true))
            {
                Component(c);
            }
        }

        public static void Component(Component c)
        {
            foreach (FieldInfo f in EngineLoop.SerializedFields(c.GetType()))
            {
                object value = f.GetValue(c);
                if (value is UnityEngine.Object o ? (bool)o : value != null)
                {
                    continue;
                }
                object made = Make(f.FieldType, f.Name, c.transform);
                if (made != null)
                {
                    f.SetValue(c, made);
                }
            }
        }

        static object Make(Type type, string name, Transform owner)
        {
            if (type == typeof(GameObject))
            {
                return Child(name, owner);
            }
            if (typeof(UnityEngine.Component).IsAssignableFrom(type))
            {
                for (Transform t = typeof(Transform).IsAssignableFrom(type) ? null : owner.parent; t != null; t = t.parent)
                {
                    UnityEngine.Component above = t.gameObject.GetComponent(type);
                    if (above != null)
                    {
                        return above;
                    }
                }
                if (type.IsAbstract)
                {
                    return null;
                }
                GameObject child = Child(name, owner);
                UnityEngine.Component made = type == typeof(Transform) || type == typeof(RectTransform) ? child.transform : child.AddComponent(type);
                Component(made);
                return made;
            }
            if (typeof(UnityEngine.Object).IsAssignableFrom(type) && !type.IsAbstract)
            {
                UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
                asset.name = name;
                return asset;
            }
            if (type.IsArray)
            {
                return Array.CreateInstance(type.GetElementType(), 0);
            }
            if (typeof(IList).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
            {
                return Activator.CreateInstance(type);
            }
            return null;
        }

        static GameObject Child(string name, Transform owner)
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(owner, false);
            return child;
        }
    }
}
