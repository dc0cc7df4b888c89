/*
 * Queues spoken messages in a ring of BufferLength slots shared through TTSpeechData. Update
 * writes new text from textInput into the slot at buffIndex and resets the input to "t2s". Its
 * speaking time is length × Speed × speedMultiply. A reader index outBuff releases each message to
 * textOutput and waits out its time before moving on.
 */
using UnityEngine;

public class TTSpeechBuffer : MonoBehaviour
{
	public TTSpeechData speakData;

	#region buffer
	int buffIndex;
	float timeBuff;
	int outBuff;
	float[] timeBuffer;
	string[] strBuffer;

	int [] lengthBuffer;
	int timer;
	string speakOld;
	string prevSpeak;
	#endregion
	
	#region loadUp
	void Start ()
	{
		buffIndex = 1; // the first 4 seconds stand for slot 0: reading moves on to slot 1 after them
		timeBuff = 4f;
		outBuff = 0;
		timeBuffer = new float[speakData.BufferLength];
		strBuffer = new string[speakData.BufferLength];
		System.Array.Fill(strBuffer, string.Empty);
		lengthBuffer = new int[speakData.BufferLength];
		speakOld = "t2s";
		speakData.textInput = speakOld;
	}
	#endregion
	#region mainLoop
	void Update()
	{
		string tmpStr = string.Empty;
		string speakIn = speakData.textInput;

		if (smartTest(speakIn)) // test if buffer contain the same message again. If so bin the second one.
		{
			int speakInLen = 0;
			if (speakIn != "t2s" && prevSpeak != speakIn)
			{
				prevSpeak = speakIn;
				// Once prevSpeak is stored, an identical message sent straight again is ignored.
				strBuffer[buffIndex] = speakIn;
				speakInLen = speakIn.Length;
				lengthBuffer[buffIndex] = speakInLen;
				speakIn = string.Empty;
			}
			if (strBuffer[buffIndex] != string.Empty)
			{
				speakData.textInput = "t2s";
				// For example, 20 characters at Speed 150 and speedMultiply 0.001 give 3 seconds.
				timeBuffer[buffIndex] = speakInLen * speakData.Speed * speakData.speedMultiply;
				buffIndex++;
				if (buffIndex >= strBuffer.Length){buffIndex = 0;}
			}
		}
		if (speakIn != string.Empty && speakIn != "t2s") {speakData.textInput = "t2s";} // a binned message frees the input

		// A slot is read only after the previous time has run out. Clearing it frees the slot for
		// the writer.
		if (strBuffer[outBuff] != string.Empty && timeBuff <= 0f)
		{
			tmpStr = strBuffer[outBuff];
			strBuffer[outBuff] = string.Empty;
			timeBuff = timeBuffer[outBuff];
			timeBuffer[outBuff] = 0f;
		}

		if (timeBuff > 0f)
		{
			timeBuff -= 1f * Time.deltaTime;
			if (timeBuff <= 0f)
			{
				timeBuff = -1;
				outBuff++;
				if (outBuff >= strBuffer.Length) {outBuff = 0;}
			}
			// speakSpeed shows the remaining seconds of the current message.
			speakData.speakSpeed = timeBuff;
		}
		// Text equal to the last output is not sent again.
		if (tmpStr != string.Empty && tmpStr != speakOld)
		{
			speakData.textOutput = tmpStr;
			speakOld = tmpStr;
			tmpStr = string.Empty;
		}

	}
	#endregion

	public int iStringFind(string inStr, string strFind, bool lcase)
	{
		int retv = -1;
		if (!lcase) {inStr = iStringToLower(inStr); strFind = iStringToLower(strFind);}
		if (inStr.Length == 0) {return retv;}
		return inStr.IndexOf(strFind, 0);
	}

	public string iStringToLower(string inStr)
	{
		return inStr.ToLower();
	}

	/// <summary>
	/// Rejects input only when its length matches a stored length and the slot at buffIndex holds
	/// the same text.
	/// </summary>
	private bool smartTest(string txtIn)
	{
		bool retVal = true;
		foreach(int itm in lengthBuffer)
		{
			if (itm == txtIn.Length)
			{
				if (strBuffer[buffIndex] == txtIn) 
				{
					retVal = false;
					return retVal;
				}
			}
		}
		return retVal;
	}
}
