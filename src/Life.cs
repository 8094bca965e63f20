/*
 * Tracks health for the player and for many named scene objects, and runs a death routine picked
 * by the object's name. Damage comes in through TakeHit, through Hit and Hit2 (the player paths),
 * and through the shower trigger. Each one lowers lives, and once lives reach zero while dead is
 * still false, it sets dead and starts the method whose name equals transform.name, so renaming an
 * object changes which routine runs. Brain, Body and Thing parts pass their damage to the Life on
 * mainBody. The player path also regenerates in ResetLives, respawns in _Player, and toggles a
 * desaturated state through TurnBlack and RemoveBlack.
 */
using UnityEngine;
using System.Collections;
using UnitySampleAssets.ImageEffects;

public class Life : MonoBehaviour {
	
	public bool changeName;
	public string newName;
	
	public bool addDisabler;
	
	/// <summary>
	/// lives is the current health. Start copies it into maxLives before changing anything, so the
	/// inspector value becomes the ceiling used by regeneration and respawn.
	/// </summary>
	public float lives = 1.0f, speed = 1.0f;
	public float disablerDist = 50.0f;
	public float deaf = 0.5f;
	/// <summary>
	/// Amount taken from lives by each damaging Hit or Hit2.
	/// </summary>
	public float mod = 1.0f;
	public GameObject hitFX;
	public GameObject eyeOpen;
	public GameObject eyeClose;
	public Transform resetPos, resetPos2;
	public GameObject killer;
	public InterAction action;
	/// <summary>
	/// Overwritten in Start with the inspector value of lives, so anything set here in the
	/// inspector is replaced.
	/// </summary>
	public float maxLives;
	public AudioClip deathSound;
	public Blur blur;
	protected RaycastHit hit;
	public GameObject spill;
	
	public GUIText livesText;
	
	public bool dontHit;
	public bool dontHit2;
	
	public GUITexture blood;
	
	public Vignetting vig;
	
	public bool dead;
	
	protected AudioLowPassFilter filter;
	protected vp_FPSPlayer play;
	
	public Camera weaponCamera;
	
	protected bool isOut;
	
	public Animation anim;
	
	public GameObject connectedButton;
	public Color defCol;
	protected ButtonDoor fieldDoor;
	public GameObject brokeDome, brokeDome2;
	
	public NoiseEffect playerNoise;
	public ColorCorrectionCurves playerColor;
	public ColorCorrectionCurves playerColor2;
	
	protected GameObject _Disabler;
	
	public bool isBlueScreen, isFarting, canFart;
	
	public Arcade arcade;
	
	protected LightManager lightm;
	
	public bool isRaining;
	
	/// <summary>
	/// Creates a child object named "Disabler" with a Disabler component, configured from doDie and
	/// disablerDist. An object named "Stick" always gets canDie set to true, whatever doDie says.
	/// </summary>
	void AddDisabler(){
		_Disabler = new GameObject("Disabler");
		
		_Disabler.transform.parent = transform;
		
		_Disabler.AddComponent<Disabler>();
		_Disabler.GetComponent<Disabler>().canDie = doDie;
		_Disabler.GetComponent<Disabler>().maxDist = disablerDist;
		
		if(transform.name == "Stick") _Disabler.GetComponent<Disabler>().canDie = true;
	}
	
	void Start(){
		if(changeName){
			transform.name = newName;
		}
		
		// Random.Range with ints excludes the upper bound, so n is 0 to 6 and a blue-screen object
		// swaps texture with a 1-in-7 chance.
		int n = Random.Range(0, 7);
		if(isBlueScreen && n == 4){
			hitFX.GetComponent<Renderer>().material.mainTexture = theTexture;
		}
		
		maxLives = lives;
	
		
		// Only objects with a blood overlay cache the main camera's effects here. Hit, Hit2 and
		// _Player later use blur, playerColor and playerColor2, so they depend on this branch
		// having run.
		if(blood){
			bloodColor = blood.color;
			filter = Camera.main.GetComponent<AudioLowPassFilter>();
			
			playerColor = Camera.main.GetComponents<ColorCorrectionCurves>()[0];
			
			// GetComponentsInChildren also returns the camera's own components, so index 1 is the
			// second ColorCorrectionCurves in the camera hierarchy, not necessarily one on a
			// child.
			playerColor2 = Camera.main.GetComponentsInChildren<ColorCorrectionCurves>()[1];
			
			playerNoise = Camera.main.GetComponent<NoiseEffect>();
			blur = Camera.main.GetComponent<Blur>();
		}
		
		// play is read later by Hit and Hit2 to decide the layer of the hit overlay.
		if(hitObject && transform.name != "Field") play = GetComponent<vp_FPSPlayer>();
		
		if(transform.name == "Field") {
			fieldDoor = GetComponent<ButtonDoor>();
			// Half a second after start, CheckThing kills this field if the shooter behind its
			// door is already flagged dead.
			Invoke("CheckThing", 0.5f);
		}
				
		// A value of exactly 1 becomes 0.1, so the object falls at or below zero on its first hit
		// of at least 0.1 damage. maxLives has already kept 1.
		if(lives == 1.0f) lives = 0.1f;
		
		if(addDisabler) AddDisabler();
		
		// Only the player caches the LightManager. Hit calls lightm.TryPowerOutage, so Hit needs
		// the "Player" tag.
		if(transform.tag == "Player") lightm = GameObject.Find("_Game").GetComponent<LightManager>();
	}
	
	void CheckThing(){
		// Sets lives to zero and runs the normal death check, which starts the "Field" routine.
		if(fieldDoor.door.GetComponent<ShooterAI>().yesDead){
			lives = 0.0f;
			CheckDead();
		}
	}
	
	
	public bool isPlayer;
	
	public AudioClip hitSound;
	
	/// <summary>
	/// Plays the sound and the child animation once, and ignores hits while that animation is still
	/// running.
	/// </summary>
	void OrangeBox(){
		if(GetComponentInChildren<Animation>().isPlaying) return;
		GetComponent<AudioSource>().Play();
		GetComponentInChildren<Animation>().Play();
	}
	
	void Sombrero(){
		if(GetComponent<AudioSource>().isPlaying) return;
		GetComponent<AudioSource>().Play();
	}
	
	public AudioClip[] painSounds;
	
