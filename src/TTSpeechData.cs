/*
 * Shared speech settings and a mailbox. A producer writes textInput, TTSpeechBuffer resets it to
 * "t2s", and TTSpeechV1 speaks textOutput.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NPC Behaviour", menuName = "NPC/Behaviour/TTSpeach", order = 1)]
public class TTSpeechData : ScriptableObject
{
	#region define
	public enum gender { Male, Female };

    /// <summary>
    /// TTSpeechV1 counts from Female1, so Croke and Wisper must stay right after Female4.
    /// </summary>
    public enum tone { Male1, Male2, Male3, Male4, Male5, Female1, Female2, Female3, Female4, Croke, Wisper };

    /// <summary>
    /// Underscores become hyphens when building the voice name.
    /// </summary>
    public enum String { en, en_rp, en_us};


	#endregion
	#region variables

	[Range(0.0001f,0.1f)] public float speedMultiply;
	public float speakSpeed;

	public gender Gender;
	public tone Tone;
	public String Language;
	[HideInInspector] public	string Voice ;

	[Header("Waits for current sentance to finish.")]
	public bool wait;

	public string textInput;
	[Header("Press left Ctrl & Tab to Test.")]
	public string textOutput;

	[Header("Text to Speach Prameters")]
	[Range(1f, 99f)] public float Pitch = 50f;
	[Range(1f, 200f)] public float Speed = 150f;
	public int BufferLength = 20;
	#endregion

	/// <summary>
	/// True when textInput holds the "t2s" marker.
	/// </summary>
	public bool checkBuffIsClear()
    {
		if (textInput == "t2s")
        {
			return true;
        } else  { return false;}
    }
}
