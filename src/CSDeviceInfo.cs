/*
 * Logs hardware and operating-system details from Unity's SystemInfo to the console once, when
 * this component's Start runs.
 */
using UnityEngine;

public class CSDeviceInfo : MonoBehaviour
{
    void Start()
    {
        Debug.Log("设备类型："+ SystemInfo.deviceType);
        Debug.Log("型号："+SystemInfo.deviceModel);
        Debug.Log("设置名字:"+SystemInfo.deviceName);
        Debug.Log("设备UUUID：" + SystemInfo.deviceUniqueIdentifier);
        Debug.Log("操作系统:" + SystemInfo.operatingSystem);
        // Logs the memory size in megabytes as a bare number, without the caption the other lines
        // carry.
        Debug.Log(SystemInfo.systemMemorySize);
        Debug.Log("CPU数量：" + SystemInfo.processorCount);
        Debug.Log("CPU类型：" + SystemInfo.processorType);
    }
}
