/*
 * Lets a surrogate-based formatter save and load a Vector3 as three floats named x, y and z.
 */
using System.Runtime.Serialization;
using UnityEngine;

public class Vector3SerializationSurrogate : ISerializationSurrogate
{
    public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
    {
        // Vector3 is a struct, so unboxing obj gives a copy. The filled copy must be returned,
        // because the formatter uses the return value rather than obj.
        Vector3 vector3 = (Vector3)obj;
        vector3.x = (float)info.GetValue("x", typeof(float));
        vector3.y = (float)info.GetValue("y", typeof(float));
        vector3.z = (float)info.GetValue("z", typeof(float));
        return vector3;
    }

    public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
    {
        Vector3 vector3 = (Vector3)obj;
        info.AddValue("x", vector3.x);
        info.AddValue("y", vector3.y);
        info.AddValue("z", vector3.z);
    }
}
