/*
 * Answers whether a manufacturer and model pair is on a fixed list of low-performance Android
 * devices, held in a static dictionary that the static constructor fills once.
 */
using System.Collections.Generic;
using System;

public class AndroidDevice
{
    private static Dictionary<string, List<string>> _lowPerformanceDeviceModelList;

    public static bool checkLowPerformanceDevice(string manufacturer, string model)
    {
        List<string> modelList = null;
        // The manufacturer is lowercased to match the keys, but the model must match an entry
        // exactly, case included; an unknown manufacturer gives false.
        if (_lowPerformanceDeviceModelList.TryGetValue(manufacturer.ToLower(), out modelList))
        {
            if (modelList != null && modelList.Contains(model))
            {
               return true;
            }
        }
        return false;
    }

    static AndroidDevice()
    {
        _lowPerformanceDeviceModelList = new Dictionary<string, List<string>>(){
            {"smartisan", new List<string>() {
            }},
            {"meizu", new List<string>() {
                "魅族 M5 Note",
                "M463C"
            }},
            {"xiaomi",new List<string>()
            
            }
            
        };
    }
}
