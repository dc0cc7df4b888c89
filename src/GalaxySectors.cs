/*
 * Builds the 256 systems of one galaxy from a three-word seed and stores each one as a
 * comma-separated record in shared string memory. Awake loads the player's log file and builds a
 * first sector. Update then polls slot 120, so other code can ask for a rebuild by writing a value
 * of 0 or more there. GenerateGalaxySector picks the galaxy number from shared slots and calls
 * buildgalaxy. buildgalaxy twists the base seed once per galaxy number and then calls makesystem
 * 256 times on the same seed object, so each system depends on every earlier step. makesystem
 * derives the numbers and the name, and goat_soup writes the description by expanding tokens with
 * its own byte generator.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class GalaxySectors : MonoBehaviour
{
	public gStringFunction stringFunction;
	public gStringMemory stringMemory;
	public FileFunctions fileFunctions;

	
	[System.Serializable] public class galaxyProperties
	{
		public int galsize;
		public int curPlanet;
		public int planNumber;
		public int galaxynumber;
		public uint lastX;
		
		public galaxyProperties()
		{
			galsize=0;
			curPlanet=0;
			planNumber=0;
			galaxynumber=0;
			lastX=0;
		}
	}

	/// <summary>
	/// Three generator words that tweakseed and nextgalaxy change in place, so every holder of the
	/// same instance sees each step.
	/// </summary>
	[System.Serializable] public class SeedType
	{
		public uint w0;
		public uint w1;
		public uint w2;
		
		public SeedType() 
	    {
		}
	}
	/// <summary>
	/// Starting seed words; buildgalaxy copies them into seed before each build, so a given galaxy
	/// number always starts from the same values.
	/// </summary>
	[System.Serializable] public class BaseType
	{
		public uint base0;
		public uint base1;
		public uint base2;
		
		public BaseType() 
	    {
	    base0=0x5A4A;
		base1=0x0248;
		base2=0xB753;
		}
	}
	[System.Serializable] public class PlanetSystem
	{
		public int currentplanet;
		public uint x;
		public uint y; 
		public int radius;
		public int economy;
		public int govtype;
		public int techlev;
		public int population;
		public int productivity;
		public int HC;
		public string hazard;
		public string[] names;
		public string description;
		public string planetFrame;
		public PlanetSystem() 
	    {
		  names=new string[10];
		  currentplanet=0;
		  x=0;
		  y=0;
		  economy=0;
		  govtype=0;
		  techlev=0;
		  population=0;
		  productivity=0;
		  radius=0;
		  HC=0;
		  hazard=string.Empty;
		  names[0]=string.Empty;
		  description=string.Empty;
		}
	}
	/// <summary>
	/// Byte-sized state for gen_rnd_number, taken from the low and high bytes of w1 and w2.
	/// </summary>
	[System.Serializable] public class GoatSoupSeed
	{
		public uint ga;
		public uint gb;
		public uint gc;
		public uint gd;
		
		public GoatSoupSeed(SeedType seednew) 
	    {
		  ga=seednew.w1&255;
		  gb=seednew.w1>>8;
		  gc=seednew.w2&255;  
		  gd=seednew.w2>>8;   
		}
	}
	public static SeedType newseed=new SeedType();
	public SeedType seed=new SeedType();
	public BaseType gbase=new BaseType();
	/// <summary>
	/// makesystem reloads all four values before each description, so each system's text depends
	/// only on its own seed state.
	/// </summary>
	public GoatSoupSeed goatsoupseed=new GoatSoupSeed(newseed);

	public galaxyProperties properties=new galaxyProperties();

	void Awake () 
	{
		
		// The log path is the Documents folder plus the pName preference with tabs removed; when
		// that file is absent, the fixed default log file is loaded instead.
		string logPath=string.Empty;
		string infoOwner=PlayerPrefs.GetString("pName");
		string localpath=System.Environment.ExpandEnvironmentVariables("%USERPROFILE%\\My Documents");
		localpath=stringFunction.iStringReplace(localpath,"\\","/");
		infoOwner=stringFunction.iStringReplace(infoOwner, "\t", string.Empty);;
		logPath=localpath+"/ZenveLio/G5 Galactic Highway/Resources/LogFile/"+infoOwner+"-Log file.log";
		if(!File.Exists(logPath))
			logPath=localpath+"/ZenveLio/G5 Galactic Highway/Resources/LogFile/JamersonLog file.log";
		fileFunctions.LoadLogFile(logPath);
		
		
		// Builds once at start with trigger 0, which takes the galaxy from slot 194; slot 120 is
		// then set to -2, so Update does nothing until another script writes a value of 0 or more.
		GenerateGalaxySector(0);
		stringMemory.iGlobalStringSet("-2",120);
	}
	
	void Update()
	{
		// Slot 120 works as a request flag: a value of 0 or more is passed on as the trigger, and
		// writing -1 afterwards makes each request run only once.
		int request=stringMemory.iGlobalStringGetInt(120);
		if(request>-1)
		{
			GenerateGalaxySector(request);
			stringMemory.iGlobalStringSet("-1",120);
		}
	}
	/// <summary>
	/// Builds only when slots 192 and 194 are both nonzero. Trigger 1 or 2 takes the galaxy from
	/// slot 192 and the planet from slot 195; any other trigger takes the galaxy from slot 194 and
	/// the planet from slot 183, keeping the previous planet when slot 183 is 0.
	/// </summary>
	void GenerateGalaxySector(int trg)
	{
		// planNumber restarts at 0, so the new systems are numbered 1 to 256.
		properties.planNumber=0;
		properties.galsize=256;
		int targetGalaxy=stringMemory.iGlobalStringGetInt(192);
		int currentGalaxy=stringMemory.iGlobalStringGetInt(194);
		int targetPlanet=stringMemory.iGlobalStringGetInt(195);
		int currentPlanet=stringMemory.iGlobalStringGetInt(183);
		if(targetGalaxy!=0 &&currentGalaxy!=0)
		{
			if(trg==1)
			{
				properties.galaxynumber=targetGalaxy;
				properties.curPlanet=targetPlanet;
			}
			else if(trg==2)
			{
				properties.galaxynumber=targetGalaxy;
				properties.curPlanet=targetPlanet;
			}
			else
			{    if(currentGalaxy!=0)
				properties.galaxynumber=currentGalaxy;
				if(currentPlanet!=0)
				properties.curPlanet=currentPlanet;
			}
			// Galaxy numbers below 1 fall back to galaxy 1, planet 7.
			if(properties.galaxynumber<1)
			{
				properties.galaxynumber=1;
				properties.curPlanet=7;
			}
			buildgalaxy(properties.galaxynumber,properties.curPlanet);
		}
	}
	
    /// <summary>
    /// Derives one system from the seed and advances that seed six steps, so the next call yields
    /// the next system. When called from buildgalaxy, ss is the same object as seed, so any read of
    /// ss after the first tweak sees the advanced words.
    /// </summary>
    PlanetSystem makesystem(SeedType ss)
    { string suffixString="..LEXEGEZACEBISOUSESARMAINDIREA.ERATENBERALAVETIEDORQUANTEISRION";
	  PlanetSystem psy=new PlanetSystem();
	  properties.planNumber++;
      string[] suffix=new string[64];
      // Splits the 64-character table into one-letter entries, which the name pairs index below.
      for(int i=0;i<64;i++)
      {
      	suffix[i]=stringFunction.iStringMid(suffixString,i,1);
      }
      int cnt;
      int x1,y1,z1;
      
      
      int homeSystem=(int)ss.w0&100;
      // x and y are the high bytes of w1 and w0, read before any tweak and cast to byte, so both
      // lie in 0 to 255.
      psy.x=(byte)(ss.w1>>8);
          
      psy.y=(byte)(ss.w0>>8);
         
      // Each line advances the seed and then overwrites one word with the returned sum. Starting
      // from (a, b, c), the seed ends as (c, t2, t2), where t1 = a+b+c and t2 = 2*t1+c.
      seed.w0=tweakseed(seed);
      seed.w1=tweakseed(seed);
	  
      // govtype is bits 3 to 5 of w1 and economy is bits 8 to 10 of w0, both 0 to 7; a govtype of
      // 0 or 1 forces bit 1 of economy on.
      psy.govtype=(int)((seed.w1>>3)&7);
     
      psy.economy=(int)((seed.w0>>8)&7);
      if(psy.govtype<=1)
      psy.economy=psy.economy|2;
      // Example: economy 5, govtype 3 and w1 bits 8-9 equal to 2 give 2 + (5^7 = 2) + 3/2 + 1 for
      // the odd govtype = 6.
      psy.techlev=((int)(seed.w1>>8)&3)+(psy.economy^7);
      psy.techlev+=psy.govtype>>1;
      if((psy.govtype&1)==1)
      psy.techlev++;
      
      // Continuing the example, population is 4*6 + 5 + 3 + 1 = 33.
      psy.population=4*psy.techlev+psy.economy;
      psy.population+=psy.govtype+1;
 
      // For the same values: ((5^7)+3)*(3+4) = 35, then 35*33*8 = 9240.
      psy.productivity=((psy.economy^7)+3)*(psy.govtype+4);
      psy.productivity*=psy.population*8;
      
 
      // Uses bits 8 to 11 of the advanced w2 plus x, giving 256*11 = 2816 up to 256*26+255 = 6911.
      psy.radius=256*(((int)(ss.w2>>8)&15)+11)+(int)psy.x;
      
      if(properties.planNumber==properties.curPlanet)
      {
      stringMemory.iGlobalStringSet(psy.radius+string.Empty,200);//planet radius
	  stringMemory.iGlobalStringSet(psy.radius+string.Empty,200);//planet radius
	  stringMemory.iGlobalStringSet(psy.govtype+string.Empty,172);
	  stringMemory.iGlobalStringSet(psy.govtype+string.Empty,172);
      }
      // HC copies economy, and hazard is twice the economy as text; both go into the record
      // unchanged.
      psy.HC=psy.economy;
      psy.hazard=psy.economy*2+string.Empty;
      // Reloads the description generator from the advanced seed, so each system's text is fixed
      // by its own seed state.
      goatsoupseed.ga=(seed.w1&255);
      goatsoupseed.gb=(seed.w1>>8);   
      goatsoupseed.gc=(seed.w2&255);  
      goatsoupseed.gd=(seed.w2>>8);   
      
      // Each pick is twice bits 8 to 12 of w2, an even index from 0 to 62, so index+1 stays inside
      // the 64 entries; the tweakseed calls between picks advance the seed in place.
      cnt=(int)(2*((seed.w2>>8)&31));
      tweakseed(seed);
      x1=(int)(2*((seed.w2>>8)&31));
      tweakseed(seed);
      y1=(int)(2*((seed.w2>>8)&31));
      tweakseed(seed);
      z1=(int)(2*((seed.w2>>8)&31));
      tweakseed(seed);
      psy.names[0]=suffix[cnt];
      psy.names[1]=suffix[cnt+1];
      psy.names[2]=suffix[x1];
      psy.names[3]=suffix[x1+1];
      psy.names[4]=suffix[y1];
      psy.names[5]=suffix[y1+1];
      psy.names[6]=suffix[z1];
      psy.names[7]=suffix[z1+1];
      
      // rndPlanet truncates (value&56)*0.1, and value&56 is one of 0, 8, ..., 56, so results run 0
      // to 5; for example cnt 42 gives 42&56 = 40 and frame value 4.
      int[] rndgenplanet=new int[6];
      rndgenplanet[0]=rndPlanet(cnt&56);
	  rndgenplanet[1]=rndPlanet(x1&56);
	  rndgenplanet[2]=rndPlanet(y1&56);
	  rndgenplanet[3]=rndPlanet(z1&56);
	  
	  rndgenplanet[4]=rndPlanet((cnt+3)&56);
	  rndgenplanet[5]=rndPlanet((x1+3)&56);
	  string rndPlanetFrame=string.Empty;
      for(int i=0;i<6;i++)
      {	if(rndgenplanet[i]>5)
      	rndgenplanet[i]=0;
		rndPlanetFrame+=rndgenplanet[i]+";";
      }
      // Drops the trailing semicolon, giving six values such as 4;0;1;5;2;3 for slot 173 and
      // planetFrame.
      rndPlanetFrame=stringFunction.iStringLeft(rndPlanetFrame,rndPlanetFrame.Length-1);
      if(properties.planNumber==properties.curPlanet)
      {
      stringMemory.iGlobalStringSet(rndPlanetFrame,173);
      stringMemory.iGlobalStringSet(rndPlanetFrame,173);
      }
      psy.planetFrame=rndPlanetFrame;
      
      // When homeSystem is 0, the fourth pair adds only names[7]; otherwise both of its letters
      // stay and names[8] is set to 0.
      if(homeSystem>0)
      {
      	psy.names[6]=suffix[z1];  
	    psy.names[7]=suffix[z1+1];
		psy.names[8]=0+string.Empty; 
      }
      else
      {
      	psy.names[6]=string.Empty;
      }
      // A dot in names[6] becomes R before the join; every other dot is then removed from the
      // joined name, so pairs holding dots make the name shorter.
      psy.names[6]=stringFunction.iStringReplace(psy.names[6],".","R");
      string pname=psy.names[0]+psy.names[1]+psy.names[2]+psy.names[3]+psy.names[4]+psy.names[5]+psy.names[6]+psy.names[7];
      pname=stringFunction.iStringReplace(pname,".",string.Empty);
      psy.names[0]=pname;
      // The running count is reset only by GenerateGalaxySector, which gives 1 to 256 for one
      // build.
      psy.currentplanet=properties.planNumber;
      psy.description=goat_soup("0x8F is 0x97",psy);
      return psy;
    }
	/// <summary>
	/// Truncates toward zero: 48 gives 4.8 and returns 4.
	/// </summary>
	int rndPlanet(float conv)
	{
        return (int)(conv*0.1);
	}
    /* tweak the seed to produce the next number in the sequence */
	uint tweakseed(SeedType ss)
    { 
     // Sums the three words, wrapping on uint overflow in unchecked context, and shifts them left
     // by one word; callers use both the in-place change and the returned new w2.
     uint temp = ss.w0 + ss.w1 + ss.w2;
     ss.w0 = ss.w1;
     ss.w1 = ss.w2;
     ss.w2 = temp;
     return ss.w2;
    }
     /// <summary>
     /// Rotates the low byte left by one bit and drops all higher bits: 0x81 gives 0x03.
     /// </summary>
     uint rotatel(uint x)
    {
	 uint r7=x&128;//check for add bit
     uint r=(2*(x&127))+(r7>>7);//if add_bit is 128 r is incremented by 1
     return r;
    }
	/// <summary>
	/// Rotates each of the two low bytes on its own and discards bits above 16, so 0x0181 becomes
	/// 0x0203.
	/// </summary>
	uint twist(uint x)
    {
     uint r=256*rotatel(x>>8)+rotatel(x&0xFF);//convert x to bianary and rotateleft

     return r;
    }
	
	/// <summary>
	/// Moves the seed on by one galaxy, twisting every word in place.
	/// </summary>
	void nextgalaxy(SeedType ss)
    {
     ss.w0=twist(ss.w0);//convert x to bianary and rotateleft
     ss.w1=twist(ss.w1);
     ss.w2=twist(ss.w2);

    }
    
    /// <summary>
    /// Restarts from the base words and twists them galaxynum times, so galaxy 1 gets one twist,
    /// then makes galsize systems in sequence. Record y goes to slot 256+y with the fields number,
    /// name, x, y, 0, radius, govtype, economy, population/8, productivity, techlev+1, HC, hazard,
    /// description and frame; the frame is joined with semicolons, not commas.
    /// </summary>
    public void buildgalaxy(int galaxynum,int planetNumber)
    {
      int nowloaded=256;  
      int y=0;
      int index=0;
      seed.w0=gbase.base0;
      seed.w1=gbase.base1;
      seed.w2=gbase.base2;

      for(index=1;index<=galaxynum;index++)
      {
        nextgalaxy(seed);   
      }      
      PlanetSystem psy;
      string world=string.Empty;
      for(y=0; y<properties.galsize; ++y)
      {
        psy=makesystem(seed);
        
        world=string.Empty+psy.currentplanet;
        world=world+','+psy.names[0];
        
        world=world+','+psy.x+','+psy.y;
        world=world+','+0;
        world=world+','+psy.radius;
        world=world+','+psy.govtype;
        world=world+','+psy.economy;
        // The shift divides by 8, so 33 becomes 4.
        world=world+','+(psy.population>>3);
        world=world+','+psy.productivity;
        world=world+','+(psy.techlev+1);
        world=world+','+psy.HC;
        world=world+','+psy.hazard;
        world=world+','+psy.description;
        world=world+','+psy.planetFrame;
        stringMemory.iGlobalStringSet(world,nowloaded+y);
        stringMemory.iGlobalStringSet(world,nowloaded+y);
      }
    }

	
	/// <summary>
	/// The phrase table rebuilt by goat_soupList; compiler reads it at the indexes text2dec
	/// returns.
	/// </summary>
	string[] desc_List;
	int c=0;
	/// <summary>
	/// Phrases come in groups of five per token, because text2dec returns five times a token's
	/// position in its hex table.
	/// </summary>
	void goat_soupList()
    {
       string[] blob = {
	    	"Nothing ",
	    	"Nothing1 ",
	    	"Nothing2 ",
	    	"Nothing3 ",
	    	"Nothing4 ",
	    	"fabled ",
            "notable ",
            "well known ",
            "famous ",
            "noted ",
            "very ",
            "mildly ",
            "most ",
            "reasonably ",
            "strong ",
            "ancient ",
			"0x95 ",
            "great ",
            "vast ",
            "pink ",
            "0x9E 0x9D plantations ",
            "mountains ",
            "0x9C ",
            "0x94 forests ",
            "oceans ",
            "relics ",
            "carnaval ",
            "mating traditions ",
            "loathing of 0x86 ",
            "love for 0x86 ",
            "food preperation ",
            "tourists ",
            "poetry",
            "discos ",
            "0x8E ",
            "carnivorous tree ",
            "crab ",
            "0xA0 ",
            "lobst ",
            "0xB2 ",
            "beset ",
            "plagued ",
            "ravaged ",
            "cursed ",
            "scourged ",
            "0x96 civil war ",
            "0x9B 0x98 0x99 ",
            "a 0x9B disease ",
            "0x96 earthquakes ",
            "0x96 solar activity ",
            "its 0x83 0x84 ",
            "the 0xB1 0x98 0x99 s ",
            "its inhabitants 0x9A 0x85 ",
            "0xA1 ",
            "its 0x8D 0x8E ",
            "juice ",
            "brandy ",
            "water ",
            "brew ",
            "gargle blasters ",
            "0xB2 ",
            "0xB1 0x99 ",
            "0xB1 0xB2 ",
            "0xB1 0x9B ",
            "0x9B 0xB2 ",
            "fabulous ",
            "exotic ",
            "hoopy ",
            "unusual ",
            "exciting ",
            "cuisine ",
            "night life ",
            "casinos ",
            "missionary ",
            " 0xA1  ",
            "0xB0 ",
            "The planet 0xB0 ",
            "The world 0xB0 ",
            "This planet ",
            "This world ",
            "unremarkable ",
            " boring ",
            " dull ",
            " tedious",
            " revolting ",
            "planet ",
            "world ",
            "place ",
            "little planet ",
            "dump ",
            "wasp ",
            "moth ",
            "grub ",
            "ant ",
            "0xB2 ",
            "wasp ",
            "bovine ",
            "android ",
            "robot ",
            "pirate ",
            "tropical ",
            "dense ",
            "rain ",
            "impenetrable ",
            "exuberant ",
            "funny ",
            "wierd ",
            "unusual ",
            "strange ",
            "peculiar ",
            "frequent ",
            "occasional ",
            "unpredictable ",
            "dreadful ",
            "deadly ",
            "0x82 0x81 for 0x8A ",
            "0x82 0x81 for 0x8A and 0x8A ",
            "0x88 by 0x89 ",
            "0x82 0x81 for 0x8A but 0x88 by 0x89 ",
            "a 0x90 0x91 ",
            "0x9B ",
            "mountain ",
            "edible ",
            "tree ",
            "spotted ",
            "0x9F ",
            "0xA0 ",
            "0x87oid ",
            "0x93 ",
            "0x92 ",
            "ancient ",
            "exceptional ",
            "eccentric ",
            "ritualized ",
            "0x95 ",
            "killer ",
            "deadly ",
            "evil ",
            "lethal ",
            "vicious ",
            "dense jungle ",
            "dust clouds ",
            "ice bergs ",
            "rock formations ",
            "volcanoes ",
            "plant ",
            "tulip ",
            "banana ",
            "corn ",
            "0xB2 weed ",
            "0xB2 ",
            "0xB1 0xB2 ",
            "0xB1 0x9B ",
            "inhabitant ",
            "0xB1 0xB2 ",
            "giant avian ",
            "beast ",
            "large  ",
            "snake ",
            "wolf ",
            "dangerious snake like ",
            "vicious feline ",
            "savage beatle ",
            "hostile goat like animal ",
            "vicious amphibian ",
            "0x8C 0x8B ",
            "0xB1 0x9F 0xA2 ",
            "its 0x8D 0xA0 0xA2 ",
            "0xA3 0xA4 ",
            "0x8C 0x8B ",
            "meat ",
            "cutlet ",
            "steak ",
            "burgers ",
            "soup ",
            "ice ",
            "mud ",
            "Zero-G ",
            "Space ",
            "0xB1 ultra ",
            "hockey ",
            "cricket ",
            "karate ",
            "polo ",
            "tennis ",
            "<name> ",
            "<name> ",
            "<name> ",
            "<name> ",
            "<name> ",
            "<name>+ian ",
            "<name>+ian ",
            "<name>+ian ",
            "<name>+ian ",
            "<name>+ian ",
            "slimey ",
            "organic ",
            "wet ",
            "frozen ",
            "broken "};
	    desc_List=blob;

    }
	/// <summary>
	/// expand drives the expansion loop; goat_soup sets it back to true before returning, so every
	/// call starts with the loop enabled.
	/// </summary>
	private bool expand;
	string oldString="ha ha ";
	/// <summary>
	/// Expands the fixed template with repeated compiler passes until no 0x token is left or 256
	/// passes have run. The text is tidied after each pass, and the system adjective replaces
	/// &lt;name&gt;.
	/// </summary>
	public string goat_soup(string source,PlanetSystem psy)
    {	
		goat_soupList();
    	int limit=256;
		c=0;
		
		string original="0x8F is 0x97";
		if(original!=oldString)
		{
			oldString="0x8F is 0x97";
			expand=true;
		}
		psy.names[0]=stringFunction.iStringReplace(psy.names[0],".",string.Empty);//remove .
		// Builds the adjective. If the lowercase name starts with o, e or i, the capitalised name
		// is kept with any ian removed. Otherwise ian is appended and ii folds to i, so Rari
		// becomes Rarian and Dosa becomes Dosaian.
		string adjective=stringFunction.iStringToLower(psy.names[0]);
		adjective=stringFunction.iStringReplace(adjective,"+ian","ian");//remove + ian
		if(nameing(adjective,"o")||nameing(adjective,"e")||nameing(adjective,"i"))
		{
			adjective=stringFunction.iStringToCapitlize(psy.names[0]);
	    	adjective=stringFunction.iStringReplace(adjective,"+ian",string.Empty);//remove + ian
	    	
	    	adjective=stringFunction.iStringReplace(adjective,"ian",string.Empty);//remove ian=>yatilovian=yatilov
		}
		else
		{	adjective=stringFunction.iStringToCapitlize(psy.names[0]);
			adjective+="ian";//->yatilovian
	    	adjective=stringFunction.iStringReplace(adjective,"ii","i");//remove ii=> yatilovi,an=yatilovian
		}
		// Each pass expands every token once; the chosen phrases may hold more tokens, which later
		// passes expand.
		while(expand)
		{	
			c++;
			int n=stringFunction.iStringFind(original,"0x",false);
			if(n>=0)
			{
				original=compiler(original);
			}
			else
			{	expand=false;
			}

			// limit caps the work at 256 passes; the pass that reaches 0 breaks before the tidy-up
			// below.
			if(limit>0)
			{	limit--;
		    }
		    if(limit==0)
		    {expand=false;
		     break;
		     
		    }

			// Tidy-up: drop dots and +ian, collapse the double spaces that compiler's trailing
			// spaces leave, join a lone s onto its neighbours and insert the adjective.
			original=stringFunction.iStringReplace(original,".",string.Empty);
		    original=stringFunction.iStringReplace(original,"  "," ");
		    original=stringFunction.iStringReplace(original," s ","s");
		    original=stringFunction.iStringReplace(original,"+ian",string.Empty);//remove + ian
		    original=stringFunction.iStringReplace(original,"<name>",adjective);

		}
		expand=true;
		return original;
    }
	/// <summary>
	/// Returns true only when the first character equals search exactly, so case must match.
	/// </summary>
	private bool nameing(string strInput,string search)//check capitial vowels
	{ 	string strn=stringFunction.iStringMid(strInput,0,1); 
		if(strn==search)
			return true;
		return false;
	}
    /// <summary>
    /// Splits on spaces. Tokens that text2dec maps above 0 become desc_List[n + a], where a is a
    /// fresh generator value masked to 0 to 3; all other tokens, including those that map to 0, are
    /// copied. A value is drawn for every token, plain words included, so the output depends on the
    /// token count as well as the seed.
    /// </summary>
    private string compiler(string input)
    {
		string tokenizer=string.Empty;
		string[] tokenStr=stringFunction.iStringSplit(input," ");
		int n=0;
		int a=4;
		string g=string.Empty;
		int num=tokenStr.Length;
		for(int j=0;j<num;j++)
		{ 	n=text2dec(tokenStr[j]);
			a=(gen_rnd_number())&3;
			
			if(n>0 && (n+a)<desc_List.Length)
			{	
				tokenizer=tokenizer+desc_List[n+a]+" "+g;
			}
			else
			{	tokenizer=tokenizer+tokenStr[j]+" "+g;
				
			}
		}
		return tokenizer;
	}
	/// <summary>
	/// Returns -1 when the token has no table entry inside it. Otherwise it returns five times the
	/// index of the first entry found, so trailing text still matches: 0x80 gives 0, 0x8F gives 75,
	/// and 0xB2 at index 39 gives 195.
	/// </summary>
	private int text2dec(string txt)
	{	
		string[] hex=new string[]{"0x80","0x81","0x82","0x83","0x84","0x85","0x86","0x87","0x88","0x89",
	                           "0x8A","0x8B","0x8C","0x8D","0x8E","0x8F","0x90","0x91","0x92","0x93",
	                           "0x94","0x95","0x96","0x97","0x98","0x99","0x9A","0x9B","0x9C","0x9D",
	                           "0x9E","0x9F","0xA0","0xA1","0xA2","0xA3","0xA4",
	                           "0xB0","0xB1","0xB2"};
	    int k=hex.Length;
	    int f=stringFunction.iStringFind(txt,"0x",false);
	    if(f!=-1)//found so skip
	    {
			for(int i=0;i<k;i++)
			{
				f=stringFunction.iStringFind(txt,(hex[i]),true);
				if(f>=0)
				{
					return i*5;
				}
       		}
        }
       return -1;
	}
	/// <summary>
	/// Two linked 8-bit steps. ga becomes (2*ga mod 256) + gc + the bit shifted out of ga, and gc
	/// keeps the doubled value. The carry from that sum plus gb and gd, mod 256, is the result; it
	/// becomes gb, and gd takes the old gb. With ga 200, gb 10, gc 100 and gd 5: t = 144, x = 245,
	/// carry 0, so the result is 15, gb = 15 and gd = 10.
	/// </summary>
	public int gen_rnd_number()
    {
       int x;
       int t=(int)goatsoupseed.ga*2&255;
       x=t+(int)goatsoupseed.gc;
       
       if(goatsoupseed.ga>127)
       {
         x++;
       }
	   goatsoupseed.ga=(uint)(x&255);
	   goatsoupseed.gc=(uint)t;
	   x/=256;
       t=(int)goatsoupseed.gb;
       // Addition binds tighter than &, so the mask applies to the whole sum.
       x=x+t+(int)goatsoupseed.gd&255;//range 0 to 255
       goatsoupseed.gb=(uint)x;
       goatsoupseed.gd=(uint)t;
       return x;
    }

}