	/// <summary>
	/// TakeHit clears this when the killing blow is under 20 damage. ProtocolDroid reads it to
	/// decide whether its explosion deals real damage to the player.
	/// </summary>
	public bool isDeadly;
	protected Color bloodColor;
	
	protected Vector3 bdeath;
	
	public GameObject thingRotate;
	
	public GameObject mainBody;
	protected float l;
	public bool didSpawnDome;
	
	public bool goFast;
	
	public CarryBot carryRobot;
	
	public RadioThing radioThing;
	
	public bool stopFire;
	
	public HallucinateEffects hallucinate;
	
	public GameObject whiteOpen;
	
	public SaveGame sav;
	
	public bool isBlack;
	
	public GameObject mask, deb, radio;
	
	protected bool beenBlack;
	
	public MeshRenderer skull;
	
	public bool doDie;
	
	/// <summary>
	/// Counts player deaths. _Player compares it before and after its increment to decide when
	/// TurnBlack happens.
	/// </summary>
	public int timesDied;
	
	public Transform hitObject;
	public Texture theTexture;
	
	/// <summary>
	/// When true, Hit and Hit2 still show the hit overlay but return before any sound or damage.
	/// </summary>
	public bool invin;
	
	protected bool goRotate;
	protected Vector3 deathRot;
	
	public bool isCamera, clearBeaker, surveypod, cleaner;
	public bool flySaveDeath;
	public GameObject flyBody;
	public Vector3 spillPos;
	
	/// <summary>
	/// Applies damage from weapons and explosions, runs the reaction tied to this object's name,
	/// and dispatches death by name when lives run out.
	/// </summary>
	public void TakeHit(float dmg){
		if(transform.name == "OrangeBox") OrangeBox();
		if(transform.name == "Sombrero") Sombrero();
		
		// Damage depends on distance to the main camera. At 50 units a 10 damage hit becomes 10 -
		// 0.5 = 9.5. Within 20 units on difficulty 0 or 1 it becomes 15.
		float dist = (Camera.main.transform.position - transform.position).magnitude;
		if(dist > 20){
			dmg = dmg - (dist / 100.0f);
		}
		else if(OptionsMenu.difficulty <= 1){
			dmg *= 1.5f;
		}
		
		
		lives -= dmg;
		
		// The hit sound restarts only when the source is idle, so rapid hits don't cut it off. The
		// child animation replays on every hit.
		if(hitSound){
			if(!GetComponent<AudioSource>().isPlaying){
				
				if(GetComponent<AudioSource>().clip != hitSound) GetComponent<AudioSource>().clip = hitSound;
				GetComponent<AudioSource>().Play();
			}
			GetComponentInChildren<Animation>().Play();
		}
		
		// Being hit makes a robot attack, move to a random spot, widen maxDist to 100 and reset
		// its healthTimer to 5 s. A Flybot attacks only if this hit left it alive.
		if(transform.name == "Enemy"){
			if(mainBody) mainBody.SendMessage("RandomNav", SendMessageOptions.DontRequireReceiver);
			if(GetComponent<RobotAI>()){
				RobotAI ai = GetComponent<RobotAI>();
				ai.Attack();
				
				if(mainBody) {
					mainBody.SendMessage("RandomNav");
				}
				else{
					Debug.Log("no mainbody", transform);
				}
				
				ai.RandomNav();
				ai.maxDist = 100;
				ai.healthTimer = 5.0f;
			}
			
			if(GetComponent<Flybot>() && lives > 0) GetComponent<Flybot>().SendMessage("Attack");
		}
		else if(transform.name == "Brain"){
			Life main = mainBody.GetComponent<Life>();
			
			// A Brain hit costs the main body twice the damage (two subtractions below), so the
			// check looks ahead by dmg * 2. didSpawnDome ensures the broken dome is thrown only
			// once per main body.
			if((main.lives - (dmg * 2)) <= 0 && !main.didSpawnDome){
				
				main.didSpawnDome = true;
				
				// The copy keeps the template's pose and scale, is activated and pushed upward.
				// The brokeDome template itself stays as it is.
				GameObject temp = (GameObject) Instantiate(brokeDome, brokeDome.transform.position, brokeDome.transform.rotation);
				temp.SetActive(true);
				
				temp.transform.localScale = brokeDome.transform.localScale;
				temp.GetComponent<Rigidbody>().AddForce(Vector3.up * 500.0f);
			}
			
			RobotAI mai = mainBody.GetComponent<RobotAI>();
			mai.Attack();
			mai.RandomNav();
			mai.maxDist = 100;
			main.lives -= dmg;
			main.lives -= dmg;
			main.CheckDead();
			mai.healthTimer = 5.0f;
			
			StartCoroutine("FlashDome");
		}
		
		else if(transform.name == "Body"){
			Life main = mainBody.GetComponent<Life>();
			
			// Same as the Brain branch, but with single damage and the brokeDome2 template.
			if((main.lives - dmg) <= 0 && !main.didSpawnDome){
				
				main.didSpawnDome = true;
				
				GameObject temp = (GameObject) Instantiate(brokeDome2, brokeDome2.transform.position, brokeDome2.transform.rotation);
				temp.SetActive(true);
				
				temp.transform.localScale = brokeDome2.transform.localScale;
				temp.GetComponent<Rigidbody>().AddForce(Vector3.up * 500.0f);
			}
			
			RobotAI mai = mainBody.GetComponent<RobotAI>();
			mai.Attack();
			mai.RandomNav();
			mai.maxDist = 100;
			main.lives -= dmg;
			main.CheckDead();
			mai.healthTimer = 5.0f;
		}
		
		else if(transform.name == "Thing"){
			// Thing lowers the main body's lives without calling CheckDead, so the main body only
			// dies on a later hit that does check.
			Life main = mainBody.GetComponent<Life>();
			
			RobotAI mai = mainBody.GetComponent<RobotAI>();
			mai.Attack();
			mai.RandomNav();
			mai.maxDist = 100;
			main.lives -= dmg;
			mai.healthTimer = 5.0f;
		}
		
		else if(transform.name == "ProtocolDroid"){
			SendMessage("GotHit");
		}
		
		else if(transform.name == "Shooter"){
			Invoke("ShooterDelayAttack", 0.1f);
		}
		
		// Death is dispatched by name: StartCoroutine(string) looks up a method of this class with
		// that name, so "Enemy" runs Enemy and "_Player" runs _Player. dead stops it from starting
		// twice.
		if(lives <= 0.0f && !dead){
			if(dmg < 20) isDeadly = false;
			dead = true;
			StartCoroutine(transform.name);
		}
	}
	
