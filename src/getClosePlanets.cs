/*
 * Fills a UI panel with details of the current star system and a list of nearby systems with their
 * distances. OpenWindow calls searchClosestPlanets, which rebuilds the neighbour list with
 * matchsys unless slot 179 reads "search". It writes that list into field 4 of the record at slot
 * 255 plus the index from slot 195, and copies it to slot 199. displayData then turns slots 192 to
 * 208 into labelled lines and turns each neighbour index into a name and a distance. Records are
 * comma separated, with the name at field 1 and map coordinates at fields 2 and 3.
 */
#region getClosePlanets
using UnityEngine;
using UnityEngine.UI;

public class getClosePlanets : MonoBehaviour
{
    public gStringFunction stringFunction;
    public gMathFunctions mathFunctions;
    public gStringMemory stringMemory;
    /// <summary>
    /// textHeader gets the system name and textData the full body text.
    /// </summary>
    public Text textData, textHeader;

    public void closedWindow()
    {
        gameObject.SetActive(false);
        FindObjectOfType<SoundManager>().aPlay("menuButton");
    }

    public void OpenWindow()
    {
        if (searchClosestPlanets())
        {
            FindObjectOfType<SoundManager>().aPlay("menuButton");
            displayData();
        }
    }

    private void displayData()
    {
        int pos = stringMemory.iGlobalStringGetInt(197);
        // A map X from slot 197 below 127 places the panel at x 234, and any other value places it
        // at -234.
        if (pos < 127)
        {
            transform.GetComponent<RectTransform>().localPosition = new Vector3(234f, .5f, 0f);
        }
        else
        {
            transform.GetComponent<RectTransform>().localPosition = new Vector3(-234f, .5f, 0f);
        }
        // The codes from slots 201, 202 and 206 index these eight-entry tables directly, so each
        // must be in 0 to 7. Hazard codes from slot 207 must be in 0 to 16, and 15 and 16 show as
        // Unknown.
        string[] govern = new string[8] { "Anarchy", "Feudal", "Multi-gov", "Dictatorship", "Communist", "Confederacy", "Democracy", "Corporate State" };
        string[] industry = new string[8] { "Rich Ind", "Average Ind", "Poor Ind", "Mainly Ind", "Mainly Agri", "Rich Agri", "Average Agri", "Poor Agri" };
        string[] people = new string[8] { "Human Colony", "Human Colony", "Mostly Alien", "Mixed Colony", "Human Colony", "Human Colony", "Mixed Colony", "Mostly Alien" };
        string[] typeStar = new string[15] { "Sector", "Index", "Name", "Map Coords", "Y", "Neighbours", "Star Radius", "Government", "Economy", "Populuation", "Productivity", "Tech Level", "Human Colonist", "Hazards", "Description" };
        string[] hazards = new string[17] { "Pirates", "Pirates", "Pirates", "Pirates", "Monster Lizards", "Alien Attacks", "Asteriods", "Large Monster", "Snakes",
            "Killer Robots", "Hot Deserts", "Large Insects", "Slavery", "Kidnaping", "High Murder Rate", string.Empty, string.Empty };

        string dataDisplay = string.Empty;

        int indexC = 0;
        // Sector
        string sectorV = stringMemory.iGlobalStringGet(192);
        dataDisplay = dataDisplay + typeStar[0] + ": " + stringFunction.iStringReturnSpaces(sectorV, " ", sectorV.Length + 8) + sectorV + "\n";

        // index
        sectorV = stringMemory.iGlobalStringGet(195);
        dataDisplay = dataDisplay + typeStar[1] + ": " + stringFunction.iStringReturnSpaces(sectorV, " ", sectorV.Length + 9) + sectorV + "\n";
        // name
        sectorV = stringMemory.iGlobalStringGet(196);
        string nameData = sectorV;
        dataDisplay = dataDisplay + typeStar[2] + ": " + stringFunction.iStringReturnSpaces(sectorV, " ", sectorV.Length + 10) + sectorV + "\n"; ;
        // map X,Y
        string poxXV = stringMemory.iGlobalStringGet(197);
        // X from slot 197 and Y from slot 198 share one line. Both are kept as text for the
        // neighbour distances below.
        dataDisplay = dataDisplay + typeStar[3] + ": " + stringFunction.iStringReturnSpaces(poxXV, " ", sectorV.Length - 2) + "X " + poxXV + " - ";
        string poxYV = stringMemory.iGlobalStringGet(198);
        dataDisplay = dataDisplay + typeStar[4] + " " + poxYV + "\n";

        // Radius
        sectorV = stringMemory.iGlobalStringGet(200);
        dataDisplay = dataDisplay + typeStar[6] + ": " + stringFunction.iStringReturnSpaces(sectorV, " ", sectorV.Length + 3) + sectorV + "\n";
        
        //Government
        indexC = stringMemory.iGlobalStringGetInt(201);
        // The padding on the government and economy lines is computed from the radius text still
        // held in sectorV.
        dataDisplay = dataDisplay + typeStar[7] + ": " + stringFunction.iStringReturnSpaces(sectorV, " ", sectorV.Length + 4) + govern[indexC] + "\n";

        indexC = stringMemory.iGlobalStringGetInt(202);
        dataDisplay = dataDisplay + typeStar[8] + ": " + stringFunction.iStringReturnSpaces(sectorV, " ", sectorV.Length + 7) + industry[indexC] + "\n";

        // populuation
        sectorV = stringMemory.iGlobalStringGet(203);
        dataDisplay = dataDisplay + typeStar[9] + ": " + stringFunction.iStringReturnSpaces(sectorV, " ", sectorV.Length + 3) + sectorV + "Bill.\n";
        // Product
        sectorV = stringMemory.iGlobalStringGet(204);
        dataDisplay = dataDisplay + typeStar[10] + ": " + stringFunction.iStringReturnSpaces(sectorV, " ", sectorV.Length + 2) + sectorV + "\n";
        // Tech
        sectorV = stringMemory.iGlobalStringGet(205);
        dataDisplay = dataDisplay + typeStar[11] + ": " + stringFunction.iStringReturnSpaces(sectorV, " ", sectorV.Length + 4) + sectorV + "\n";

        // Humans
        indexC = stringMemory.iGlobalStringGetInt(206);
        dataDisplay = dataDisplay + typeStar[12] + ": " + stringFunction.iStringReturnSpaces(sectorV, " ", sectorV.Length) + people[indexC] + "\n";

        // Hazards
        sectorV = stringMemory.iGlobalStringGet(207);
        // Slot 207 is read twice: as text for the padding and as a number for the hazard table.
        indexC = stringMemory.iGlobalStringGetInt(207);
        if (hazards[indexC] != string.Empty)
        {
            dataDisplay = dataDisplay + typeStar[13] + ": " + stringFunction.iStringReturnSpaces(sectorV, " ", sectorV.Length + 7) + hazards[indexC] + "\n\n";
        }
        else
        {
            dataDisplay = dataDisplay + typeStar[13] + ": " + stringFunction.iStringReturnSpaces(sectorV, " ", sectorV.Length + 7) + " Unknown" + "\n\n";
        }
        // Description
        sectorV = stringMemory.iGlobalStringGet(208);
        dataDisplay = dataDisplay + typeStar[14] + ":\n" + sectorV + "\n\n";

        //Closest Neighbours
        sectorV = stringMemory.iGlobalStringGet(199);
        dataDisplay = dataDisplay + typeStar[5] + ":\n";

        string dataout = string.Empty;

        // An empty neighbour list leaves only the heading, with no rows.
        if (sectorV.Length > 0)
        {
            string[] listplan = stringFunction.iStringSplit(sectorV, ";");

            string readData = string.Empty;
            float distV = 0;

            for (int i = 0, n = listplan.Length; i < n; i++)
            {
                int idx = stringFunction.iStringValInt(listplan[i]);
                readData = stringMemory.iGlobalStringGet(255 + idx);
                string[] dataList = stringFunction.iStringSplit(readData, ",");

                // workout distance to neighbour
                int posX = 0, posY = 0;
                // Coordinates stay 0 when a record has fewer than two fields, and a row is written
                // only when it has more than three.
                if (dataList.Length > 1)
                {
                    posX = stringFunction.iStringValInt(dataList[2]);
                    posY = stringFunction.iStringValInt(dataList[3]);
                }

                int myX = stringFunction.iStringValInt(poxXV);
                int myY = stringFunction.iStringValInt(poxYV);

                // Map distance in the plane times 0.33. Example: this system at 10,20 and a
                // neighbour at 13,24 are 5 apart, so the row shows 1.65 L.Y.
                distV = mathFunctions.iVectorLength(new Vector3(posX, posY) - new Vector3(myX, myY)) * .33f;

                // Make list neats
                if (dataList.Length > 3)
                {
                    dataout = dataout + dataList[1] + " " + stringFunction.iStringReturnSpaces(dataList[1], " ", 15) + distV + " L.Y." + "\n";
                }
            }
        }

        // output data
        textHeader.text = nameData;
        textData.text = dataDisplay + dataout;
    }

