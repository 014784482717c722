/*
 * Turns JSON text into an object of a requested class through JsonFx's JsonReader.
 */
using UnityEngine;
using JsonFx.Json; //摘除，导入JsonFx.Json.dll，原项目中是因为导入工程代码时LoggingRequest对象名称冲突

public class CaltenoJson
{
    private CaltenoJson() { }
    private static CaltenoJson instance = null;
    public static CaltenoJson Instance
    {
        get
        {
            // Created on first read; ToObject is static and does not use this instance.
            return instance ?? (instance = new CaltenoJson());
        }
    }

    /**转成对象*/
    public static T ToObject<T>(string json) where T : class
    {
        T toObject = JsonReader.Deserialize<T>(json);
        return toObject;
    }

}