	/// <summary>
	/// Delayed by 0.1 s from TakeHit, and skipped if that hit killed the shooter.
	/// </summary>
	void ShooterDelayAttack(){
		if(!dead && lives > 0)SendMessage("Attack");
	}
	
	/// <summary>
	/// Used when lives are changed from outside, such as mainBody damage and CheckThing. Coroutines
	/// can't start on an inactive object, so the routine is skipped then, but dead stays set.
	/// </summary>
	public void CheckDead(){
		if(lives <= 0.0f && !dead){
			dead = true;

			if(gameObject.activeSelf) StartCoroutine(transform.name);
		}
	}
	
	/// <summary>
	/// Parts named Brain, Body or Thing land here when they die and do nothing. Their damage is
	/// applied to mainBody in TakeHit.
	/// </summary>
	void Brain(){
		
	}
	
	void Body(){
		
	}
	
	void Thing(){
		
	}
	
	/// <summary>
	/// Player death and respawn: blank effects, play the die animation, wait for the eye-close
	/// effect, then reset position, view and effects. After that come the save, crazy-state and
	/// hardcore-difficulty checks.
	/// </summary>
	IEnumerator _Player(){
		hallucinate.dustMod += 25.0f;
		stopFire = true;
		StopCoroutine("StartFart");
		sav.timePlayed += 10.0f;
		
		dontHit = true;
		Camera.main.GetComponentInChildren<Basketball>().DropBall();
		Camera.main.nearClipPlane = 0.01f;
		// lives is restored right away so further hits during the death animation can't start
		// another death. It is set again at the end.
		lives = maxLives;
		Color hitColor = blood.color;
		hitColor.a = 0.0f;
		blood.color = hitColor;
		InterAction.motorAdd = 0;
		StopCoroutine("ResetLives");
		action.DelayControls();
		GetComponent<vp_FPSPlayer>().isup = -2;
		
		Camera.main.GetComponent<Animation>().Play("Die");
		
		// isOut snapshots the player's dontFire state. Both the effect toggle here and its undo
		// after the respawn use this same value, so they stay paired.
		isOut = Camera.main.transform.parent.GetComponent<vp_FPSPlayer>().dontFire;
		
		if(!isOut) {
			Camera.main.GetComponent<AmplifyColorEffect>().enabled = true;
			
			weaponCamera.enabled = false;
		}
		
		goFast = false;
		
		
		Camera.main.GetComponentInChildren<Blur>().enabled = false;
		yield return new WaitForSeconds(2.0f);
		
		GameObject	tempEye2 = (GameObject)Instantiate(eyeClose);
		EyeClose eye = tempEye2.GetComponent<EyeClose>();
		
		eye.stop = false;
		eye.colorDegen = 0.004f;

		
		// Waits frame by frame until the eye-close effect reports derp of at least 1.
		while(eye.derp < 1){
			yield return null;
		}

		
		goFast = true;

		
		yield return new WaitForSeconds(1);
		
		goFast = false;
		
		// dead is cleared here, before the rest of the respawn, so the player can be hit and
		// killed again from this point.
		dead = false;
		Camera.main.transform.parent.GetComponent<vp_FPSPlayer>().isCrouching = false;
		
		if(radioThing.GetComponent<AudioSource>().isPlaying){
			radioThing.DoThing();
		}
		
		if(!isOut) {
			Camera.main.GetComponent<AmplifyColorEffect>().enabled = false;
			
			weaponCamera.enabled = true;
		}
		
		Destroy(tempEye2);
		
		GameObject tempEye = (GameObject)Instantiate(eyeOpen);
		tempEye.GetComponent<EyeOpen>().delay = true;
		tempEye.GetComponent<EyeOpen>().colorDegen = 0.008f;
		tempEye.GetComponent<EyeOpen>().delayTime = 1.5f;
		
		
		Camera.main.transform.position = new Vector3(0, 1.75f, 0);
		Camera.main.GetComponent<vp_FPSCamera>().SetAngle(90.0f, 0.0f);
		transform.position = resetPos.position;
		transform.rotation = resetPos.rotation;
		// Restoring the name keeps the name-based death dispatch pointing at _Player.
		transform.name = "_Player";
		
		
		vig.blur = 0.0f;
		Camera.main.GetComponent<Blur>().enabled = false;
		
		action.StartCoroutine("ResumeControls");
		GetComponent<vp_FPSPlayer>().isup = -2;
		dontHit = false;
		
		Camera.main.nearClipPlane = 0.1f;
		vig.chromaticAberration = 0.0f;
		
		// A fall death saves and loads the "LoadSubway" scene instead of a normal respawn.
		if(SaveGame.saveG.fellDown){
			SaveGame.saveG.SaveTheGame(false);
			yield return new WaitForSeconds(0.1f);
			Application.LoadLevel("LoadSubway");
			yield return new WaitForSeconds(5);
		}
		else{
			SaveGame.saveG.playerDied = 1;
		}
		
		// timesDied is checked before its increment, so from the fourth death on, each death has a
		// 50% chance to turn black. The block below forces it once the count reaches 4.
		// sav.goneCrazy and beenBlack make it happen once.
		if(Random.value < 0.5f && !beenBlack && timesDied > 2 && sav.goneCrazy != 1){
			sav.goneCrazy = 1;
			TurnBlack();
			print(sav.goneCrazy);
		}
		
		timesDied++;
		
		if(timesDied >= 4){
			if(!beenBlack && sav.goneCrazy != 1){
				sav.goneCrazy = 1;
				TurnBlack();
				print(sav.goneCrazy);
				
				if(GameObject.Find("PistolGun")) GameObject.Find("PistolGun").transform.position = new Vector3(-197.0f, 19.45f, 92.0f);
			}
			else{
				if(GameObject.Find("PistolGun")) GameObject.Find("PistolGun").transform.position = new Vector3(-197.0f, 19.45f, 92.0f);
			}
		}
		
		// On difficulty 4, dying while not black deletes the save, resets the intro flag and loads
		// the intro scene.
		if(!isBlack && OptionsMenu.difficulty == 4){
			SaveGame.saveG.DeleteSave();
			PlayerPrefs.SetInt("SeenIntro", 0);
			Application.LoadLevel("LoadIntro");
		}
		
		lives = maxLives;
		
		Instantiate(whiteOpen);
		
		
		stopFire = false;
		
		if(SaveGame.saveG.pressedGo == 1){
			// Only if pressedGo is 1 on the save, the respawned camera starts a very long low
			// earthquake shake.
			GetComponentInChildren<vp_FPSCamera>().DoEarthQuake(0.0051f, 0.0051f, 990000, 1, 5.0f);
		}
	}
	
	
	/// <summary>
	/// Enters the black state: shows the Artfact object, sets both camera color curves to zero
	/// saturation, lowers the engine volume, swaps debris for the radio, disables the nav obstacle,
	/// saves, and shows the mask. beenBlack is never cleared, so a Life can turn black only once.
	/// </summary>
	protected void TurnBlack(){
		GameObject.Find("Artfact").GetComponent<Renderer>().enabled = true;
		GameObject.Find("Artfact").GetComponent<Collider>().enabled = true;
		
		playerColor.saturation = 0;
		playerColor2.saturation = 0;
		
		GameObject.Find("ShipEngine").GetComponent<AudioSource>().volume = 0.5f;
		
		beenBlack = true;
		isBlack = true;
		
		if(deb) deb.SetActive(false);
		if(radio){
			radio.SetActive(true);
			
			radio.GetComponent<AudioSource>().mute = false;
			radio.GetComponent<RadioThing>().enabled = true;
		}
		
		GetComponent<NavMeshObstacle>().enabled = false;
		
		sav.SaveTheGame(false);
		mask.SetActive(true);
	}
	
