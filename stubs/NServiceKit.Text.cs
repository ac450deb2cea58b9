// Stand-in for the outside library NServiceKit.Text, which is not served here. Each call hands on
// to the same call of ServiceStack.Text, which reads the same JSV and JSON text.
namespace NServiceKit.Text
{
    public static class TypeSerializer
    {
        public static T DeserializeFromString<T>(string value)
        {
            return ServiceStack.Text.TypeSerializer.DeserializeFromString<T>(value);
        }
    }

    public static class JsonSerializer
    {
        public static T DeserializeFromString<T>(string value)
        {
            return ServiceStack.Text.JsonSerializer.DeserializeFromString<T>(value);
        }
    }
}
