/*
 * Runs a planetside trading screen. openMarket calls setMarket once per visit, which loads product
 * records from global string slots starting at 211 into products and shows the screen. While
 * activeMarket is set, Update calls Market each frame. Arrow keys move the cursor IDX and buy or
 * sell one unit, and credits are written back to slot 190 at every trade. Product records are
 * written back only when Save is clicked with unsaved trades, and saveCargo first pours bought
 * fuel into the ship's tank. CloseMarket clears the screen and resets reload, so the next
 * openMarket reloads the data.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MarketTradeAccess : MonoBehaviour{

	//-------------------------------------------------
	//	MarketTrade Access Scripts
	// 	for use with Star Flight Planetside Canvas
	//-------------------------------------------------

	public gStringMemory 		stringMemory;
	public gStringFunction 		stringFunction;
	public FileFunctions        fileFunctions;
	public MouseManager			OBJ; // Script helps with mouse position checks
	public MarketGenerateEconomy	MarketEconomy;

	public Text 				textHeader; 	// Text object
	public Text 				textAreaObj; 	// Text object
	public Text                 textFooter;

	[SerializeField] GameObject SaveButton;
	[SerializeField] GameObject NextButton;
	[SerializeField] GameObject PrevButton;

	public GameObject			m_RawImage; 	// Image for mission screen display
	
	public Canvas 				mainCanvas;		// Live main canvas 

	public RectTransform 		ModalWindowRT;

	public GameObject 			PlayerShip;

	public CameraManager		cameraManager; // cameraManagers

	private GameObject  newGO = null;
	private Text			myText;

	private int totalProducts;
	private string planet;
	private string player;
	public	float credits; 
	private int  IDX;

	private int localMemory;
	private int move=0;
	/// <summary>
	/// Read once in Start from slot 249; display compares the summed cargo of all rows against it.
	/// </summary>
	private int cMax; // get max cargo load 
	private float kTime;
	/// <summary>
	/// Set by every buy or sell attempt in Market and cleared after the Save button writes the
	/// records.
	/// </summary>
	private bool unsaved = false;
	private bool activeMarket;
	/// <summary>
	/// Stays true after setMarket has run, so repeated openMarket calls don't reload product data;
	/// CloseMarket and a true MarketEconomy.Market() in Start clear it.
	/// </summary>
	private bool reload;

	[System.Serializable]
	public class Product{
		public string commodity;
		public float price;
		public float stock;
		public float cargo;
		public float buy;
		public float inHold;
		public float fuel;

		public void set(string commodity, int price, int stock, int cargo, int buy)
		{
			this.commodity = commodity;
			this.price = price;
			this.stock = stock;
			this.cargo = cargo;
			this.buy = buy;
		}
	}
	/// <summary>
	/// initializeProducts, display and saveCargo use indices 0 to Length-2, and moveUp and moveDown
	/// keep IDX within 0 to 15.
	/// </summary>
	public Product[] products = new Product[17];

	void Start(){

		unsaved = false;

		closeButtons ();

		if (MarketEconomy.Market()) 
		{
			reload = false;
		}

		FindObjectOfType<SoundManager> ().aPlay ("menuButton");
		cMax = stringMemory.iGlobalStringGetInt (249);
	}

	void Update(){
		
		// Menu Buttons: Header ==============================
		// move up,down
		// Execute buy sell
		
		if (activeMarket) {
			
			Market ();

			// Market, called just above, writes the default footer every frame; this replaces it
			// with the save hint while the mouse is over the Save area.
			if (OBJ.iMouseOverArea (99, 7, 50, 24)) {
				textFooter.color = new Color (0, 255, 255, 255);
				textFooter.text = "Click to confirm sales transaction ";
			} else {
				textFooter.text = "Select Product: Up/Down - Buy Sell: Right/Left keys ";
			}

			// Product records are saved only when a trade happened since the last save, while the
			// click sound plays either way.
			if (OBJ.iMouseOverAreaClick (SaveButton, 99, 7, 50, 24, new Color (0, 1, 1, 1))) { 
				 if (unsaved) {
					saveCargo ();
					unsaved = false;
				}

				FindObjectOfType<SoundManager> ().aPlay ("menuButton");
			}

		}

			
	}

	public void CloseMarket(){

		// Clearing activeMarket stops Update from calling Market, so keys no longer trade.
		activeMarket = false;

		PlayerShip.gameObject.SetActive (true); // turn on player ship

		closeButtons();

		// close the market
		textAreaObj.text = string.Empty;
		textAreaObj.enabled = false;

		if (myText != null)
		{
			myText.text = string.Empty;
			myText.enabled=false;
			m_RawImage.SetActive (false);
		}

		// Resetting reload makes the next openMarket call setMarket again and re-read the product
		// records.
		reload = false;

		cameraManager.cShow ("FollowCamera");
		cameraManager.cHide ("MonitorsCamera");
	}

	public void openMarket(){

		if (!reload) 
		{
			setMarket ();
			reload = true;
		}

	}

	/// <summary>
	/// Must run before Market: it sets localMemory, the base slot for the records that saveCargo
	/// also writes to, loads products and creates the myText that displayImage writes into.
	/// </summary>
	private void setMarket(){

		FindObjectOfType<SoundManager> ().aPlay ("menuButton");

		// initialize products
		localMemory = 211;
		stringMemory.iGlobalStringSet (string.Empty, 45);

		SaveButton.SetActive (true);

		// turn off player ship
		PlayerShip.gameObject.SetActive (false);

		// A negative value in slot 190 is treated as 0 credits.
		int credit = stringMemory.iGlobalStringGetInt (190);

		if (credit >= 0) {
			credits = credit;
		} else {
			credits = 0;
		}

		player = stringMemory.iGlobalStringGet (181);
		planet = stringMemory.iGlobalStringGet (183);
		// The cursor starts on the first product, and a kTime of 0 becomes -1 on the first Market
		// call, so the first key press acts at once.
		IDX = 0;

		kTime = 0;

		activeMarket = true;

		// System print info
		stringMemory.iGlobalStringSet (string.Empty, 45);

		// Activate header text on game screen
		textHeader.enabled = true;
		textAreaObj.color = new Color (0, 255, 255, 255);
		textAreaObj.enabled = true;
		textAreaObj.lineSpacing= 0.66f;

		initializeProducts(); // sets data from memeory


		// myText is created only once, parented to mainCanvas, and reused on later visits;
		// CloseMarket just empties and disables it.
		if (myText == null) 
		{
			newGO = new GameObject ("myTextGO");
			newGO.transform.SetParent (mainCanvas.transform);
			myText = newGO.AddComponent<Text> ();
			myText.text = string.Empty;
			myText.enabled=true;
			newGO.SetActive (true);
		}
			
		m_RawImage.SetActive (true);

		// displayImage writes into myText, so it has to come after the block above.
		displayImage ();

		// Set the Image Camera
		cameraManager.cHide ("FollowCamera");
		cameraManager.cShow("MonitorsCamera");
	}

	public void Market(){
		// kTime counts down at 100 units per second. At 60 fps that is about 1.67 per frame, so
		// the 20 set after a cursor move blocks repeats for about 0.2 s and the 10 set after a
		// trade for about 0.1 s.
		if (kTime > 0) {
			kTime -= 100*Time.deltaTime; // speed up the value
		}

		// reset kTime 
		if (kTime <= 0) {
			// Pinning at -1 keeps kTime negative, which is the condition every key check tests.
			kTime = -1;
		}

		// Move up  //-----------------------
		if (Input.GetKey (KeyCode.UpArrow) && kTime < 0) { // Check Commodities UP 
				SaveButton.SetActive (true);
				moveUp ();
				kTime = 20;
				move++;
				displayImage ();
			} 
		//-------------------------------
		else if (Input.GetKey (KeyCode.DownArrow) && kTime < 0) { // Check Commodities DOWN
				SaveButton.SetActive (true);
				moveDown ();
				kTime = 20;
				move--;
				displayImage ();
			}
		//-------------------------------
		else {
			move = 0;
		}

		//--------------------------------
		if (Input.GetKey (KeyCode.LeftArrow) && kTime<0) {
			sell (); 
			kTime = 10;
			unsaved = true;
		}
		//--------------------------------
		if (Input.GetKey (KeyCode.RightArrow) && kTime<0) {  
			buy ();
			kTime = 10;
			unsaved = true;
		}

		// UpdateUI
		display ();
		textFooter.color = new Color (0, 255, 255, 255);
		textFooter.text = "Select Product: Up/Down - Buy Sell: Right/Left keys ";
	}

	//------------------General Function---------------------------------------
	private int checkStock(string[] stk){

		int length = stk.Length;

		if (length>3){
			int stock = stringFunction.iStringValInt(stk[3]);
			return stock;
		}

		return 0;
	}

	private void sell ()
	{ 
		//SELL 
		float cargo = products [IDX].cargo; // cargo

		float price = products [IDX].price;

		// Selling needs at least one unit in the hold; neither market stock nor credits limit a
		// sale.
		if (cargo == 0) {
			return;
		}

		products [IDX].cargo--; // take away from cargo
		products [IDX].stock++; // add it to market stock

		credits = credits + price; // add the cash

		// Once the hold is empty the last purchase price is cleared, so the Prev. Gc column shows
		// nill.
		if (products [IDX].cargo == 0) {
			products [IDX].buy = 0;
		}
			
		// save the credits balance
		stringMemory.iGlobalStringSet (string.Empty+credits, 190);
	}

	private void buy ()
	{ 
		//BUY
		float stock = products [IDX].stock; // stock

		float price = products [IDX].price;

		// Buying needs enough credits and market stock; for example, price 12 with 10 credits does
		// nothing.
		if (credits < price) {
			return;
		}

		if (stock == 0) {
			return;
		}

		products [IDX].cargo++; // add to local cargo
		products [IDX].stock--; // subtract from gloval stock

		credits = credits - price; // subtract the cash
			
		// Records the price paid, shown in the Prev. Gc column.
		products [IDX].buy = products [IDX].price;

		// save the credits balance
		stringMemory.iGlobalStringSet (string.Empty+credits, 190);
	}


	/// <summary>
	/// moveUp wraps from 0 to 15 and moveDown from 15 to 0, matching the sixteen entries of
	/// displayImage's name and info arrays.
	/// </summary>
	private void moveUp ()
	{
		IDX = IDX - 1;

			if (IDX < 0) {
				IDX =  15;
			}
	}

	private void moveDown(){
		IDX = IDX + 1;

			if (IDX > 15) {
				IDX =  0;
			}
	}

	private void display ()
	{
		
		string line;
		string next="\n\n";
		string nextPlus;

		string lineFW;

		// display coordinates of ship in the pretty top screen		
		string mapLoc = stringMemory.iGlobalStringGet(182);

		// The slot 182 value has to split into at least three comma parts, which fill the header
		// around the planet name.
		string[] coords = stringFunction.iStringSplit (mapLoc,",");
		line = coords [0] + " " + planet + "." + coords [1] + "." + coords [2] + " -- COMMANDER " + player;
		textHeader.color = new Color(0,255,255,255);
		textHeader.text = line;

		float tCargo=0;

		//header
		line = " Commodity  Price Gc  Quantity  Cargo   Prev. Gc\n";

		// going to work with arrays now
		for (int v = 0; v < totalProducts; v++) {
			lineFW = " ";

			// Pads each name to a fixed column of 13 minus its length; "Food" has 4 letters and
			// gets 9 spaces after the leading one.
			float spaces = products [v].commodity.Length;
			spaces = 13 - spaces;
			for (int s = 0; s < spaces; s++) {
				lineFW += " ";
			}

			// The selected row is framed by "<" here and ">" after its last column.
			if (IDX == v) {
				line = line + "<" + products [v].commodity + lineFW +" "; 
			} else {
				line = line + " " + products [v].commodity + lineFW +" ";
			}
			nextPlus = string.Empty+products[v].price;

			// A zero in any column is shown as "nill".
			if (nextPlus == "0") {
				nextPlus = "nill";
			} 

			line = line + nextPlus + " " + stringFunction.iStringReturnSpaces (nextPlus, " ", 6) + " ";
			nextPlus = string.Empty+products[v].stock;
			if (nextPlus == "0") {
				nextPlus = "nill";
			} 				
			line = line + nextPlus + " " + stringFunction.iStringReturnSpaces (nextPlus, " ", 6) + " ";
			nextPlus = string.Empty+products[v].cargo;
			if (nextPlus == "0") {
				nextPlus = "nill";
			} 
			line = line + nextPlus + " " + stringFunction.iStringReturnSpaces (nextPlus, " ", 6) + " ";
			nextPlus = string.Empty+products[v].buy;
			if (nextPlus == "0") {
				nextPlus = "nill";
			} 

			if (IDX == v) {
				nextPlus = nextPlus + ">";
			}
			line = line  + nextPlus +"\n";
			tCargo = tCargo + products [v].cargo;
		}

		// check cargo load
		if (tCargo > cMax) {
			next = "\nWarning: Cargo Bay reached its maximum load. "+cMax+"\n";
		}

		// credits
		nextPlus = string.Empty+credits;
		line = line + " Cargo Load  " + stringFunction.iStringReturnSpaces (nextPlus, " ", 26)+tCargo+next;
		line = line + " Credit Balance: " + nextPlus;

		// The cargo total is written to slot 244 on every redraw.
		stringMemory.iGlobalStringSet (string.Empty+tCargo,244);
		textAreaObj.fontSize = 95;
		textAreaObj.color = new Color (0,255,255,255);
		textAreaObj.lineSpacing = 1.25f;
		textAreaObj.text = line;
	}

	private void displayImage ()
	{

		// Both arrays are indexed by IDX; index 2 is Fuel, the same index saveCargo treats as
		// fuel.
		string[] name = { "Food", "Textiles", "Fuel", "Slaves", "Liquor-Wines", "Luxuries", "Narcotics", "Computers", "Machinery", "Metals", "Firearms", "Electronics", "Minerals", "Gold", "Gem-Stones", "Alien Items" };
		string[] info = { "Food\nGeneral food Commodities",
			"Textiles\nLatest in fassion and Workwear",
			"Fuel\nFuel supplies",
			"Warning\nSlave trading is banned by the Galaxtic Trade Commision",
			"Liquor-Wines\nWine, Beer, Spirits and other General Beverages",
			"Luxuries\nLuxury goods like Funiture and Personal items",
			"Narcotics\nNarcotice trading is banned by the Galaxtic Trade Commision",
			"Computers\nSpace ship and general use computers",
			"Machinery\nScientific, Space and General farming",
			"Metals\nGeneral Construction Materials",
			"Firearms\nHand held weapons. May be banned in some planet systems",
			"Electronics\nMedical and General electronics",
			"Minerals\nAll types of Raw Materials including Precious Metals for Manufacturing to Farming",
			"Gold\nLegal gold trading can vary in some planet systems",
			"Gem-Stones\nDecorative jewelery",
			"Alien Items\nAlien artifacts Warning: Desecration of any sacred sites is an offence under Galactic law"};

		// For example, IDX 0 loads the texture at Resources path "images/market/Food".
		string imgName = "images/market/" + name [IDX];

		Texture m_texture = Resources.Load (imgName) as Texture;

		RawImage planetImage = m_RawImage.GetComponent<RawImage>(); // get canvas
		planetImage.texture = m_texture;
										
		//----------------------------------------------

		Font FontArial = (Font)Resources.GetBuiltinResource (typeof(Font), "Arial.ttf");
		myText.font = FontArial;
		myText.color = new Color(0,255,255,255);
		myText.fontSize = 24;
		myText.rectTransform.anchoredPosition = new Vector3 (-450, -533, 0f);
		myText.rectTransform.sizeDelta = new Vector2 (450, 270);
		myText.enabled=true;
		myText.text = string.Empty + info [IDX];


	}

	private void saveCargo(){

		planet = stringMemory.iGlobalStringGet (183);

		float totCargo = 0;

		float fuelRes = stringMemory.iGlobalStringGetFloat (186);
		// The slot 246 value is scaled by 1000, so one cargo unit of fuel equals 1000 tank units.
		float maxFuel = stringMemory.iGlobalStringGetFloat (246)*1000;

		// Covers the same rows as initializeProducts and writes each record back to the slot it
		// was read from, in the same five-field format.
		for (int k = 0; k < products.Length-1; k++) {

			if (k == 2) { // Fuel
				if (fuelRes < maxFuel) {
					
					// Example: tank 3000, max 5000, 4 units in the hold. shareFuel fills the tank
					// to 5000 and returns 2000, leaving 2 units. With 1 unit the tank reaches 4000
					// and the hold empties. The division below is integer, so any remainder under
					// 1000 is dropped.
					int newFuelcargo = shareFuel (fuelRes, products [k].cargo, maxFuel);

					products [k].cargo = newFuelcargo / 1000; // the hold keeps the fuel the tank could not take
				}
			}
				
			string result = products [k].commodity + "," + products [k].price + "," + products [k].stock + "," + products [k].cargo + "," + products [k].buy;
			stringMemory.iGlobalStringSet (result, localMemory + k);
			totCargo = totCargo + (1 * products [k].cargo);
		}

	}
	/// <summary>
	/// Writes the new tank level to slot 186 and returns the overflow in tank units, which is 0
	/// when the whole cargo fits.
	/// </summary>
	private int shareFuel(float fuelRes, float cFuel, float maxFuel){

		// calc available resource space
		float tFuel = maxFuel - fuelRes;

		// empty the cargo
		if (cFuel*1000 < tFuel) {
			fuelRes = fuelRes + cFuel*1000;	
			tFuel = 0;
		} else  {
			fuelRes = fuelRes + cFuel*1000;		
			tFuel = fuelRes - maxFuel;

			if (fuelRes > maxFuel){
				fuelRes = maxFuel;
			}
		}
		stringMemory.iGlobalStringSet (string.Empty + fuelRes, 186);
		return (int)tFuel;
	}

	private void initializeProducts()
	{

		totalProducts = products.Length-1;

		for (int v = 0; v < totalProducts; v++)
		{

			string pro = stringMemory.iGlobalStringGet (localMemory + v);
			string[] results = stringFunction.iStringSplit (pro, ",");

			// A record is loaded only when it is non-empty and splits into exactly five fields;
			// otherwise the row keeps its previous values.
			if (results.Length == 5) {
				
				if (pro != string.Empty) {

					int price, cargo, stock, buy;
					string coms;

					// An empty field becomes an empty name or 0.
					if (results [0] != string.Empty) {
						coms = results [0];
					} else {
						coms = string.Empty;
					}

					if (results [1] != string.Empty) {
						price = stringFunction.iStringValInt (results [1]); 
					} else {
						price = 0;
					}

					if (results [2] != string.Empty) {
						stock = stringFunction.iStringValInt (results [2]); 
					} else {
						stock = 0;
					}

					if (results [3] != string.Empty) {
						cargo = stringFunction.iStringValInt (results [3]); 
					} else {
						cargo = 0;
					}

					if (results [4] != string.Empty) {
						buy = stringFunction.iStringValInt (results [4]); 
					} else {
						buy = 0;
					}

					products [v].set (coms, price, stock, cargo, buy);
				}
			}

		}
	}

	private void closeButtons(){
		// Start and CloseMarket call this; setMarket and cursor moves in Market turn Save back on.
		SaveButton.SetActive (false);
		NextButton.SetActive (false);
		PrevButton.SetActive (false);
	}

}
