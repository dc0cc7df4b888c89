/*
 * Builds the visible planet system from planet codes held in the shared string memory, then hides
 * its objects in stages when asked. Start calls buildPlanets, which reads a semicolon list of
 * codes from slot 173 and takes six base orbit distances from sysBuild, which multiplies the star
 * mass by fixed factors. It scales each distance, stores it with a size in slots 250 onward, and
 * passes both to each planet's PlanetOrbitControl and SwapMaterial. LateUpdate polls slot 50:
 * while it reads "HidePlanet" and hold is false, hidePlanets runs a countdown that switches
 * objects off, and any other value resets that countdown.
 */
#region CreatePlanetSystem
using UnityEngine;
using UnityEngine.UI;

public class CreatePlanetSystem : MonoBehaviour
{
    #region Fields

    public gStringMemory stringMemory;
    public gDataSystem dataSystem;
    public gStringFunction stringFunction;
    /// <summary>
    /// Indices 0 to 3 are star objects that hidePlanets switches off in pairs, and planets start at
    /// index 4. Each planet uses orbit and code entries at its index minus 4, so both arrays need
    /// an entry for every planet.
    /// </summary>
    public GameObject[] SolarObjects;
    public Material[] skybox; // Array of skyboxes

    private int sp = 0; //starting point
    /// <summary>
    /// The countdown drops by 15 per second, so a refill to 15 gives about one second between hide
    /// stages.
    /// </summary>
    private float timer;
    private float tJump;
    private float jumpD;
    /// <summary>
    /// Set by the last hide stage. While it is set, LateUpdate skips hidePlanets and keeps
    /// resetting the countdown.
    /// </summary>
    private bool hold;

    #endregion

    //---------------- START ---------------------

    // Use this for initialization
    private void Start()
    {
        timer = 15;
        buildPlanets();
        hold = false;
        sp = 0;
    }

    // ---------------- LATE UPDATE ---------------

    // Update is called once per frame
    private void LateUpdate()
    {
        string stringV = stringMemory.iGlobalStringGet(50);
                
        if ((stringV == "HidePlanet") && (!hold))
        {
            hidePlanets();
        }
        else
        {
            timer = 15;
            sp = 0;
        }
    }

    #region Planets

    // ------------- BUILD PLANETS -----------------------

    public void buildPlanets()
    {
        // An empty slot skips the whole build, leaving the objects, the orbit slots and slot 50 as
        // they were.
        string stringP = stringMemory.iGlobalStringGet(173); // planet info
        if (stringP != string.Empty)
        {
            int planetc = SolarObjects.Length;
            float[] orbitR = sysBuild(); // sets the orbit distance 

            string[] splanet = stringFunction.iStringSplit(stringP, ";");
            // Slot 141 is cleared first, so it reads "Binary Star" only when this build finds a
            // companion star.
            stringMemory.iGlobalStringSet(string.Empty, 141);

            SolarObjects[0].SetActive(true);
            SolarObjects[1].SetActive(true);
            SolarObjects[2].SetActive(true);
            SolarObjects[3].SetActive(true);

            float uvR;
            for (int i = 4; i < planetc; i++) //orbit distance 1st planet starts at 4th array
            {
                string orbV = string.Empty;
                // A "0" code in the first position makes a companion star. Its distance is scaled
                // by 14.9 squared (about 222) and its size is 0.0324 of that new distance. Other
                // planets get 16 times the base distance and 10.89 times the base as their size.
                // Example: a base of 2 gives a star at about 444 with size about 14.4, or a planet
                // at 32 with size 21.78.
                if ((i == 4) && (splanet[i - 4] == "0")) // if this sting line is zero star
                {
                    orbitR[i - 4] = orbitR[i - 4] * 14.9f * 14.9f; // increase the orbit distance
                    uvR = orbitR[i - 4] * 0.18f * 0.18f;
                    stringMemory.iGlobalStringSet("Binary Star", 141);
                }
                else
                {
                    uvR = orbitR[i - 4] * 3.3f * 3.3f; // u.V for planet radius
                    orbitR[i - 4] = orbitR[i - 4] * 16;
                }

                // Stored as "distance,size" text, with the first planet in slot 250.
                orbV = orbV + string.Empty + orbitR[i - 4] + "," + uvR;
                stringMemory.iGlobalStringSet(orbV, 250 + (i - 4)); // Orbit at 250+ p

                GameObject planetData = SolarObjects[i];
                planetData.SetActive(true);
                planetData.gameObject.GetComponent<PlanetOrbitControl>().orbitCreate(orbitR[i - 4], uvR);
                //set the planet material
                planetData.gameObject.GetComponent<SwapMaterial>().renderMaterial(stringFunction.iStringValInt(splanet[i - 4]));
            }

            hold = false;

            int move = stringMemory.iGlobalStringGetInt(172); // 172 ship movement counter
            ObjectSkyboxSet(move);

            // Once slot 50 reads "solaComplete", LateUpdate no longer sees "HidePlanet" and keeps
            // the hide countdown reset.
            stringMemory.iGlobalStringSet("solaComplete", 50); // set loading complete
        }
    }

