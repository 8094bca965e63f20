/*
 * Lets the player use in-world screens by looking at them. Each frame a 2-unit ray from the main
 * camera looks for console parts, puts a 3D cursor on the hit point, and on Interact, Shoot or
 * joystick button 2 acts on the hit object according to its exact name. Most actions send messages
 * to the hit object or swap which panel is shown through ChangeImage and the ConsoleButton and
 * ButtonDoor components. Cockpit buttons toggle ShipStatus flags and store the choices in
 * SaveGame. While the cursor is on a screen, the crosshair is hidden and vp_FPSPlayer.looking is
 * true.
 */
using UnityEngine;

public class ComputerConsole : MonoBehaviour {

	RaycastHit hit;
	private float rayDist = 2;
	Transform cam;
	public Transform cursor;
	/// <summary>
	/// Helper object that is parented to whatever screen is hit, so a point local to that screen
	/// can be turned back into a world position for the visible cursor.
	/// </summary>
	public Transform dummyCursor;
	public Texture handCursor;
	public Texture arrowCursor;
	Vector3 wantedPos;
	GameObject currentButton;
	public GUITexture crossHair;
	public vp_FPSPlayer player;
	public vp_FPSCamera playerCam;
	Vector3 cursorRot;

	public bool doCameras;
	public bool doTurrets;

	public Transform button1;
	public Transform button2;
	public ShipStatus ship;
	Renderer crend;
	Inventory inventory;
	/// <summary>
	/// Public, but Awake replaces it with the SaveGame on this GameObject.
	/// </summary>
	public SaveGame save;

	public Transform chair;
	public GameObject endEye;
	
	/// <summary>
	/// Needs a Renderer under cursor plus Inventory and SaveGame components on this object; Update
	/// uses all three.
	/// </summary>
	void Awake () {
		cam = Camera.main.transform;
		crend = cursor.GetComponentInChildren<Renderer>();
		inventory = GetComponent<Inventory>();
		save = GetComponent<SaveGame>();

	}

	/// <summary>
	/// Countdown that delays screen input. It is reset to 0.1 s while the game is paused or the
	/// inventory is open, so rays resume only after 0.1 s of normal play, about six frames at 60
	/// fps.
	/// </summary>
	float stime;