    public bool searchClosestPlanets()
    {
        bool found = false;
        string stringV;

        // Get new data - 179
        stringV = stringMemory.iGlobalStringGet(179);

        // When slot 179 reads "search", the rebuild is skipped and the method returns false, so
        // OpenWindow shows nothing.
        if (stringV != "search")
        {
            // get planet index
            int sp = stringMemory.iGlobalStringGetInt(195);

            //Get planet data
            stringV = stringMemory.iGlobalStringGet(255 + sp);
            string[] ori = stringFunction.iStringSplit(stringV, ",");

            // get list of planets nearest by
            stringV = matchsys(sp);

            // replace neighbour data slot with closet planets

            string strData = string.Empty;
            string strList = string.Empty;
            int length = ori.Length;

            // The record is rebuilt field by field with field 4 replaced by the list. The list is
            // joined with semicolons, so it does not clash with the record's commas.
            for (int i = 0; i < length; i++)
            {
                if (i == 4)
                {
                    strData = strData + stringV + ",";
                    strList = stringV;
                }
                else
                {
                    strData = strData + ori[i] + ",";
                }
            }

            // Drops the trailing comma left after the last field.
            strData = stringFunction.iStringLeft(strData, stringFunction.iStringLen(strData) - 1);

            //store in memory
            stringMemory.iGlobalStringSet(strData, 255 + sp);
            // Store list
            stringMemory.iGlobalStringSet(strList, 199);

            // True whenever the rebuild ran, even if no neighbour was in range.
            found = true;
        }

        return found;
    }