	/// <summary>
	/// Undoes TurnBlack, with saturation set to 1.25 on the camera curves and 1 on the weapon
	/// camera. beenBlack stays true.
	/// </summary>
	public void RemoveBlack(){
		isBlack = false;
		if(deb) deb.SetActive(true);
		
		GameObject.Find("ShipEngine").GetComponent<AudioSource>().volume = 1;
		
		GameObject.Find("Artfact").GetComponent<Renderer>().enabled = false;
		GameObject.Find("Artfact").GetComponent<Collider>().enabled = false;
		
		playerColor.saturation = 1.25f;
		playerColor2.saturation = 1.25f;
		
		weaponCamera.GetComponent<ColorCorrectionCurves>().saturation = 1;
		
		GetComponent<NavMeshObstacle>().enabled = true;
		if(mask) Destroy(mask);
	}
	
	/// <summary>
	/// Player hit from angle ang. It always shows a directional hit overlay and shakes the camera.
	/// Unless invincible, it plays a pain sound and, when dam is set, subtracts mod. Hits in the
	/// first 3 s after a level load are ignored.
	/// </summary>
	public void Hit(float ang, bool dam){
		if(Time.timeSinceLevelLoad < 3.0f) return;
		
		if(arcade.isPlaying) arcade.QuitGameOver();
		
		// Stopping regeneration on every hit means the wait in ResetLives starts over from this
		// hit.
		StopCoroutine("ResetLives");
		
		blur.enabled = false;
		Vector3 angle = Vector3.zero;
		angle.z = ang;
		hitObject.localEulerAngles = angle;
		// The overlay copy goes in the template's place and fades to clear over 1 s. It is
		// destroyed after 1.5 s.
		GameObject hitInstance = (GameObject) Instantiate(hitObject.gameObject);

		hitInstance.transform.parent = hitObject.parent;
		hitInstance.transform.localScale = hitObject.localScale;
		hitInstance.transform.localPosition = Vector3.zero;
		hitInstance.transform.localEulerAngles = angle;
		
		GetComponentInChildren<vp_FPSCamera>().DoBomb(0.005f);
		
		hitInstance.GetComponent<UITexture>().mainTexture = theTexture;
		
		if(play.dontFire){
			hitInstance.layer = 0;
		}
		
		TweenColor.Begin(hitInstance, 1, Color.clear);
		Destroy(hitInstance, 1.5f);
		
		VentTrigger.isInVent = false;
		
		if(invin) return;

		// Random.Range with ints excludes the maximum: by default clips 0 to 7 are used, and when
		// isMale is 0, clips 8 to the end of painSounds.
		Vector2 randy = new Vector2(0, 8);
		
		if(OptionsMenu.isMale == 0) randy = new Vector2(8, painSounds.Length);
		
		int a = Random.Range((int)randy.x, (int)randy.y);
		GetComponent<AudioSource>().clip = painSounds[a];
		
		GetComponent<AudioSource>().Play();
		action.Pain();
		
		
		// In the black state, damaging hits still play pain feedback but take no lives.
		if(dam && !isBlack){
			lives = lives - mod;
		}
		
		// A hit the player survives may trigger a power outage and starts regeneration again.
		if(lives > 0){
			lightm.TryPowerOutage();
			
			StartCoroutine("ResetLives");
		}
		
		vig.chromaticAberration = 9;
		if(lives <= 0.0f && !dead){
			SaveGame.saveG.playerDied = 1;
			
			dead = true;
			
			StartCoroutine(transform.name);
		}
	}
	
	/// <summary>
	/// Regeneration after a hit. After 0.3 s the hit effects clear. Lives then wait 8 s on
	/// difficulty 1 or 2, otherwise 4 s, and rise by 1 every 0.25 s. With maxLives 3 and lives 1 it
	/// goes 2, 3, 4, leaves the loop, and is clamped back to 3.
	/// </summary>
	IEnumerator ResetLives(){
		yield return new WaitForSeconds(0.3f);
		vig.chromaticAberration = 0.0f;
		blur.enabled = false;
		
		if(Options.difficulty == 1 || Options.difficulty == 2) {
			yield return new WaitForSeconds(8.0f);
		}
		else{
			yield return new WaitForSeconds(4.0f);
		}
		
		while(lives <= maxLives){
			lives++;
			yield return new WaitForSeconds(0.25f);
		}
		
		lives = maxLives;
	}
	