    // ------ SYS BUILD - SET ORBITAL DISTANCE ------------

    public float[] sysBuild()
    {
        float[] orbitF;
        float starMass = 0;
        // g picks the star record at slot 255 plus g. It comes from slot 195 when the first
        // valueObject entry is at least 1, otherwise from slot 183.
        int g = 0;
        // calculate sysInfo
        if (dataSystem.valueObject[0] >= 1)
        {
            g = stringMemory.iGlobalStringGetInt(195);
        }
        else if (dataSystem.valueObject[0] <= 0)
        {
            g = stringMemory.iGlobalStringGetInt(183);
        }

        // DATA: stores name and short star code
        string s = stringMemory.iGlobalStringGet(255 + g); //255

        // The sixth comma-separated field (index 5) is read as the star mass.
        string[] star = stringFunction.iStringSplit(s, ","); //break into star code

        if (star.Length > 0)
        {
            starMass = stringFunction.iStringValFloat(star[5]);
        }

        /* (<=1.5)=ok (<=1)=small (x2.5)=nano (3)=rocky
        * (>=5)=core(6. 5)=Pac rim(>=6)=hard sci
        */
        float[] starSV = new float[6] { .9f, 2.9f, 4.1f, 5.05f, 5.9f, 6.1f };
        int length = starSV.Length;
        orbitF = new float[length];

        // Example: a mass of 2 gives 1.8, 5.8, 8.2, 10.1, 11.8 and 12.2.
        for (int i = 0; i < starSV.Length; i++)
        {
            orbitF[i] = starMass * starSV[i];
            // Because 5.05 is larger than 4.1, this 2.5 times boost happens only for a negative
            // star mass.
            if ((i == 3) && (orbitF[i] < orbitF[i - 1]))
            {
                orbitF[i] = orbitF[i] * 2.5f;
            }
        }
        return orbitF;
    }

    // ---------- START HYPERJUMP COUNTDOWN ----------
    // Hide the planets after  jump

    public void hidePlanets()
    {
        // Each call takes 15 times the frame time off the timer. When it reaches zero, the next
        // stage runs, and stages 1 to 5 refill the timer to 15.
        if (timer > 0)
        {
            timer = timer - 15 * Time.deltaTime;
            if (timer <= 0)
            {
                if (sp < 7)
                    sp += 1;
                else
                    timer = -1;

                switch (sp)
                {
                    // Stage 1 hides the first planet and the first pair of star objects, and stage
                    // 3 hides the third planet and the second pair. The other stages hide one
                    // planet each, through SolarObjects 9.
                    case 1:
                        SolarObjects[4].SetActive(false);
                        timer = 15;
                        // hide extra star
                        SolarObjects[0].SetActive(false);
                        SolarObjects[1].SetActive(false);
                        break;

                    case 2:
                        SolarObjects[5].SetActive(false);
                        timer = 15;
                        break;

                    case 3:
                        SolarObjects[6].SetActive(false);
                        timer = 15;
                        // hide extra star
                        SolarObjects[2].SetActive(false);
                        SolarObjects[3].SetActive(false);
                        break;

                    case 4:
                        SolarObjects[7].SetActive(false);
                        timer = 15;
                        break;

                    case 5:
                        SolarObjects[8].SetActive(false);
                        timer = 15;
                        break;

                    case 6:
                        SolarObjects[9].SetActive(false);
                        // The timer left at -1 and hold set to true end the sequence until
                        // buildPlanets clears hold.
                        timer = -1;
                        hold = true;

                        break;
                }
            }
        }
    }

    // ---------------- TURN OFF & ON SKYBOXF ----------------

    private void ObjectSkyboxSet(int idx)
    {
        // An index outside the array leaves the current skybox unchanged.
        for (int i = 0; i < skybox.Length; i++)
        {
            if (idx == i)
            {
                RenderSettings.skybox = skybox[idx];
            }
        }
    }
    #endregion
}
#endregion
