/*
 * Lets .NET serialization write a Unity Vector2 as floats named x and y, and rebuild it from them.
 */
using System.Runtime.Serialization;
using UnityEngine;

public class Vector2SerializationSurrogate : ISerializationSurrogate
{
    public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
    {
        Vector2 vector2 = (Vector2)obj;
        vector2.x = (float)info.GetValue("x", typeof(float));
        vector2.y = (float)info.GetValue("y", typeof(float));
        // Vector2 is a struct, so the edits live only in this copy; returning it is what delivers
        // the rebuilt value.
        obj = vector2;
        return obj;
    }
    public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
    {
        Vector2 vector = (Vector2)obj;
        info.AddValue("x", vector.x);
        info.AddValue("y", vector.y);
    }
}
