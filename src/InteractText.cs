/*
 * Holds the interaction label for one object and writes it into the GUIText children of
 * InterAction.intTooltip. Awake turns door, drawer and lever labels into fixed open/close pairs.
 * CheckMover swaps the label between the pair. CheckAudio picks the label from whether the
 * AudioSource is playing.
 */
using UnityEngine;

public class InteractText : MonoBehaviour {
	
	
	public string theText;
	public string openText;

	public string closeText;
	
	private GUIText[] textGUI;
	
	public bool ifAudio;
	
	
	private void Awake () {
		Invoke("GrabText",1);
		// With no openText, both labels copy theText, so CheckMover leaves the label as it is.
		if(openText.Length < 1){
			openText = theText;
			closeText = theText;	
		}
		if(theText == "Use door" || theText == "Close/open door"){
			theText = "Open door";	
		}
		if(theText == "Use drawer" || theText == "Close/open drawer"){
			theText = "Open drawer";
			// Needs a GrateMove component; if its move flag is already set, the drawer starts with
			// the close label.
			if(GetComponent<GrateMove>().move)
				theText = "Close drawer";
		}
		if(theText == "Open door" || theText == "Close door")
		{
			closeText = "Close door";
			openText = "Open door";
		}	
		if(theText == "Open drawer" || theText == "Close drawer")
		{
			closeText = "Close drawer";
			openText = "Open drawer";
		}
		if(theText == "Switch lever"){
			theText = "Flip lever";
		}
	}
	

	private void GrabText () {
		textGUI = InterAction.intTooltip.GetComponentsInChildren<GUIText>();
	}
	
	
	private void CheckMover () {
		if(theText == openText)
			theText = closeText;
		else if(theText == closeText)
			theText = openText;
	}
	
	
	private void CheckAudio () {
		if(GetComponent<AudioSource>().isPlaying)
			theText = closeText;
		else
			theText = openText;
	}
	
	
	private void ResetOnce () {
		CheckMover();
	}
	
	
	private void ChangeText () {
	
		if(ifAudio)
			CheckAudio();
		if(textGUI == null || textGUI.Length >= 0)
			GrabText();
		for (int i = 0; i < textGUI.Length; i++) {
			textGUI[i].text = theText;
		}
	}
	
}
