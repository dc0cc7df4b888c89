/*
 * Runs an equipment shop screen. Opening it swaps to the monitors camera, hides the player ship,
 * and loads fifteen product records and the player's credits from numbered global string slots.
 * While open, each frame reads arrow keys to move the selection and buy, redraws a text table, and
 * shows a picture and caption for the selected item. A purchase changes the in-memory products and
 * writes the credit balance straight back to slot 190. Product records return to slots 229 onward,
 * and to a text report, only when the save button is clicked after a purchase attempt.
 * CloseEquipment reverses the camera and visibility changes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class EquipmentMarket : MonoBehaviour {
    public FileFunctions fileFunctions;
    public gStringMemory stringMemory;
    public gStringFunction stringFunction;

    public MouseManager OBJ;
    
    public Text textHeader;
    public Text textAreaObj;
    public Text textFooter;
    
    [SerializeField] 
    private GameObject SaveButton;
    [SerializeField] 
    private GameObject NextButton;
    [SerializeField] 
    private GameObject PrevButton;
    
    public GameObject m_RawImage;
    
    public Canvas mainCanvas;
    public RectTransform ModalWindowRT;

    public GameObject PlayerShip;
    public CameraManager cameraManager;

    /// <summary>
    /// One shop row. set takes whole numbers but stores them in float fields, and buy holds the
    /// count bought so far; in buy() a negative count makes the item unbuyable.
    /// </summary>
    [Serializable]
    public class Product
    {
        public string commodity;
        public string brand;
        public float price;
        public float tech;
        public float buy;

        public void set(string commodity, string brand, int price, int tech, int buy)
        {
            this.commodity = commodity;
            this.brand = brand;
            this.price = price;
            this.tech = tech;
            this.buy = buy;
        }
    }

    /// <summary>
    /// Sixteen elements, but only indices 0 to 14 are loaded, shown, selected and saved.
    /// initializeProducts calls set on existing elements, so each element it reaches must be
    /// non-null.
    /// </summary>
    public Product[] products = new Product[16];



    private GameObject newGO;
    private Text myText;
    private int totalProducts;
    private string player;
    public float credits;
    private int IDX;
    /// <summary>
    /// Base slot for the product records: product n is read from and saved to global slot 229 + n.
    /// </summary>
    private int localMemory;
    private int move;
    /// <summary>
    /// Key repeat delay. It is set to 20 after an action and drained by 100 per second, so a held
    /// key acts about every 0.2 s; -1 means ready.
    /// </summary>
    private float kTime;
    /// <summary>
    /// True after a Right-key press since the last save; it gates saveCargo.
    /// </summary>
    private bool unsaved;
    private bool openMarket;
    
    // Start is called before the first frame update
    void Start()
    {
        localMemory = 229;
        unsaved = false;
        showButtons(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing here runs until openEquipMarket has set openMarket.
        if (openMarket)
        {
            equipMarket();
            // The rectangle 99,7,50,24 is the save button's area. Hovering overrides the footer
            // text that equipMarket just set, and the same rectangle is tested for clicks below.
            if (OBJ.iMouseOverArea(99f, 7f, 50f, 24f))
            {
                textFooter.color = new Color(0, 255, 255, 255);
                textFooter.text = "Click to confirm sales transaction ";
            }
            else
            {
                textFooter.text = "Select Product: Up/Down - Buy Sell: Right/Left keys ";
            }
            if (OBJ.iMouseOverAreaClick(SaveButton, 99f, 7f, 50f, 24f, new Color(0.00f, 1.00f, 1.00f, 1.00f)))
            {
                // A click saves only when there are unsaved purchases, but the click sound plays
                // either way.
                if (unsaved == true)
                {
                    saveCargo();
                    unsaved = false;
                }
                FindObjectOfType<SoundManager>().aPlay("menuButton");
            }
        }
    }

    public void CloseEquipment()
    {
        // Clearing openMarket stops Update from drawing and reading keys. The caption object is
        // emptied and hidden rather than destroyed, so setEquipMarket reuses it on the next
        // opening.
        openMarket = false;

        PlayerShip.gameObject.SetActive(true);
        showButtons(false);
        if (myText != null)
        {
            myText.text = string.Empty;
            myText.enabled = false;
        }

        m_RawImage.SetActive(false);
        
        cameraManager.cShow("FollowCamera");
        cameraManager.cHide("MonitorsCamera");
    }

    public void openEquipMarket()
    {
        cameraManager.cHide("FollowCamera");
        cameraManager.cShow("MonitorsCamera");
        // Products and credits are loaded before openMarket is set, so the first Update already
        // has data to draw.
        setEquipMarket();
        openMarket = true;
    }

    private void setEquipMarket()
    {
        FindObjectOfType<SoundManager>().aPlay("menuButton");
        localMemory = 229;
        // With sixteen elements this is 15, so the load and display loops cover indices 0 to 14.
        totalProducts = products.Length - 1;
        unsaved = false;
        SaveButton.SetActive(true);
        NextButton.SetActive(false);
        PrevButton.SetActive(false);

        PlayerShip.gameObject.SetActive(false);
        
        // Credits come from slot 190, and a negative stored value is shown and used as 0.
        int pCredit = stringMemory.iGlobalStringGetInt(190);
        if (pCredit >= 0)
        {
            credits = pCredit;
        }
        else
        {
            credits = 0;
        }
        // Slot 181 holds the commander name used in the header.
        player = stringMemory.iGlobalStringGet(181);
        
        // Each opening starts on the first product with keys ready to act.
        IDX = 0;
        kTime = -1;

        textHeader.enabled = true;
        // The caption text object is built once under the main canvas and kept for later openings.
        if (myText == null)
        {
            newGO = new GameObject("myTextGO");
            newGO.transform.SetParent(mainCanvas.transform);
            myText = newGO.AddComponent<Text>();
            myText.text = string.Empty;
            myText.enabled = true;
            newGO.SetActive(true);
        }
        initializeProducts();
        m_RawImage.SetActive(true);
        displayImage();
    }
    
    public void equipMarket()
    {
        if(kTime > 0)
        {
            // Drains the repeat delay by frame time. Example: from 20 at 60 frames per second it
            // needs about 12 frames to reach zero.
            kTime -= 100.0f * Time.deltaTime;
        }
        if (kTime <= 0) { kTime = -1; }
        // Up and Down are one if/else chain, so only one of them acts per frame. Each wraps over
        // indices 0 to 14 and refreshes the picture.
        if (Input.GetKey(KeyCode.UpArrow) && kTime < 0)
        {
            SaveButton.SetActive(true);
            moveUp();
            kTime = 20;
            move++;

            displayImage();
        }
        else if (Input.GetKey(KeyCode.DownArrow) && kTime < 0)
        {
            SaveButton.SetActive(true);
            moveDown();
            kTime = 20;
            move--;

            displayImage();
        }
        else { move = 0; }
        // Right tries to buy one unit of the selected product and marks the data unsaved even when
        // buy() rejects the purchase.
        if (Input.GetKey(KeyCode.RightArrow) && kTime < 0)
        {
            buy();
            kTime = 20;
            unsaved = true;
        }
        display();
        textFooter.color = new Color(0, 255, 255, 255);
        textFooter.text = "Select Product: Up/Down - Buy Sell: Right/Left keys ";
    }
    
    
    private int checkStock(string[] stk)
    {
        int stkLength = stk.Length;
        if (stkLength > 3)
        {
            return stringFunction.iStringValInt(stk[3]);
        }
        else
        {
            return 0;
        }
    }
    
    /// <summary>
    /// Buys one unit only if the product's tech is not above the planet tech level in slot 205 and
    /// its price is positive and affordable. Example: credits 500, price 120 and buy 0 give buy 1
    /// and credits 380.
    /// </summary>
    void buy()
    {
        float tch = stringMemory.iGlobalStringGetInt(205);
        float pTech = products[IDX].tech;
        if (pTech <= tch)
        {
            if (products[IDX].price > 0 && credits >= products[IDX].price)
            {
                if (products[IDX].buy >= 0)
                {
                    products[IDX].buy += 1;
                    credits -= products[IDX].price;
                }
                else
                {
                    products[IDX].price = 0;
                }
                // The balance is written to slot 190 at once, so it persists even if the product
                // records are never saved.
                stringMemory.iGlobalStringSet("" + credits, 190);
            }
        }
    }

    void moveUp()
    {
        // Wraps from 0 up to 14, the last row the table shows.
        IDX--;
        if (IDX < 0)
        {
            IDX = 14;
        }
    }
    void moveDown()
    {
        IDX++;
        if (IDX > 14)
        {
            IDX = 0;
        }
    }
    /// <summary>
    /// Rebuilds the header and the whole table from the current products every frame.
    /// </summary>
    void display()
    {
        string disTab;
        string value;
        
        string dataPos = stringMemory.iGlobalStringGet(182);
        string dataSector = stringMemory.iGlobalStringGet(183);
        // Slot 182 holds a comma record of which fields 0, 1 and 2 are used, so it needs at least
        // three fields. HyperSpaceJump writes it as planet,x,z.
        string[] positionD = stringFunction.iStringSplit(dataPos, ",");
        disTab = positionD[0] + " " + dataSector + "." + positionD[1] + "." + positionD[2] + " -- COMMANDER " + player;
        
        textHeader.color = new Color(0, 255, 255, 255);
        textHeader.text = disTab;
        
        disTab = " Equipment Option         Price GC  Tech   Buy GC\n";
        float lavg = 0.0f;
        for (int n = 0; n < totalProducts; n++)
        {
            string pspace = " ";
            float tlength = products[n].commodity.Length;
            // Pads names to a fixed column. Example: a 10-character name gives 15 loop passes on
            // top of the starting space, so 16 spaces; names of 25 or more characters get just the
            // one space.
            tlength = 25 - tlength;
            for (int a = 0; a < tlength; a++)
            {
                pspace += " ";
            }
            // The selected row is marked by a leading < here and a trailing > after its buy value.
            if (IDX == n)
            {
                disTab += "<" + products[n].commodity + pspace + " ";
            }
            else
            {
                disTab += " " + products[n].commodity + pspace + " ";
            }
            
            value = "" + products[n].price;
            // Zero values print as nill. The test is on the text, so only a value that prints
            // exactly as 0 matches.
            if (value == "0") { value = "nill";}
            disTab += value + " " + stringFunction.iStringReturnSpaces(value, " ", 6) + " ";
            
            value = "" + products[n].tech;
            if (value == "0") { value = "nill";}
            disTab += value + " " + stringFunction.iStringReturnSpaces(value, " ", 6) + " ";
            
            value = "" + products[n].buy;
            if (value == "0") { value = "nill"; }
            if (IDX == n) { value += ">"; }
            disTab += value + "\n";
            // Sums the units bought over all rows, shown below as the equipment load.
            lavg += products[n].buy;
        }

        float bp = stringMemory.iGlobalStringGetInt(205);
        disTab += " Current Planet Tech Level: " + bp;
        disTab += "\n Equipment load: " + lavg;
        value = "" + credits;
        disTab +="\n\n Credit Balance: " + value;
        textAreaObj.enabled = true;
        textAreaObj.fontSize = 80;
        textAreaObj.color = new Color(0, 255, 255, 255);
        textAreaObj.lineSpacing = 1.25f;
        textAreaObj.text = disTab;
    }

    /// <summary>
    /// Chooses a texture from Resources under images/market/ and a two-line caption, both by IDX.
    /// The tables are indexed like the products, so picture and row match only when the stored
    /// records follow this order.
    /// </summary>
    private void displayImage()
    {
        string[] cPath =
        {
            "Escape Capsule",
            "Ranger Escape Capsule",
            "Fuel Tank 8Ly",
            "Large Cargo Bay",
            "Large Fuel Capacity 20Ly",
            "Homing Missile",
            "Pulse Laser",
            "Beam Laser",
            "Energy Bomb",
            "Extra Energy Unit",
            "Fuel Scoops",
            "Docking Computers",
            "G7-Galactic Hyperdrive",
            "Mining Lasers",
            "Military Lasers",
            "",
            ""
        };
        string[] cText =
        {
            "Escape Capsule\nSafe Engineering",
            "Ranger Escape Capsule\nSafe Engineering",
            "Fuel Tank 8Ly\nStar Flite",
            "Large Cargo Bay 40T\nStar Flite",
            "Large Fuel Capacity 20Ly\nStar Filte",
            "Homing Missile\nJohnson&Co.",
            "Pulse Laser\nAbility Systems",
            "Beam Laser\nAbility Systems",
            "Energy Bomb\nAbility Systems",
            "Extra Energy Unit\nAbility Systems",
            "Fuel Scoops\nRino-Javis-Manfacturing",
            "Docking Computers\nElectronic Overdrive",
            "G7-Galactic Hyperdrive\nKelvin",
            "Mining Lasers\nVaporLasers",
            "Military Lasers\nVaporLasers",
            "",
            ""
        };
        string imagePath = "images/market/" + cPath[IDX];
        // Resources.Load gives null when no asset exists at that path, which leaves the image
        // empty.
        Texture cTex = Resources.Load(imagePath) as Texture;
        RawImage rawImage = m_RawImage.GetComponent<RawImage>();
        rawImage.texture = cTex;
        
        Font ArialFont = (Font)Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");
        myText.font = ArialFont;
        myText.color = new Color(0, 255, 255, 255);
        myText.fontSize = 24;
        // Places the caption box at a fixed offset on the canvas.
        myText.rectTransform.anchoredPosition = new Vector3(-450, -533, 0);
        myText.rectTransform.sizeDelta = new Vector2(450, 270);
        myText.enabled = true;
        
        myText.text = "" + cText[IDX];
    }

    /// <summary>
    /// Writes each of products 0 to 14 back to slot 229 + n as commodity,brand,price,tech,buy, the
    /// five-field form initializeProducts expects.
    /// </summary>
    void saveCargo()
    {
        float cSpace = 0;
        string cContent = "\nGalaxy Equipment Market\n\n";
        cContent += "Commander " + stringMemory.iGlobalStringGet(181) + "\n\n";
        for(int n = 0; n < products.Length - 1; n++)
        {
            string buffer = products[n].commodity + "," + products[n].brand + "," + products[n].price + "," + products[n].tech + "," + products[n].buy;
            stringMemory.iGlobalStringSet(buffer, localMemory + n);
            // The report shows each record with commas replaced by --.
            cContent += stringFunction.iStringReplace(buffer, ",", "--") + "\n\n";
        }
        cContent += "Cargo Hold " + cSpace + "Tonns\n\n";
        cContent += "Galaxy Credits GC" + stringMemory.iGlobalStringGet(190) + "\n\n";
        
        // The whole report text is saved to assets/resources/EquipmentData.txt.
        fileFunctions.iFileSaveText("assets/resources/EquipmentData.txt", cContent);
    }

    /// <summary>
    /// Only records that split into exactly five fields overwrite a product; any other record
    /// leaves that element's previous values in place.
    /// </summary>
    void initializeProducts()
    {
        for (int n = 0; n < totalProducts; n++)
        {
            string line = stringMemory.iGlobalStringGet((localMemory) + n);
            string[] buffer = stringFunction.iStringSplit(line, ",");
            if (buffer.Length == 5)
            {
                string commodity;
                string brand;
                int price;
                int tech;
                int stocks;

                if (buffer[0] != string.Empty) { commodity = (buffer[0]); } else { commodity = string.Empty; }
                if (buffer[1] != string.Empty) { brand = (buffer[1]); } else { brand = string.Empty; }
                // Empty numeric fields become 0, which the table then shows as nill.
                if (buffer[2] != string.Empty) { price = stringFunction.iStringValInt((buffer[2])); } else { price = 0; }
                if (buffer[3] != string.Empty) { tech = stringFunction.iStringValInt((buffer[3])); } else { tech = 0; }
                if (buffer[4] != string.Empty) { stocks = stringFunction.iStringValInt((buffer[4])); } else { stocks = 0; }
                
                products[n].set(commodity, brand, price, tech, stocks);
            }
        }
    }

    /// <summary>
    /// Sets the save, next and previous buttons together; setEquipMarket then shows only the save
    /// button.
    /// </summary>
    void showButtons(bool show)
    {
        SaveButton.SetActive(show);
        NextButton.SetActive(show);
        PrevButton.SetActive(show);
    }
}