	/// <summary>
	/// Shooter death: silences its audio, frees the linked button, disables its AI and firing,
	/// tilts it toward deathRot, plays the death sound, and records the kill in the save.
	/// </summary>
	void Shooter(){
		
		CheevHelper.cheevHelper.spreeTimer++;
		
		
		transform.root.GetComponent<AudioSource>().mute = true;
		transform.root.GetComponent<AudioSource>().volume = 0;
		transform.root.GetComponent<AudioSource>().enabled = false;
		
		if(transform.parent.GetComponent<AudioSource>()){
			transform.parent.GetComponent<AudioSource>().volume = 0;
			transform.parent.GetComponent<AudioSource>().enabled = false;
		}
		
		if(connectedButton){
			connectedButton.transform.tag = "Untagged";
		}
		
		if(eyeOpen){
			Instantiate(eyeOpen, resetPos.transform.position, transform.rotation);
		}
		
		if(isCamera){
			transform.FindChild("NewSecurityCamera").GetComponent<Renderer>().materials[0].SetColor("_EmissionColor", Color.grey);
			transform.FindChild("NewSecurityCamera").GetComponent<Renderer>().materials[0].color = Color.grey;
		}
		
		Flicker f = transform.GetComponentInChildren<Flicker>();
		if(f){
			// A child Flicker is detached and given a Rigidbody so it falls on its own, and this
			// collider is switched off.
			f.transform.parent = null;
			f.GetComponent<Collider>().enabled = true;
			f.gameObject.AddComponent<Rigidbody>();
			GetComponent<Collider>().enabled = false;
		}
		
		// Keeps lives well above zero, so ShooterDelayAttack and any lives check treat it as not
		// depleted.
		lives = 999;
		
		if(GetComponent<ShooterAI>().spotLight) GetComponent<ShooterAI>().spotLight.SetActive(false);
		if(GetComponent<ShooterAI>().trapObject) GetComponent<ShooterAI>().trapObject.SetActive(false);
		
		GetComponent<ShooterAI>().appendages.SetActive(false);
		GetComponent<ShooterAI>().enabled = false;
		GetComponent<AutoFire>().enabled = false;
		GetComponent<ShooterAI>().cameraLook.enabled = false;
		GetComponentInChildren<ShooterSpot>().enabled = false;
		ShooterAI ai = GetComponent<ShooterAI>();
		
		anim.Stop();

		transform.parent.rotation = Quaternion.identity;
		
		// The current x tilt is kept within 0 to 180 and the yaw comes from ai.yval. deathRot then
		// aims for a 90 degree pitch on that yaw.
		float myX = Mathf.Clamp(transform.localEulerAngles.x, 0, 180);
		
		transform.localEulerAngles = new Vector3(myX, ai.yval, 0);
		
		deathRot = new Vector3(90, transform.localEulerAngles.y, 0);
		
		GetComponent<AudioSource>().PlayOneShot(deathSound, AudioListener.volume);
		GetComponent<AudioSource>().volume = 0;
		
	
		
		if(spill){
			Instantiate(spill, transform.parent.transform.position, transform.rotation);
			
			// Destroy takes effect at the end of the frame, so the lines below still run and
			// record the kill.
			Destroy(gameObject);
		}
		
		// Includes inactive children, so the save index is found even if the ShooterAI object is
		// disabled.
		ShooterAI saver = GetComponentsInChildren<ShooterAI>(true)[0];
		saver.save.enemy[saver.myIndex] = true;
		
		gameObject.layer = 15;
	}
	
