/*
 * Returns the existing component of type T on the object, adding one only when none is found.
 */
using UnityEngine;

public static class ComponentExtensions
{
    public static T GetOrAddComponent<T>(this Component component) where T : Component
    {
        T t = component.GetComponent<T>();
        return t != null ? t : component.gameObject.AddComponent<T>();
    }
}
