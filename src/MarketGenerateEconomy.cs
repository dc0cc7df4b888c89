/*
 * Derives a market of sixteen commodities from a pseudo-random fluctuation and the economy value
 * in slot 202. Market calls setMarket, which draws the fluctuation from myrand and passes both
 * values to genmarket. For each commodity, checkCargo first reads the previous line at slot 211
 * onward, so held cargo and the last purchase cost carry into the new line. That line is written
 * back to the same slot and, when the log folder exists, to the commander's market trade file.
 */
using System.IO;
using UnityEngine;

[CreateAssetMenu(fileName = "Data System", menuName = "Data System/MarketTrade", order = 5)]
public class MarketGenerateEconomy : ScriptableObject
{
	public gStringMemory stringMemory;
	public gStringFunction stringFunction;

	public FileFunctions fileFunctions;
	[System.Serializable]public class Product
    {
		public string commodity;
        public float price;
        public int stock;
		public int cargo;
        public float buy;
	    public Product() //Default Constructor
        {
		
        }
		void set(string commodity,float price,int stock,int cargo,int buy)
        {
        	this.commodity = commodity;
            this.price = price;
            this.stock = stock;
            this.cargo = cargo;
            this.buy = buy;
        }
    }

    /// <summary>
    /// genmarket writes into entries of this array without creating them, so each entry it reaches
    /// must already hold a Product.
    /// </summary>
    public Product[] products = new Product[20];
	int lastrand=0;
	public bool Market()
	{
		return setMarket();
	}
    
    bool setMarket()
	{
		int fluct=myrand();
		int ecomome=stringMemory.iGlobalStringGetInt(202);
		genmarket(fluct,ecomome);
		return true;
	}
	public void genmarket(int fluct, int ecomome)//galaxy generate market
	{
		// Columns 0 to 3 are base price, economy gradient, base supply and fluctuation mask;
		// column 5 indexes name_of_Commodity.
		int[] commodityTable =new int[]{19,  -2,  6,  1, 0,  0,
			            20,  -1, 10,  3,  0,  1,
			            65,  -3,  2,  7,  0,  2,
			            40,  -5,226, 31,  0,  3,
			            83,  -5,251, 15,  0,  4,
			           196,   8, 54,  3,  0,  5,
			           235,  29,  8,120,  0,  6,
			           154,  14, 56,  3,  0,  7,
			           117,   6, 40,  7,  0,  8,
			            78,   1, 17, 31,  0,  9,
			           124,  13, 29,  7,  0, 10,
			           176,  -9,220, 63,  0, 11,
			            32,  -1, 53,  3,  0, 12,
			            97,  -1, 66,  7,  1, 13,
			           171,  -2, 55, 31,  1, 14,
			            45,  -1,250, 15,  2, 15,
			            53,  15,192,  7,  0, 16};
				 
		string[] name_of_Commodity={"Food", 
			       "Textiles",
			       "Fuel",
			       "Slaves",
			       "Liquor-Wines",
			       "Luxuries",
			       "Narcotics",
			       "Computers",
			       "Machinery",
			       "Metals",
			       "Firearms",
			       "Electronics",
			       "Minerals",
			       "Gold",
			       "Gem-Stones",
			       "Alien Items",
			       string.Empty};
		
	    int numberOfCargo=0;
	    int i=0;
	    int units=0;
	    string outPutDescription="Galaxy Trade Net\n";
	    outPutDescription+="Commodity    Price   Quantity   Cargo   Prev. Cost\n";
	    
		// The bound stops one row early, so the final row, which names the empty entry, is never
		// priced.
		for (int j=0;j<commodityTable.Length-6;j+=6)
		{	
		    int basePrice = commodityTable[j];
		    int gradientPrice = commodityTable[j+1];
		    int baseSupply = commodityTable[j+2];
		    int maskFluct =commodityTable[j+3];
		    
		    string comodityname=name_of_Commodity[commodityTable[j+5]];
		    
		    // Example for row 0 with economy 2 and fluct&6 = 4: units = -4, so stock is
		    // (6+4+4)&255&63 = 14 and price is ((19+4-4)&255)*6 = 114. A stock sum with bit 7 set
		    // after &255, a negative byte, leaves no stock.
		    units = ecomome * gradientPrice;//gradientPrice*e_factor
		    
		    int mrand=fluct & maskFluct;
		    
	   		numberOfCargo=baseSupply+mrand-units;
	    	numberOfCargo &= 255;
	    	if((numberOfCargo & 128) != 0) 
				numberOfCargo=0;
        	
        	int newinventory_count=numberOfCargo & 63;
        	products[i].stock=newinventory_count;
        	
	    	numberOfCargo = basePrice + mrand + units;
      		numberOfCargo&=255;
      		products[i].price=numberOfCargo*6;
        	if(products[i].price<=0)
				products[i].stock=0;
			
			// buy starts at the new price; checkCargo may replace it with the stored purchase
			// cost.
			products[i].buy=products[i].price;
        	products[i].commodity=comodityname;
			products[i].cargo=0;
        	string getCargo=checkCargo(comodityname,i);
        	outPutDescription=outPutDescription+getCargo+"\n";
        	// The log name comes from the player name in slot 181. The whole text so far is saved
        	// on each row, so the file ends with the full table.
        	string pn=stringMemory.iGlobalStringGet(181);
        	string localpath=System.Environment.ExpandEnvironmentVariables("%USERPROFILE%\\My Documents");
			localpath=stringFunction.iStringReplace(localpath,"\\","/");
			pn=stringFunction.iStringReplace(pn, "\t", string.Empty);
			string filen=localpath+("/ZenveLio/G5 Galactic Highway/Resources/LogFile/Market Trade-"+pn+" .txt");
			if(Directory.Exists(Path.GetDirectoryName(filen)))
			{
        	
        	fileFunctions.iFileSaveText(filen,outPutDescription);
	        }
	        else
				Debug.Log("Error: Folder does not exist. "+filen);
        
        	// Storing the line in slot 211+i is what lets checkCargo recover cargo and cost on the
        	// next run.
        	stringMemory.iGlobalStringSet(getCargo,i+211);
			i++;
			if(i>=products.Length)//no more that or it crashes
				i=products.Length-1;
		}
    }
    
