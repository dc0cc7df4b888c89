/*
 * Speaks TTSpeechData.textOutput by launching espeak.exe from the data folder each time the text
 * changes. Voice, pitch, speed and language come from the same asset.
 */
using System.Diagnostics;
using UnityEngine;

public class TTSpeechV1 : MonoBehaviour
{
	public TTSpeechData speak;
	private string prevTalk = string.Empty;
	

	void Start()
	{
		speak.textInput = string.Empty;
		speak.textOutput = string.Empty;
	}

	void Update()
    {
		
		Speech(speak.textOutput);
	}

	public void Speech(string sentance)
	{
		if (sentance != prevTalk)
		{
			speech(sentance);
			prevTalk = sentance;
		}
	} 
	private void speech(string speakSentence)
	{
		string Arguments = string.Empty;
		string dquote = @"""";
		string Gender = speak.Gender.ToString();
		string genV1 = string.Empty;
		string pitch = string.Empty;
		string speed = string.Empty;
		string toneV1 = speak.Tone.ToString();
		string Language = speak.Language.ToString();
		Language = iStringReplace(Language, "_", "-");


		if (Gender == "Male")
		{
			// Male1 to Male5 map to +m1 to +m5.
			string[] mTones = new string[]{"+m1", "+m2", "+m3", "+m4", "+m5"};
			for(int i = 1; i <= mTones.Length; i++)
			{
				if ("Male" + i == toneV1) {toneV1 = mTones[i-1]; break;}
			}
			pitch = "-p " + speak.Pitch;
			speed = "-s " + speak.Speed;
			genV1 = Language;
			Gender = string.Empty;
		}
		if (Gender == "Female")
		{
			string[] fTones = new string[]{"+f1", "+f2", "+f3", "+f4", "+croak", "+whisper"};
			for(int i = 1; i <= fTones.Length; i++)
			{
				// Enum arithmetic counts from Female1, so Croke and Wisper map to +croak and
				// +whisper.
				if ((TTSpeechData.tone.Female1 + i - 1).ToString() == toneV1) {toneV1 = fTones[i-1]; break;}
			}
			pitch = "-p " + speak.Pitch;
			speed = "-s " + speak.Speed;
			genV1 = Language;
			Gender = string.Empty;
		}
		// Backslashes and double quotes are removed so the sentence cannot break out of its
		// quotes.
		string safeSentence = (speakSentence ?? string.Empty).Replace(@"\", string.Empty).Replace(dquote, string.Empty);
		// For example, Female2, en_us, Speed 150 and Pitch 50 give: -s 150 -p 50 -v en-us+f2
		// "text".
		Arguments = Arguments + speed + " " + pitch + " -v " + genV1 + Gender + toneV1 + " " + dquote + safeSentence + dquote;
		string exePath =  Application.dataPath + "/espeak/espeak.exe";
		Process p = Process.Start(new ProcessStartInfo(exePath)
		{
			WindowStyle = ProcessWindowStyle.Hidden,
			Arguments = Arguments + " --path=" + dquote + exePath + dquote + " "
		});
		// With wait set, Update blocks until speech ends.
		if (speak.wait && p != null){p.WaitForExit();}
		if (p != null){p.Dispose();}
		speakSentence = string.Empty;
	}
	private bool clearToSpeak()
	{
		bool retVal = false;
		string tts = string.Empty;
		if (tts == "t2s")
		{
			retVal = true;
		}
		return retVal;
	}
	/* String replace text
	*/
	public string iStringReplace(string inStr, string srtFind, string strChange)
	{
		return inStr.Replace(srtFind, strChange);
	}
	/// <summary>
	/// Text that fails to parse yields 0.
	/// </summary>
	public float iStringValFloat(string inStr)
	{
		float vi = 0f;
		float.TryParse(inStr, out vi);
		return vi;
	}
}
