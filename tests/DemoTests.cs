/*
 * Runs the demo scenes through Play.Run and checks their output and the objects left in the world:
 * the boss's missile volleys and explosions, the restart text and the menu toggling that
 * cInput.scanning blocks, and the bloom camera's orbit together with the cubes' glow pulse.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class DemoTests {
	/// <summary>
	/// Counts the live objects with this name left in the world by the last run.
	/// </summary>
	static int Count(string name) => World.Objects.Count(g => g.name == name);

	[Fact]
	public void BossFiresVolleysOnceInViewAndItsRocketsBlowUpThePlayer() {
		Play.Run("Main (C#)", "wait 5.7\n");
		Assert.Equal(6, Count("Missile"));
		string output = Play.Run("Main (C#)", "wait 3.9\nshow Missile\nwait 0.6\nshow Missile\nwait 2.5\nshow Player\nshow Explosion(Clone)\nwait 2\nshow Explosion(Clone)\n");
		// Before the first missile line the output must hold the not-found message, so the first
		// show, at 3.9 s, finds no missile yet.
		Assert.Contains("no object named Missile", output.Split("[screen] Missile")[0]);
		Assert.Contains("[log] bad command 'show Player': no object named Player", output);
		Assert.Contains("[screen] Explosion(Clone) active=True (self True) position=(0, 0, 0)", output);
		Assert.Contains("no object named Explosion(Clone)", output);
		Assert.Equal(0, Count("Missile"));
	}

	[Theory]
	[InlineData(false, 2)]
	[InlineData(true, 0)]
	public void PlanesToggleTheMenuUnlessScanningAndTheRestartTextReloads(bool scanning, int toggles) {
		// The flag is static, so the finally block sets it back to false and keeps it from leaking
		// into other tests.
		cInput.scanning = scanning;
		try {
			string output = Play.Run("Main (C#)", "click Restart\nframes 1\nscreen\n");
			// Two load lines: the start and the reload from clicking Restart.
			Assert.Equal(2, output.Split('\n').Count(l => l == "[scene] Main (C#)"));
			Assert.Equal(toggles, output.Split('\n').Count(l => l.StartsWith("[log] cGUI menu")));
			Assert.Contains("[screen] TextMesh Restart: Restart", output);
			Assert.DoesNotContain("ResetText", output);
		} finally { cInput.scanning = false; }
	}

	// The pulse: the cube's glow over the main cube's inverted colour, lightened a tenth toward white.
	static float Pulse(GameObject cube) {
		// The emission colour must equal the light colour; its ratio k to the lightened inverse of
		// the main cube's colour is the pulse strength, and the green and blue checks prove that
		// all three channels share that ratio.
		Color glow = cube.GetComponent<Renderer>().material.GetColor("_EmissionColor"), main = SENBDLGlobal.mainCube.glowColor;
		Assert.Equal(glow, cube.GetComponent<Light>().color);
		var hue = Color.Lerp(new Color(1 - main.r, 1 - main.g, 1 - main.b), Color.white, 0.1f);
		float k = glow.r / hue.r;
		Assert.Equal(hue.g * k, glow.g, 4);
		Assert.Equal(hue.b * k, glow.b, 4);
		return k;
	}

	[Fact]
	public void BloomCameraOrbitsTheOriginAndTheCubesPulseTheirGlow() {
		Vector3[] seen = new Vector3[2];
		float[] pulse = new float[2];
		for (int i = 0; i < 2; i++) {
			Play.Run("BloomDemo", i == 0 ? "wait 3\n" : "wait 3.5\n");
			Transform cam = Camera.main.transform;
			// If Time.time were 3: cos(0.2π) ≈ 0.809, halved plus 0.5 gives 0.9045, cubed 0.740,
			// times 35 is 25.9, plus 15 gives a distance of about 40.9.
			float distance = 15f + Mathf.Pow(Mathf.Cos(Time.time * Mathf.PI / 15f) * 0.5f + 0.5f, 3f) * 35f;
			Assert.Equal(distance, cam.position.magnitude, 3);
			// A dot product of 1 means the camera looks straight at the origin.
			Assert.Equal(1f, Vector3.Dot(cam.forward, -cam.position.normalized), 3);
			seen[i] = cam.position;
			pulse[i] = Pulse(Runner.Named("GlowCube1"));
		}
		Assert.NotEqual(seen[0], seen[1]);
		// The two pulse values must differ at two decimal places.
		Assert.NotEqual(pulse[0], pulse[1], 2);
	}
}
