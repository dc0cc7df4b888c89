using System;
using UnityEngine;

[CreateAssetMenu(fileName = "Data System", menuName = "Data System/Global Functions", order = 3)]
public class gStringFunction : ScriptableObject
{
    // Functions
    // setup string functions
    // these are functions that will help with string handleing
    // in such things like data extraction, repetition, locating 

    public int iStringValInt(string inStr)
    {
        int result = -1;

        // if the string is not empty,
        // try to parse from string to integer
        if (inStr != string.Empty)
        {
            if (!int.TryParse(inStr, out result)) result = -1;
        }

        return result;
    }
    public float iStringValFloat(string inStr)
    {

        float result;

        float.TryParse(inStr, out result);

        return result;
    }
    public string iStringFromInt(int inInt)
    {
        return inInt.ToString();
    }
    public string iStringFromFloat(float inInt)
    {

        return inInt.ToString("#.00");
    }
    public string iStringMid(string param, int startIndex, int length)
    {

        // start at start index, and len.
        return param.Substring(startIndex, length);
    }
    public string iStringLeft(string param, int length)
    {
        string result = "...";

        if (param.Length >= length)
        {
            if (length < 0)
            {
                return result;
            }

            int startIndex = 0;
            return param.Substring(startIndex, length);
        }

        return result;
    }
    public string iStringRight(string param, int length)
    {
        // start at the index based on the lenght of the end of the string productor
        string result = param.Substring(param.Length - length, length);

        return result;
    }
    public int iStringLen(string inStr)
    {

        return inStr.Length;

    }
    public int iStringFind(string inStr, string strFind, bool lcase)
    {

        // if the string is not empty and not null then carry on 
        if (inStr != string.Empty && inStr != null)
        {
            if (strFind != string.Empty && strFind != null)
            {
                //convert to lower case if its already in uppercase
                if (!lcase)
                {
                    inStr = iStringToLower(inStr);
                    strFind = iStringToLower(strFind);
                }

                // find the possition of the key string in the main string; a search from the
                // start finds the first match, so a search from any later index finds no other
                int s = inStr.IndexOf(strFind, 0);

                // if our found position is greater then 0 then we have a match
                if (s >= 0)
                {
                    return s; // return the key string position
                }


            }
        }
        // return -1 to confirm not found
        return -1;
    }

    public string iStringToLower(string inStr)
    {

        return inStr.ToLower();

    }

    public string iStringReplace(string inStr, string srtFind, string strChange)
    {


        if (inStr == string.Empty || srtFind == string.Empty)
            return inStr;


        return inStr.Replace(srtFind, strChange);


    }

    public string[] iStringSplit(string inString, string cut)
    {
        // push string into new array
        string[] noSplit = { inString };

        // test for empty strings
        if (inString == string.Empty)
            return noSplit;
        if (cut == string.Empty)
            return noSplit;

        // turn cut em into a char
        char[] split = cut.ToCharArray();

        // split string based on char
        string[] tempString = inString.Split(split);

        // return array
        return tempString;

    }

    public string iStringToCapitlize(string str)
    {
        string result = string.Empty;
        if (str == string.Empty)
            return str;

        // grab first letter and store in var
        result = iStringLeft(str, 1).ToUpper();

        // grab string from arrary
        string sorted = iStringRight(str, (str.Length - 1));

        // turn lower case
        str = iStringToLower(sorted);

        return result + str;
    }
    public string iTrimString(string str)
    {
        // trim the new space 
        str = iStringReplace(str, " ", string.Empty);

        // Replace return and new line
        str = iStringReplace(str, "\r", string.Empty);
        str = iStringReplace(str, "\n", string.Empty);

        if (iStringLen(str) > 0)
        {
            return str;
        }

        return str;

    }
    public string iStringReturnSpaces(string str, string chr, int space)
    {

        // take the space from the len
        int setSpace = space - str.Length;

        string result = string.Empty;

        // loop through and add the spaces
        for (int i = 0; i < setSpace; i++)
        {

            result = result + chr;

        }
        // return the spaces
        return result;

    }

}
