/*
 * Forwards JSON text parsing to JSONNode.Parse and returns its root node.
 */
namespace I2.Loc.SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            return JSONNode.Parse(text);
        }
    }
}
