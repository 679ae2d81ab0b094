/*
 * Adds put, optString and optByte to LitJson's JsonData. The two opt readers return the given
 * fallback instead of throwing when the key or index is missing or holds another kind of value.
 */
using LitJson;

/// <summary>
/// The JSON accessors that NativeBridge and JsonUtil call on LitJson's JsonData.
/// </summary>
public static class JsonDataExtensions
{
    public static void put(this JsonData json, string key, string value)
    {
        json[key] = value;
    }

    public static string optString(this JsonData json, string key, string fallback)
    {
        // A JSON array or plain value gives the fallback, as does a key that holds something other
        // than a string.
        if (json.IsObject && json.ContainsKey(key) && json[key] != null && json[key].IsString)
        {
            return (string)json[key];
        }
        return fallback;
    }

    public static byte optByte(this JsonData json, int index, byte fallback)
    {
        // An index outside the array gives the fallback.
        JsonData element = index >= 0 && index < json.Count ? json[index] : null;
        if (element == null)
        {
            return fallback;
        }
        if (element.IsInt)
        {
            // In C#'s default unchecked context the byte cast keeps only the low bits (300 gives
            // 44), and a double loses its fraction (3.7 gives 3).
            return (byte)(int)element;
        }
        if (element.IsLong)
        {
            return (byte)(long)element;
        }
        return element.IsDouble ? (byte)(double)element : fallback;
    }
}