	void Update () {
		if(Time.timeScale != 1 || inventory.show){
			stime = 0.1f;
			return;
		}
		
		stime -= 1 * Time.deltaTime;
		if(stime > 0){return;}

		var ray = new Ray(cam.position, cam.forward);

		// Only colliders in the layer-16 mask count as console parts, so setting an object's layer
		// to 0, as GoButton and Disable do, takes it out of reach.
		if (Physics.Raycast(ray, out hit, rayDist, LayerMaskHelper.OnlyIncluding(16))) {
	
			// Setting the dummy's local position to the hit point in the hit object's space places
			// it on that point; the cursor then copies its world position and faces along the
			// surface normal.
			dummyCursor.parent = hit.transform; //move cursor to screen
			wantedPos = hit.transform.InverseTransformPoint(hit.point);
			dummyCursor.localPosition = wantedPos;
			cursor.position = dummyCursor.position;
			cursor.rotation = Quaternion.LookRotation(hit.normal);
			
			// Each branch below tests the hit object's name exactly, so scene objects must keep
			// these names; a single hit can match only one of them.
			if(hit.transform.name == "SaveGam"){
				crend.material.mainTexture = handCursor;
				if(cInput.GetKeyDown("Interact") || cInput.GetKeyDown("Shoot") || Input.GetKeyDown(KeyCode.Joystick5Button2)){
					hit.transform.SendMessage("SaveGameThing");
					hit.transform.GetComponent<AudioSource>().Play();
				}
			}

			if(hit.transform.name == "CamChooser"){
				crend.material.mainTexture = handCursor;
				if(cInput.GetKeyDown("Interact") || cInput.GetKeyDown("Shoot") || Input.GetKeyDown(KeyCode.Joystick5Button2)){
					hit.transform.parent.GetComponent<AudioSource>().Play();
					// Passes the button's cameraIndex, and DontRequireReceiver keeps the call
					// quiet when nothing handles ChooseCam.
					hit.transform.SendMessage("ChooseCam", hit.transform.GetComponent<ConsoleButton>().cameraIndex, SendMessageOptions.DontRequireReceiver);
				}
			}

			if(hit.transform.name == "ShowerCameraChoices" || hit.transform.name == "CloseButton2"){
				crend.material.mainTexture = handCursor;
				if(cInput.GetKeyDown("Interact") || cInput.GetKeyDown("Shoot") || Input.GetKeyDown(KeyCode.Joystick5Button2)){
					hit.transform.GetComponent<AudioSource>().Play();
					hit.transform.SendMessage("ShowCameraChoices", SendMessageOptions.DontRequireReceiver);
				}
			}

			if(hit.transform.name == "CloseButton"){
				crend.material.mainTexture = handCursor;
				if(cInput.GetKeyDown("Interact") || cInput.GetKeyDown("Shoot") || Input.GetKeyDown(KeyCode.Joystick5Button2)){
					hit.transform.GetComponent<AudioSource>().Play();
					// These two messages are sent without DontRequireReceiver, so the hit object
					// should have handlers for both.
					hit.transform.SendMessage("HideCameraChoices");
					hit.transform.SendMessage("EnableButtons");
				}
			}

			if(hit.transform.name == "Contact"){
				crend.material.mainTexture = handCursor;
				if(cInput.GetKeyDown("Interact") || cInput.GetKeyDown("Shoot") || Input.GetKeyDown(KeyCode.Joystick5Button2)){
					hit.transform.SendMessage("ContactThingStart");
					hit.transform.GetComponent<AudioSource>().Play();
				}
			}

			if(hit.transform.name == "List"){
				crend.material.mainTexture = handCursor;
				if(cInput.GetKeyDown("Interact") || cInput.GetKeyDown("Shoot") || Input.GetKeyDown(KeyCode.Joystick5Button2)){
					hit.transform.SendMessage("ListThing");
					hit.transform.GetComponent<AudioSource>().Play();
				}
			}

			// Only the cursor icon depends on canClick; the click below is handled either way.
			if(hit.transform.name == "ConsoleButton"){

				if(hit.transform.GetComponent<ConsoleButton>().canClick){
					crend.material.mainTexture = handCursor;
				}else{
					crend.material.mainTexture = arrowCursor;
				}

				if(cInput.GetKeyDown("Interact") || cInput.GetKeyDown("Shoot") || Input.GetKeyDown(KeyCode.Joystick5Button2)){


					hit.transform.GetComponent<ConsoleButton>().hasClicked = true;
					currentButton = hit.transform.gameObject;
					StartCoroutine("ChangeImage", currentButton.GetComponent<ConsoleButton>().tex);



					// Marks this email as read: the button's thisEmail is subtracted from the
					// shared unread count and then zeroed, so a second click subtracts nothing.
					// For example, unread 3 and thisEmail 1 give 2, and then the state is saved
					// through EmailButtonSave.
					if(currentButton.GetComponent<ConsoleButton>().unread.emailCount > 0){
						currentButton.GetComponent<ConsoleButton>().unread.emailCount -= currentButton.GetComponent<ConsoleButton>().thisEmail;

						currentButton.GetComponent<ConsoleButton>().thisEmail = 0;
						currentButton.SendMessage("EmailButtonSave");
	
					}

					currentButton.GetComponent<ButtonDoor>().door.SetActive(false);

					// Hides the sibling buttons and turns off their colliders, which takes them
					// out of the ray's reach while this panel is open; Exit turns them back on.
					for (int i = 0; i < currentButton.GetComponent<ConsoleButton>().otherButtons.Length; i++)
					{
						
						currentButton.GetComponent<ConsoleButton>().otherButtons[i].GetComponent<Collider>().enabled = false;
						currentButton.GetComponent<ConsoleButton>().otherButtons[i].GetComponent<Renderer>().enabled = false;
					}
				}///click
			}

			if(hit.transform.name == "Exit"){
				crend.material.mainTexture = handCursor;
				if(cInput.GetKeyDown("Interact") || cInput.GetKeyDown("Shoot") || Input.GetKeyDown(KeyCode.Joystick5Button2)){
					currentButton = hit.transform.gameObject;
					currentButton.GetComponent<ButtonDoor>().door.SetActive(true);
					
					// Set before ChangeImage so that ChangeImage also plays the parent's sound,
					// deactivates this Exit button and then clears the flag.
					isDisable = true;
					StartCoroutine("ChangeImage", currentButton.GetComponent<ConsoleButton>().tex);
					currentButton.transform.parent.GetComponent<Renderer>().enabled = false;
					
					for (int i = 0; i < currentButton.GetComponent<ConsoleButton>().otherButtons.Length; i++)
					{
						currentButton.GetComponent<ConsoleButton>().otherButtons[i].GetComponent<Collider>().enabled = true;
						currentButton.GetComponent<ConsoleButton>().otherButtons[i].GetComponent<Renderer>().enabled = true;
					}
				}
			}

	//Cockpit console-------------------------------		
			
			if(hit.transform.name == "NavButton"){
				crend.material.mainTexture = handCursor;
				if(cInput.GetKeyDown("Interact") || cInput.GetKeyDown("Shoot") || Input.GetKeyDown(KeyCode.Joystick5Button2)){
					// currentButton must be set before NavButton, ClearNav or DefaultNav runs,
					// because those methods message it and play its audio.
					currentButton = hit.transform.gameObject;
					NavButton();
				}
			}

			if(hit.transform.name == "ClearNav"){
				crend.material.mainTexture = handCursor;
				if(cInput.GetKeyDown("Interact") || cInput.GetKeyDown("Shoot") || Input.GetKeyDown(KeyCode.Joystick5Button2)){
					currentButton = hit.transform.gameObject;
					ClearNav();
				}
			}

			if(hit.transform.name == "DefaultNav"){
				crend.material.mainTexture = handCursor;
				if(cInput.GetKeyDown("Interact") || cInput.GetKeyDown("Shoot") || Input.GetKeyDown(KeyCode.Joystick5Button2)){
					currentButton = hit.transform.gameObject;
					DefaultNav();
				}
			}

			if(hit.transform.name == "AutoToggle"){
				crend.material.mainTexture = handCursor;
				if(cInput.GetKeyDown("Interact") || cInput.GetKeyDown("Shoot") || Input.GetKeyDown(KeyCode.Joystick5Button2)){
					currentButton = hit.transform.gameObject;
					AutoToggle();
				}
			}

			if(hit.transform.name == "LockToggle"){
				crend.material.mainTexture = handCursor;
				if(cInput.GetKeyDown("Interact") || cInput.GetKeyDown("Shoot") || Input.GetKeyDown(KeyCode.Joystick5Button2)){
					currentButton = hit.transform.gameObject;
					LockToggle();
				}
			}

			if(hit.transform.name == "GoButton"){
				crend.material.mainTexture = handCursor;
				if(cInput.GetKeyDown("Interact") || cInput.GetKeyDown("Shoot") || Input.GetKeyDown(KeyCode.Joystick5Button2)){
					
					currentButton = hit.transform.gameObject;
					currentButton.GetComponent<AudioSource>().Play();
					GetComponentInChildren<ShipStatus>().SendMessage("CheckAddString");
					// The Go press is stored in SaveGame, and the button's label is cleared.
					GetComponent<SaveGame>().pressedGo = 1;
					currentButton.GetComponent<TextMesh>().text = string.Empty;

					if(save.canisterFinished == 1){
						TextMesh medPodStatus = GameObject.Find("MedPodStatus").GetComponent<TextMesh>();
						// The replacements run in order, so a status of "COOLANT EMPTY" becomes
						// "AVAILABLE" and then "AWAITING USER", an existing "AVAILABLE" also ends
						// as "AWAITING USER", and the third replace finds nothing left to change.
						medPodStatus.text=medPodStatus.text.Replace("COOLANT EMPTY", "AVAILABLE");
						medPodStatus.text=medPodStatus.text.Replace("AVAILABLE","AWAITING USER");
						medPodStatus.text=medPodStatus.text.Replace("COOLANT EMPTY","AWAITING USER");
						
						medPodStatus.text=medPodStatus.text.Replace("Cryo-chamber B: <color=red>ERROR</color>","Cryo-chamber B: <color=#00ff00ff>Ready</color>");
						//only play once on return
						if(ShipStatus.curTarget != 2){LoudSpeaker.main.BroadcastMessage("SpeakerMessage",6,SendMessageOptions.DontRequireReceiver);}
					}else{
						//only play once on return
						if(ShipStatus.curTarget != 2){LoudSpeaker.main.BroadcastMessage("SpeakerMessage",5,SendMessageOptions.DontRequireReceiver);}
					}
					
					// When the static target index is 2, the speaker messages above are skipped,
					// and this branch instead sets the achievement, starts CameraBed2 on
					// InterAction with the chair, and shows endEye.
					if(ShipStatus.curTarget == 2){
						SteamManager.SetCheevo("cheev_star");
						GetComponent<InterAction>().StartCoroutine("CameraBed2", chair);
						endEye.SetActive(true);
					}

					// Turns off every collider on this panel and moves it to layer 0, so the
					// layer-16 ray can no longer find the panel and Go cannot be pressed again.
					foreach (Collider col in currentButton.transform.parent.GetComponentsInChildren<Collider>())
					{
						col.enabled = false;
						col.gameObject.layer = 0;
					}
				}
			}

			if(hit.transform.name == "Disable"){
				crend.material.mainTexture = handCursor;
				if(cInput.GetKeyDown("Interact") || cInput.GetKeyDown("Shoot") || Input.GetKeyDown(KeyCode.Joystick5Button2)){
					currentButton = hit.transform.gameObject;
					// Shows the button's replacement text on its door object. Layer 0 takes the
					// button out of reach, and buttonType selects the action: 1 for turrets, 2 for
					// cameras, 0 for a texture swap only.
					currentButton.GetComponent<ButtonDoor>().door.GetComponent<TextMesh>().text = currentButton.GetComponent<ConsoleButton>().newText;
					currentButton.GetComponent<AudioSource>().Play();
					currentButton.layer = 0;
					
					if(currentButton.GetComponent<ConsoleButton>().buttonType == 1){
						DisableTurrets();
						doTurrets = true;
					}
					
					if(currentButton.GetComponent<ConsoleButton>().buttonType == 2){
						DisableCameras();
						doCameras = true;	
					}
					
					if(currentButton.GetComponent<ConsoleButton>().buttonType == 0){
						currentButton.GetComponent<Renderer>().material.mainTexture = newTextre;
					}
				}
			}











			if(hit.transform.name == "Screen"){
				crend.material.mainTexture = arrowCursor;
			}
			// Reached on any console hit, so a part that matches no name above keeps the cursor
			// texture set on an earlier frame.
			if(crossHair.enabled){crossHair.enabled = false;}
			crend.enabled = true;
			vp_FPSPlayer.looking = true;
		} else {
			if(!crossHair.enabled){crossHair.enabled = true;}
			crend.enabled = false;
			vp_FPSPlayer.looking = false;
		}
	}