    /// <summary>
    /// The shifts and adds compute (3677*lastrand + 3680) masked to a non-negative int, and
    /// lastrand keeps that result minus 1; the first call returns 3680.
    /// </summary>
    int myrand()
	{
     	int randNum=((((((((((lastrand<<3)-lastrand)<<3)+lastrand)<<1)+lastrand)<<4)-lastrand)<<1)-lastrand+3680)&0x7FFFFFFF;
     	lastrand = randNum-1;
		return randNum;
	}
	/// <summary>
	/// A stored line with at least five comma fields supplies buy from field 4, and cargo from
	/// field 3 when that value is above 0. Returns commodity, price, stock, cargo and buy joined by
	/// commas.
	/// </summary>
	string checkCargo(string name,int i)
	{
		int amount=0;
		string tempstring=stringMemory.iGlobalStringGet(211+i);
		string[] myp=stringFunction.iStringSplit(tempstring,",");
		if(myp.Length>4)
		{amount=stringFunction.iStringValInt(myp[3]);
		products[i].buy=stringFunction.iStringValInt(myp[4]);
        products[i].commodity=name;
        }
        if(amount>0)
		products[i].cargo=amount;
		string outp=products[i].commodity+ "," + products[i].price+ "," + products[i].stock+ "," + products[i].cargo+ ","+ products[i].buy;
        return outp;
	}
	
	/// <summary>
	/// Returns the first index whose entry equals match exactly, or -1.
	/// </summary>
	public int searchString(string[] str,string match)//
	{
	   for(int i=0;i<str.Length;i++)
	   {
		if(str[i]==match)
		   return i;
		}
     return -1;
	}
}
