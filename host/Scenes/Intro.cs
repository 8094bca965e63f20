// The title scene: the camera turns from the star to the title, the title text and the menu fade in.
using UnityEngine;

public static partial class Scenes {
	static void Intro() {
		var title = B.Obj("Title", pos: new Vector3(0, 2, -40));
		var introText = B.Text("IntroText", "T I T L E", 0.5f, 0.75f, fontSize: 48);
		introText.anchor = TextAnchor.MiddleCenter;
		introText.gameObject.Add<AspectCorrectText>(a => a.speed = 2f);
		introText.gameObject.SetActive(false);

		var star = B.Obj("Star", pos: new Vector3(0, 0, 60));
		star.Add<IntroStar>();
		var cloud = B.Obj("Clouds").Add<MeshRenderer>(r => r.sharedMaterials = new[] { B.Mat("clouds") });
		cloud.sharedMaterial.SetColor("_TintColor", new Color(1, 1, 1, 0.2f));

		var controllerMenu = B.Obj("ControllerMenu").Add<ControllerMenu>();
		B.Obj("ControllerCheck").Add<ControllerCheck>();

		var cam = B.Obj("Main Camera", pos: new Vector3(0, 1, 0), tag: "MainCamera");
		cam.transform.rotation = Quaternion.LookRotation(Vector3.forward);
		cam.Add<Camera>(); cam.Add<AudioListener>();
		cam.Add<Intro>(i => { i.targetPosition = title.transform; i.introText = introText.gameObject; i.cMenu = controllerMenu; i.speed = 0.6f; i.targetAngle = 10f; });

		B.Obj("IntroScene").Add<IntroScriptage>(s => {
			s.mAmbient = new Color(0.1f, 0.1f, 0.15f);
			s.star = star; s.starRevealZ = 1f; s.starRevealCamT = cam.transform;
			s.introCamScript = cam.GetComponent<Intro>();
			s.cloudMR = cloud; s.cloudFlicker = AnimationCurve.Linear(0, 0, 10, 1); s.cameraSpeedCurve = AnimationCurve.Linear(0, 1, 1, 1);
		});
		B.Obj("IntroEyeOpen").Add<EyeOpen>(e => { e.face = B.Tex("black"); e.colorDegen = 0.005f; });
	}
}