	/// <summary>
	/// Acts only when the parent panel's texture differs from image. It then shows the panel, plays
	/// the button's sound, hides otherTexts, shows eText if one is set, and activates the door of
	/// the parent's ButtonDoor.
	/// </summary>
	void ChangeImage (Texture2D image) {
		if(currentButton.transform.parent.GetComponent<Renderer>().material.mainTexture != image){
			currentButton.transform.parent.GetComponent<Renderer>().enabled = true;
			currentButton.GetComponent<AudioSource>().Play();

			for (int i = 0; i < currentButton.GetComponent<ConsoleButton>().otherTexts.Length; i++)
			{
				currentButton.GetComponent<ConsoleButton>().otherTexts[i].GetComponent<Renderer>().enabled = false;
			}
		

			if(currentButton.GetComponent<ConsoleButton>().eText){
				currentButton.GetComponent<ConsoleButton>().eText.enabled = true;
			}

			currentButton.transform.parent.GetComponent<ButtonDoor>().door.SetActive(true);

			// The one-shot path armed by Exit: the button is deactivated and isDisable is reset,
			// so later calls skip this block.
			if(isDisable){
				currentButton.transform.parent.GetComponent<AudioSource>().Play();
				currentButton.SetActive(false);	
				isDisable = false;
				currentButton.GetComponent<ConsoleButton>().eText.enabled = false;
			}
		}
	}

