/*
 * Small helpers over LitJson: they parse text into JsonData objects or arrays, turn JsonData or
 * any object back into JSON text, and copy a JSON array into bytes.
 */
using LitJson;

public static class JsonUtil
{
    public static JsonData NewJson(string json="{}")
    {
        // The factory gives JsonData nodes, and the default text decides whether the root is an
        // object or an array.
        return (JsonData)JsonMapper.ToWrapper(() => { return new JsonData(); }, json);
    }

    public static JsonData NewArray(string json="[]")
    {
        return (JsonData)JsonMapper.ToWrapper(() => { return new JsonData(); }, json);
    }
  
    public static string ToString(JsonData jd)
    {
          return jd.ToJson();
    }
  
    public static string Stringify(object obj)
    {
        return JsonMapper.ToJson(obj);
    }

    public static byte[] ToArray(JsonData data)
    {
        // The result length equals data.Count. Each element comes from optByte, with 0 passed as
        // the second argument.
        byte[] arr = new byte[data.Count];
        for (int i = 0; i < data.Count; i++)
        {
            arr[i] = data.optByte(i, 0);
        }
        return arr;
    }
}
