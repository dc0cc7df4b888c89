using System;
using UnityEngine;

[CreateAssetMenu(fileName = "Data System", menuName = "Data System/Global Memory", order = 2)]
public class gStringMemory : ScriptableObject
{

    // string Variables
    // array of global memory strings
    /// <summary>
    /// set string memory
    /// </summary>
    public string[] GlobalMemory = new string[512];

    public string iGlobalStringGet(int memory)
    {
        // string to return out of function call
        string result = string.Empty;

        // check if the memory is in the allowed memory address range
        if (memory > -1 && memory < 512)
        {

            result = GlobalMemory[memory];
        }

        return result;
    }
    public void iGlobalStringSet(string inString, int memory)
    {

        // confirm range is correct
        // setting address range to string input
        if (memory > -1 && memory < GlobalMemory.Length)
        {

            GlobalMemory[memory] = inString;

        }

    }

    public float iGlobalStringGetFloat(int memory)
    {

        string getStrValue = string.Empty;

        // confirm address range is correct
        // grabbing string form memory address
        if (memory > -1 && memory < GlobalMemory.Length)
        {

            getStrValue = GlobalMemory[memory];

        }

        // try to parse string to float
        float result;

        float.TryParse(getStrValue, out result);

        return result;

    }

    public int iGlobalStringGetInt(int memory)
    {
        // value string store
        string getStrValue = string.Empty;

        // value int store 
        int result = -1;

        // confirm address is correct
        if (memory > -1 && memory < 512)
        {

            getStrValue = GlobalMemory[memory];

            // try and parse the string to int
            if (getStrValue != string.Empty)
            {
                int.TryParse(getStrValue, out result);
            }

            return result;


        }

        return -1;

    }
}