    public string matchsys(int currentplan)
    {
        string planNum = string.Empty;
        string planStr;

        // find the planet distance from
        float planetPos;
        // A record counts as near when a quarter of its distance is under 9, which means a raw
        // distance under 36.
        int distSample = 9;

        // get current planet index and
        int totPlan = stringMemory.iGlobalStringGetInt(209);

        //get closetplanet data from node
        planStr = stringMemory.iGlobalStringGet(255 + currentplan);

        string[] origPos = stringFunction.iStringSplit(planStr, ",");
        Vector3 postV = getVec(origPos);

        // match planet coordinates
        for (int i = 1; i <= totPlan; i++)
        {
            planStr = stringMemory.iGlobalStringGet(255 + i);
            string[] match = stringFunction.iStringSplit(planStr, ",");
            Vector3 matchV = getVec(match);

            //match planet pos
            planetPos = mathFunctions.iVectorDistance(matchV, postV) * .25f;

            // The current system is left out by index, and matches build up as "3;7;12;".
            if ((planetPos < distSample) && (i != currentplan))
            {
                planNum = planNum + i + ";";
            }
        }
        // The trailing semicolon is removed. With no matches cnt is -1, so the empty string is
        // returned as is.
        int cnt = planNum.Length - 1;
        if (cnt > 0)
            planNum = planNum.Substring(0, cnt);

        return planNum;
    }

    public Vector3 getVec(string[] vec)
    {
        float vecx = 0, vecy = 0;
        int length = vec.Length;

        // x is multiplied by 2.95 before any distance is measured. Example: fields 2 and 3 of 4
        // and 6 give the point 11.8, 6.
        if (length > 1)
        {
            vecx = stringFunction.iStringValFloat(vec[2]);
            vecy = stringFunction.iStringValFloat(vec[3]);
        }
        return new Vector3(vecx * 2.95f, vecy, 0);
    }
}
#endregion