	bool isDisable;
	public GameObject[] camerasToDisable;
	public GameObject[] turretsToDisable;
	public Texture newTextre;

	/// <summary>
	/// For each entry that is non-null and active, it calls DisableCamera on the first ShooterAI
	/// under it, inactive children included, and stops its Animation. The button2 updates repeat on
	/// every pass, so with an empty array neither button2 nor doCameras changes here.
	/// </summary>
	public void DisableCameras () {
		for (int i = 0; i < camerasToDisable.Length; i++)
		{
			doCameras = true;
			if( camerasToDisable[i] != null){
				if(camerasToDisable[i].activeSelf){
					camerasToDisable[i].GetComponentsInChildren<ShooterAI>(true)[0].DisableCamera();
					camerasToDisable[i].GetComponent<Animation>().Stop();
				}
			}
			button2.GetComponent<ButtonDoor>().door.GetComponent<TextMesh>().text	= button2.GetComponent<ConsoleButton>().newText;
			button2.GetComponent<ConsoleButton>().enabled = false;
			button2.GetComponent<Renderer>().material.mainTexture = newTextre;
			button2.gameObject.layer = 0;
		}
	}
	/// <summary>
	/// Works like DisableCameras, but uses turretsToDisable, doTurrets and button1.
	/// </summary>
	public void DisableTurrets () {
		for (int i = 0; i < turretsToDisable.Length; i++)
		{
			doTurrets = true;
			if( turretsToDisable[i] != null){
				if(turretsToDisable[i].activeSelf){
					turretsToDisable[i].GetComponentsInChildren<ShooterAI>(true)[0].DisableCamera();
					turretsToDisable[i].GetComponent<Animation>().Stop();
				}
			}
			button1.GetComponent<ButtonDoor>().door.GetComponent<TextMesh>().text	= button1.GetComponent<ConsoleButton>().newText;
			button1.GetComponent<ConsoleButton>().enabled = false;
			button1.GetComponent<Renderer>().material.mainTexture = newTextre;
			button1.gameObject.layer = 0;
		}
	}