	/// <summary>
	/// Wine death: spawns the hit effect a quarter unit below the object and the eye prefab at its
	/// position, then removes the object.
	/// </summary>
	void Wine(){
		transform.tag = "Untagged";
		
		Vector3 hitPos = new Vector3(transform.position.x, transform.position.y - 0.25f, transform.position.z);
		Instantiate(hitFX, hitPos, Quaternion.identity);
		Instantiate(eyeOpen, transform.position, Quaternion.identity);
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Vial, Beaker2, Beaker3, Beaker4 and Jug all break like Beaker. The name-based dispatch needs
	/// one method per object name.
	/// </summary>
	void Vial(){
		Beaker();
	}
	
	void Beaker(){
		transform.tag = "Untagged";
		GameObject temp = (GameObject)Instantiate(hitFX, transform.position, Quaternion.identity);
		
		// A clear beaker still spawns the effect, but its renderer is hidden.
		if(clearBeaker) temp.GetComponent<Renderer>().enabled = false;
		
		Destroy(gameObject);
	}
	
	void Beaker2(){
		Beaker();
	}
	
	void Beaker3(){
		Beaker();
	}
	
	void Beaker4(){
		Beaker();
	}
	
	void Jug(){
		Beaker();
	}
	
	/// <summary>
	/// Soda death: keeps lives high, spills after 0.1 s, and renames the object "Trash", so a later
	/// name dispatch would look for a "Trash" method. The spill stops emitting after 4 s and is
	/// destroyed 2 s later.
	/// </summary>
	IEnumerator Soda(){
		lives = 999;
		transform.tag = "Untagged";
		
		yield return new WaitForSeconds(0.1f);
		
		GameObject sodaSpill = (GameObject)Instantiate(hitFX, transform.position, Quaternion.identity);
		sodaSpill.transform.parent = transform;
		transform.name = "Trash";
		yield return new WaitForSeconds(4.0f);
		
		sodaSpill.GetComponent<ParticleEmitter>().emit = false;
		sodaSpill.GetComponentsInChildren<ParticleEmitter>()[1].emit = false;
		
		Destroy(sodaSpill, 2.0f);
		
		enabled = false;
		
	}
	
	/// <summary>
	/// doSaveDeath and dosparks are one-shot flags. Enemy clears them after use so repeated calls
	/// don't repeat the save write or the particle detaching.
	/// </summary>
	public bool doSaveDeath = true, doDestroy = true;
	
	private bool dosparks = true;
	
	/// <summary>
	/// Marks this robot as killed in the save, at the RobotAI's own index, if doSaveDeath is still
	/// set.
	/// </summary>
	public void SaveDeath(){
		if(doSaveDeath){
			RobotAI mainAi = GetComponent<RobotAI>();
			mainAi.save.enemy[mainAi.myIndex] = true;
		}
	}
	
	/// <summary>
	/// Robot death. Each effect block clears its own source field or flag after running (eyeOpen,
	/// doSaveDeath, flyBody, flySaveDeath, dosparks, spill), so calling Enemy again, for example
	/// through DeadEnemy, doesn't duplicate it.
	/// </summary>
	void Enemy(){
		if(GetComponent<SaveHelper>() && GetComponent<SaveHelper>().deadRobot) {
			SaveHelper sh = GetComponent<SaveHelper>();
			sh.StartCoroutine("dontblow", SendMessageOptions.DontRequireReceiver);
			sh.StartCoroutine(sh.typeID);
		}
		
		CheevHelper.cheevHelper.spreeTimer++;
		
		if(mainBody && mainBody.GetComponentInChildren<BrokeRobot>()) Destroy(mainBody.GetComponentInChildren<BrokeRobot>());
		
		if(eyeOpen){
			GameObject tempEye = (GameObject)Instantiate(eyeOpen, resetPos.transform.position, transform.rotation);
			// The spawned eye's ButtonDoor child copies the robot's current SmoothLookAt rotation,
			// so it faces the same way.
			Transform eyeParent = tempEye.GetComponentInChildren<ButtonDoor>().transform;
			
			eyeParent.localRotation = GetComponentInChildren<SmoothLookAt>().transform.localRotation;
			
			eyeOpen = null;
		}
		
		if(doSaveDeath){
			RobotAI mainAi = GetComponent<RobotAI>();
			mainAi.save.enemy[mainAi.myIndex] = true;
			
			doSaveDeath = false;
		}
		
		if(flyBody){
			GameObject flyInst = (GameObject)Instantiate(flyBody, transform.position, transform.rotation);
			// Each part of the flying body becomes dynamic, gets a tiny upward nudge and an
			// explosion push, and a very low sleep threshold so it keeps simulating.
			foreach(Rigidbody rigi in flyInst.GetComponentsInChildren<Rigidbody>()){
				rigi.isKinematic = false;
				rigi.WakeUp();
				rigi.AddForce(Vector3.up * 0.01f);
				rigi.sleepThreshold = 0.00001f;
				
				rigi.AddExplosionForce(150.0f, rigi.transform.position, 5.0f, 30.0f);
				rigi.WakeUp();
			}
			
			flyBody = null;
		}
		
		if(flySaveDeath){
			Flybot flyAi = GetComponent<Flybot>();
			flyAi.save.enemy[flyAi.myIndex] = true;
			flySaveDeath = false;
		}
		
		if(dosparks){
			ParticleRenderer[] particles = gameObject.GetComponentsInChildren<ParticleRenderer>();
			
			foreach(ParticleRenderer p in particles){
				// Detached particles stay in the scene when this object is destroyed below.
				p.transform.parent = null;
			}
			
			dosparks = false;
		}
		
		if(spill){
			
			Instantiate(spill, resetPos.position + spillPos, transform.rotation);
			
			spill = null;
		}
		
		// Destroy is deferred to the end of the frame, so the surveypod and cleaner blocks still
		// run on a destroyed object.
		if(doDestroy) Destroy(gameObject);
		
		// A survey pod is not removed: it drops as a physics body with "Signal Lost" on its status
		// text, and only this component is removed.
		if(surveypod){
			GetComponent<AudioSource>().mute = true;
			GetComponent<AudioSource>().Stop();
			GetComponent<SurveyPod>().enabled = false;
			GetComponent<SurveyPod>().status.text = "Signal Lost";
			GetComponent<SurveyPod>().status.characterSize = 0.003f;
			GetComponent<NavMeshAgent>().enabled = false;
			GetComponent<Collider>().isTrigger = false;
			GetComponent<Rigidbody>().useGravity = true;
			GetComponent<Rigidbody>().isKinematic = false;
			GetComponent<Rigidbody>().AddForce(Vector3.up * 10.0f);
			transform.gameObject.layer = 15;
			
			GetComponentInChildren<Light>().gameObject.SetActive(false);
			
			GetComponentsInChildren<LineRenderer>(true)[0].gameObject.SetActive(false);
			Destroy(this);
			
			surveypod = false;
		}
		
		// A cleaner is knocked up as a physics body with its robot parts disabled. showerHit is
		// cleared so the shower trigger stops hurting it.
		if(cleaner){
			showerHit = false;
			GetComponent<AudioSource>().mute = true;
			transform.parent.GetComponent<AudioSource>().mute = true;
			GetComponent<AudioSource>().Stop();
			transform.tag = "Untagged";
			transform.parent.GetComponentInChildren<TextMesh>().characterSize = 0;
			transform.parent.GetComponentInChildren<Projector>().enabled = false;
			transform.parent.GetComponent<CleanRobot>().enabled = false;
			transform.parent.GetComponent<NavMeshAgent>().enabled = false;
			GetComponent<Rigidbody>().useGravity = true;
			GetComponent<Rigidbody>().isKinematic = false;
			GetComponent<Rigidbody>().AddForce(Vector3.up * 750.0f);
			transform.gameObject.layer = 29;
			
			if(transform.GetComponent<SaveHelper>()){
				SaveHelper s = transform.GetComponent<SaveHelper>();
				s.StartCoroutine(s.typeID);
			}
			
			gameObject.layer = 14;
			
			cleaner = false;
			
			Destroy(this);
		}
		
		enabled = false;
	}
	
	void DeadEnemy(){
		Enemy();
	}
	
	void Radio(){
		transform.tag = "Untagged";
		
		GetComponent<AudioSource>().volume = 0;
		GetComponent<AudioSource>().Stop();
	}
	
	void Radio3(){
		transform.tag = "Untagged";
		
		GetComponent<AudioSource>().volume = 0;
		GetComponent<AudioSource>().Stop();
	}
	
	void TapePlayer(){
		transform.tag = "Untagged";
		
		GetComponent<AudioSource>().volume = 0;
		GetComponent<AudioSource>().Stop();
	}
	
	/// <summary>
	/// Field death: darkens material slots 5 and 3 on hitObject, untags it, gives its Life 99
	/// lives, and destroys this object.
	/// </summary>
	void Field(){
		hitObject.GetComponent<Renderer>().materials[5].SetColor("_TintColor", Color.clear);
		hitObject.GetComponent<Renderer>().materials[3].color = Color.black;
		
		hitObject.tag = "Untagged";
		
		hitObject.GetComponent<Life>().lives = 99;
		Destroy(gameObject);
		
	}
	
	/// <summary>
	/// Shutdown death: spawns the spill, plays audio, darkens material slots 5 and 3, destroys the
	/// ButtonDoor's door, and removes this component.
	/// </summary>
	void Shutdown(){
		transform.tag = "Untagged";
		if(spill){
			Instantiate(spill, resetPos.position, transform.rotation);
		}

		GetComponent<AudioSource>().Play();
		
		GetComponent<Renderer>().materials[5].SetColor("_TintColor", Color.clear);
		GetComponent<Renderer>().materials[3].color = Color.black;
		
		Destroy(GetComponent<ButtonDoor>().door);
		
		Destroy(this);
	}
	
	void VentCover(){
		lives = 999;
		
		GetComponent<AudioSource>().Play();
		
		if(GetComponent<Collider>()) GetComponent<Collider>().enabled = false;
		GetComponent<DestructMe>().enabled = true;
		// A parent with the same name is killed too, so nested vent covers break together.
		if(transform.parent && transform.parent.name == transform.name){
			transform.parent.GetComponent<Life>().lives = 0;
			transform.parent.GetComponent<Life>().CheckDead();
		}
		
		if(transform.parent && transform.parent.GetComponent<SaveHelper>()) {
			SaveHelper sh = transform.parent.GetComponent<SaveHelper>();
			sh.StartCoroutine(sh.typeID);
		}
	}
	
	/// <summary>
	/// Flashes this renderer white twice, about 0.085 s per step, and ends on defCol.
	/// </summary>
	IEnumerator FlashDome(){
		GetComponent<Renderer>().material.color = Color.white;
		yield return new WaitForSeconds(0.0851f);
		GetComponent<Renderer>().material.color = defCol;
		yield return new WaitForSeconds(0.0851f);
		GetComponent<Renderer>().material.color = Color.white;
		yield return new WaitForSeconds(0.0851f);
		GetComponent<Renderer>().material.color = defCol;
	}
	
	/// <summary>
	/// Same overlay and damage as Hit, minus the load-time guard, camera shake, vent reset, pain
	/// sound and power outage. It uses Pain2, and the dam damage here is applied even in the black
	/// state.
	/// </summary>
	public void Hit2(float ang, bool dam){
		if(arcade.isPlaying) arcade.QuitGameOver();
		
		StopCoroutine("ResetLives");
		blur.enabled = false;
		Vector3 angle = Vector3.zero;
		angle.z = ang;
		hitObject.localEulerAngles = angle;
		GameObject hitInstance = (GameObject) Instantiate(hitObject.gameObject);

		hitInstance.transform.parent = hitObject.parent;
		hitInstance.transform.localScale = hitObject.localScale;
		hitInstance.transform.localPosition = Vector3.zero;
		hitInstance.transform.localEulerAngles = angle;
		
		hitInstance.GetComponent<UITexture>().mainTexture = theTexture;
		
		if(play.dontFire){
			hitInstance.layer = 0;
		}
		
		TweenColor.Begin(hitInstance, 1, Color.clear);
		Destroy(hitInstance, 1.5f);
		
		if(invin) return;
		
		action.Pain2();
		if(dam){
			lives = lives - mod;
		}
		
		if(lives > 0){
			
			StartCoroutine("ResetLives");
		}
		
		vig.chromaticAberration = 9;
		if(lives <= 0.0f && !dead){
			dead = true;
			StartCoroutine(transform.name);
		}
	}
	
	public bool showerHit = true;
	
	/// <summary>
	/// A "ShowerHit" trigger deals 10 damage while showerHit is set. If this isn't a cleaner and
	/// the main camera is within 10 units (squared distance under 100), the cheev_shower
	/// achievement is set.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if(showerHit && other.transform.name == "ShowerHit"){
			TakeHit(10);
			if(!cleaner){
				if((Camera.main.transform.position - transform.position).sqrMagnitude < 100.0f){
					SteamManager.SetCheevo("cheev_shower");
				}
			}
		}
	}
	
	/// <summary>
	/// Switches off every child light, deactivating lights that have children. It greys material
	/// slot 3 and clears the texture on the ProjectScreen object.
	/// </summary>
	void MProjector(){
		Light[] lits = GetComponentsInChildren<Light>();
		
		for(int i = 0; i < lits.Length; i++){
			if(lits[i].transform.childCount >= 1) lits[i].gameObject.SetActive(false);
			lits[i].enabled = false;
		}
		
		GetComponent<Renderer>().materials[3].color = Color.grey;
		
		GameObject.Find("ProjectScreen").GetComponent<Renderer>().material.mainTexture = null;
		
		if(transform.GetComponent<SaveHelper>()) {
			SaveHelper sh = transform.GetComponent<SaveHelper>();
			sh.StartCoroutine(sh.typeID);
		}
	}
	
	void Artfact(){
		GetComponent<RadioThing>().DoThing();
	}
	
	/// <summary>
	/// Disables the linked door and destroys its parent after 0.5 s. Stops the random offset, the
	/// first light, the collider, the color and the sound, then removes this component.
	/// </summary>
	public void CRT(){
		GetComponent<ButtonDoor>().door.SetActive(false);
		Destroy(GetComponent<ButtonDoor>().door.transform.parent.gameObject, 0.5f);
		
		GetComponent<RandomOffset>().enabled = false;
		GetComponentsInChildren<Light>(true)[0].gameObject.SetActive(false);
		
		transform.GetComponent<Collider>().enabled = false;
		
		transform.tag = "Untagged";
		
		GetComponent<Renderer>().materials[0].color = Color.black;
		
		GetComponent<AudioSource>().mute = true;
		GetComponent<AudioSource>().Stop();
		
		if(transform.GetComponent<SaveHelper>()){
			SaveHelper sh = transform.GetComponent<SaveHelper>();
			sh.StartCoroutine(sh.typeID);
		}
		
		Destroy(this);
		
	}
	
	void DeskScreen(){
		hitFX.SetActive(false);
	}
	
	public AudioClip fartSound;
	
	void Fart(){
		
		// Everything on layer 9 within 10 units, except objects named "Shooter", receives Attack.
		Collider[] cols = Physics.OverlapSphere(transform.position, 10.0f, LayerMaskHelper.OnlyIncluding(9));
		
		for(int i = 0; i < cols.Length; i++){
			if(cols[i].name != "Shooter") cols[i].SendMessage("Attack", SendMessageOptions.DontRequireReceiver);
		}
		
		GetComponent<AudioSource>().PlayOneShit(fartSound, AudioListener.volume);
		
	}
	
	/// <summary>
	/// Fires three farts: at once, after 30 s and after 75 s. _Player stops this coroutine on
	/// death.
	/// </summary>
	IEnumerator StartFart(){
		
		SteamManager.SetCheevo("cheev_fart");
		Fart();
		yield return new WaitForSeconds(30.0f);
		Fart();
		yield return new WaitForSeconds(45.0f);
		Fart();
		
	}
	
	public void FartLoud(){
		// A wider, 25-unit version: nearby objects play their own audio and receive GoLastKnown
		// instead of Attack.
		Collider[] cols = Physics.OverlapSphere(transform.position, 25.0f, LayerMaskHelper.OnlyIncluding(9));
		
		for(int i = 0; i < cols.Length; i++){
			if(cols[i].name != "Shooter"){
				if(cols[i].GetComponent<AudioSource>()) cols[i].GetComponent<AudioSource>().Play();
				
				cols[i].SendMessage("GoLastKnown", SendMessageOptions.DontRequireReceiver);
			}
		}
		
		GetComponent<AudioSource>().PlayOneShit(fartSound, AudioListener.volume);
	}
	
	void Lamp(){
		transform.tag = "Untagged";
		Destroy(GetComponentInChildren<Light>());
	}
	
	/// <summary>
	/// Explosion of radius 5: every collider on layers 9 or 11 gets TakeHit(2). A living player's
	/// DetectCol gets one damaging hit and three overlay-only hits from four directions.
	/// </summary>
	void PowerBox(){
		Instantiate(hitFX, resetPos.position, transform.rotation);
		Instantiate(spill, resetPos.position, transform.rotation);
		
		Collider[] cols = Physics.OverlapSphere(transform.position, 5.0f, LayerMaskHelper.OnlyIncluding(9, 11));
		
		for(int i = 0; i < cols.Length; i++){
			cols[i].SendMessage("TakeHit", 2, SendMessageOptions.DontRequireReceiver);
			
			if(cols[i].name == "DetectCol"){
				
				if(!cols[i].transform.parent.GetComponent<Life>().dead) {
					cols[i].transform.parent.GetComponent<Life>().Hit(180, true);
					cols[i].transform.parent.GetComponent<Life>().Hit(90, false);
					cols[i].transform.parent.GetComponent<Life>().Hit(-90, false);
					cols[i].transform.parent.GetComponent<Life>().Hit(0, false);
				}
			
				if(cols[i].transform.parent.GetComponent<Life>().dead){
					SteamManager.SetCheevo("cheev_wasted");
				}
				
			}
		}
		
	
	}
	
	/// <summary>
	/// Droid death: replaces the droid with the deb debris prefab, scatters its limbs by name, and
	/// blasts everything within 6 units of its center.
	/// </summary>
	void ProtocolDroid(){
		CheevHelper.cheevHelper.spreeTimer++;
		
		
		Droid dr = GetComponent<Droid>();
		
		
		Transform centerObject = transform.FindChild("Center");
		Vector3 explosionPos = centerObject.transform.position;
		
		GameObject brokenDr = (GameObject)Instantiate(deb, transform.position, transform.rotation);
		
		Instantiate(spill, centerObject.position, transform.rotation);
		
		foreach(Rigidbody rig in brokenDr.GetComponentsInChildren<Rigidbody>()){
			rig.maxAngularVelocity = 200;
			rig.isKinematic = false;
			
			if(rig.name == "LeftUp" || rig.name == "LeftDown"){
				rig.AddForce(-transform.right * 200.0f);
			}else if(rig.name == "RightUp" || rig.name == "RightDown"){
				rig.AddForce(transform.right * 200.0f);
			}
			
			if(rig.name == "LeftDown" || rig.name == "RightDown"){
				rig.AddForce(Vector3.down * 150.0f);
			}else if(rig.name == "LeftUp" || rig.name == "RightUp"){
				rig.AddForce(Vector3.up * 150.0f);
			}
			
			if(rig.name == "Head"){
				rig.AddForce(Vector3.up * 150.0f);
			}
			else if(rig.name == "Part"){
				rig.AddForce(Vector3.down * 150.0f);
			}
			
			
			rig.AddTorque(Vector3.left * 20.0f);
			rig.AddTorque(Vector3.up * 20.0f);
		}
		
		
		Collider[] cols = Physics.OverlapSphere(explosionPos, 6.0f, LayerMaskHelper.OnlyIncluding(9, 11));

		for(int i = 0; i < cols.Length; i++){
			if(cols[i].name == "DetectCol"){
				
				Life vicLife = cols[i].transform.parent.GetComponent<Life>();
				
				// The player is first set to 0.1 lives and shown hits from four sides without
				// damage.
				if(vicLife.lives > 0 && !vicLife.dead) {
					vicLife.lives = 0.1f;
					vicLife.Hit(180, false);
					vicLife.Hit(-90, false);
					vicLife.Hit(90, false);
					vicLife.Hit(0, false);
					// The push points away from the droid. With the droid at x 3 and the player at
					// x 1, Floor(2) = 2 is above 0, so posX is -0.5, toward lower x. A value at or
					// below 0 gives +0.5.
					float posX = Mathf.Floor(transform.position.x - cols[i].transform.position.x);
					float posZ = Mathf.Floor(transform.position.z - cols[i].transform.position.z);
					
					if(posX <= 0) posX = 0.5f;
					else posX = -0.5f;
					
					if(posZ <= 0) posZ = 0.5f;
					else posZ = -0.5f;
					
					cols[i].transform.parent.GetComponentInChildren<vp_FPSController>().AddForce(posX, 0.1f, posZ);
					
					// Only when the droid's killing blow was 20 or more does the player take a
					// damaging hit on top of the 0.1 lives. That kills the player unless mod is
					// under 0.1 or they are black or invincible.
					if(isDeadly){
						vicLife.Hit(180, true);
						
						SteamManager.SetCheevo("cheev_bomb");
						print("blew up");
					}
					
						
					}
				
			}
			
			else if(cols[i].name != "_Player"){
				// Other colliders in range take 10 damage, except one named "_Player".
				cols[i].SendMessage("TakeHit", 10, SendMessageOptions.DontRequireReceiver);
			}
			
		}
		
		if(dr.transform.parent.GetComponent<SaveHelper>()) {
			SaveHelper sh = dr.transform.parent.GetComponent<SaveHelper>();
			sh.StartCoroutine(sh.typeID);
		}
		
		// The droid's nav object is destroyed separately, before the droid itself.
		Destroy(dr.nav.gameObject);
		Destroy(gameObject);
	}
	
	void Photo(){
		Instantiate(spill, transform.position, Quaternion.identity);
		Destroy(this);
	}
}
