using System.Runtime.Serialization;
using UnityEngine;

public class Vector2SerializationSurrogate : ISerializationSurrogate
{
    public object SetObjectData(object A, SerializationInfo B, StreamingContext AB, ISurrogateSelector BB)
    {
        Vector2 vector2 = (Vector2)A;
        vector2.x = (float)B.GetValue("x", typeof(float));
        vector2.y = (float)B.GetValue("y", typeof(float));
        A = vector2;
        return A;
    }
    public void GetObjectData(object A, SerializationInfo B, StreamingContext AB)
    {
        Vector2 vector = (Vector2)A;
        B.AddValue("x", vector.x);
        B.AddValue("y", vector.y);
    }
}
