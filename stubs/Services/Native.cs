// Stand-in for the phone's native bridge (no phone here): the device id is this machine's id, the
// same on every call and every run.
using System;
using System.IO;
using UnityEngine;

public class Native : MonoBehaviour
{
    public string GetDeviceID()
    {
        foreach (string path in new[] { "/etc/machine-id", "/var/lib/dbus/machine-id" })
            if (File.Exists(path)) return File.ReadAllText(path).Trim();
        return Environment.MachineName;
    }
}