	void NavButton(){
		currentButton.SendMessage("AddMe");
		currentButton.GetComponent<AudioSource>().Play();
	}

	void ClearNav(){
		currentButton.SendMessage("ClearNav");
		currentButton.GetComponent<AudioSource>().Play();
	}

	void DefaultNav(){
		currentButton.SendMessage("DefaultNav");
		currentButton.GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Flips autoPilot and rewrites three labels. The Replace changes autopilot3 only when its text
	/// contains the opposite phrase exactly. SaveGame stores 1 for on and 0 for off.
	/// </summary>
	void AutoToggle(){
		ship.autoPilot = !ship.autoPilot;
		if(ship.autoPilot){
			ship.autopilotText.text = "Turn Autopilot Off";
			ship.autopilot2.text = "Autoplot Enabled";
			ship.autopilot3.text = ship.autopilot3.text.Replace("Autopilot <color=red>OFF</color>","Autopilot <color=#00ff00ff>ON</color>");
			GetComponent<SaveGame>().autoToggle = 1;
		}else{
			ship.autopilotText.text = "Turn Autopilot On";
			ship.autopilot2.text = "Autoplot Disabled";
			ship.autopilot3.text = ship.autopilot3.text.Replace("Autopilot <color=#00ff00ff>ON</color>","Autopilot <color=red>OFF</color>");
			GetComponent<SaveGame>().autoToggle = 0;
		}
		// Toggles made within two seconds of level load are silent.
		if(Time.timeSinceLevelLoad > 2){
			ship.autopilotText.GetComponent<AudioSource>().Play();
		}
	}

	/// <summary>
	/// Flips orbitLock and rewrites three labels in the same way as AutoToggle. The saved value is
	/// inverted here: lockToggle is 0 when the clamps are engaged and 1 when they are off.
	/// </summary>
	void LockToggle(){
		ship.orbitLock = !ship.orbitLock;
		if(ship.orbitLock){
			ship.orbitLockText.text = "Turn Orbital Clamps Off";
			ship.orbitlock2.text = "Orbit Lock Engaged";
			ship.orbitLock3.text = ship.orbitLock3.text.Replace("Orbital Clamps <color=#00ff00ff>OFF</color>","Orbital Clamps <color=red>ON</color>");
			GetComponent<SaveGame>().lockToggle = 0;
			}
		else{
			ship.orbitLockText.text = "Turn Orbital Clamps On";
			ship.orbitlock2.text = "Orbit Lock Disengaged";
			ship.orbitLock3.text = ship.orbitLock3.text.Replace("Orbital Clamps <color=red>ON</color>","Orbital Clamps <color=#00ff00ff>OFF</color>");
			GetComponent<SaveGame>().lockToggle = 1;
		}
		if(Time.timeSinceLevelLoad > 2){
			ship.orbitLockText.GetComponent<AudioSource>().Play();
		}
	}
}
