/*
 * Drives the Subway scene with scripted keys, mouse axes and pickups, then checks movement, view
 * and weapon effects. It reads them from the positions and screen lines the host printed, and from
 * the objects that Runner.Named still finds once the run is over.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests {
	const string Start = "wait 2.5\n";

	[Fact]
	public void KeysMoveJumpCrouchAndRunTheVentSwitchesItsState() {
		string output = Play.Run("Subway", Start + "goto 0 0 -30\nframes 1\nshow _Player\nhold W\nwait 1\nrelease W\nwait 0.5\nshow _Player\n"
			+ "goto 0 0 -30\nframes 1\nshow _Player\nhold LeftShift\nhold W\nwait 1\nrelease W\nrelease LeftShift\nwait 0.5\nshow _Player\n"
			+ "press Space\nframes 15\nshow _Player\nwait 2\nshow _Player\n"
			+ "goto 6 1.1 -6\nwait 0.3\nshow Main Camera\ngoto 0 0 0\nwait 0.3\nshow Main Camera\npress C\nwait 1\nshow Main Camera\n");
		var p = Play.Positions(output, "_Player");
		// Each leg starts from the same goto at z = -30 and holds W for 1 s, so the z gained
		// compares walking with running; a walk of 3 passes only if the run is over 4.5.
		float walk = p[1].z - p[0].z, run = p[3].z - p[2].z;
		Assert.True(walk > 2f, "walked " + walk);
		Assert.True(run > 1.5f * walk, "ran " + run + " walked " + walk);
		Assert.True(p[4].y > 0.5f, "jumped to " + p[4].y);
		Assert.True(p[5].y < 0.1f, "came down to " + p[5].y);
		// Each piece starts at a `show Main Camera` header and is cut at the next Main Camera
		// line, so cams[0] lists only the camera at (6, 1.1, -6) and cams[1] only the camera at
		// the origin.
		string[] cams = output.Split("[screen] Main Camera active").Skip(1).Select(c => c.Split("[screen] Main Camera")[0]).ToArray();
		Assert.Contains("AudioReverbZone", cams[0]);
		Assert.DoesNotContain("AudioReverbZone", cams[1]);
		Assert.True(Play.Positions(output, "Main Camera")[2].y < 1f);
		Assert.Equal(1f, Runner.Named("_Player").GetComponent<CharacterController>().height, 3);
	}

	[Fact]
	public void MouseTurnsTheViewWithTheSensitivityAndInversionFromTheOptions() {
		// Each call writes fresh prefs with one value for both sensitivities, turns the mouse for
		// 10 frames and returns the angles through DeltaAngle, so a pitch of 350 reads as -10.
		Vector3 Look(float sens, int invert) {
			string prefs = Play.Prefs(("MouseSens", sens), ("MouseSensY", sens), ("MouseInvertY", invert));
			string output = Play.Run("Subway", Start + "axis Mouse X 1\naxis Mouse Y 1\nframes 10\naxis Mouse X 0\naxis Mouse Y 0\nframes 1\nshow Main Camera\n", prefs);
			Vector3 e = Runner.Named("Main Camera").transform.eulerAngles;
			return new Vector3(Mathf.DeltaAngle(0, e.x), Mathf.DeltaAngle(0, e.y), 0);
		}
		Vector3 slow = Look(2, 0), fast = Look(4, 1);
		Assert.NotEqual(0f, slow.y);
		Assert.Equal(2 * slow.y, fast.y, 2);
		Assert.Equal(-2 * slow.x, fast.x, 2);
	}

	[Fact]
	public void PickedUpGunsFireAtALifeDryFireWhenEmptyAndCharge() {
		string output = Play.Run("Subway", Start + "look PistolGun\npress E\nwait 0.5\nscreen\nlook Beaker\nframes 2\n"
			+ string.Concat(Enumerable.Repeat("press Mouse0\nwait 0.4\n", 9)) + "show Beaker\npress R\nwait 2\n"
			+ "hold Mouse0\nwait 1.2\nshow ChargeBar4\nshow ChargeBar0\nrelease Mouse0\nwait 0.5\nshow ChargeBar4\n");
		Assert.Contains("[screen] GUITexture WeaponCrosshair: weaponcrosshair", output);
		// Splitting the text before the first DryFire at each 1PistolFire gives one piece more
		// than there were shots, so 9 pieces means 8 shots went off before the ninth press found
		// the gun empty.
		Assert.Equal(9, output.Split("[sound] DryFire")[0].Split("[sound] 1PistolFire").Length);
		Assert.Contains("no object named Beaker", output);
		Assert.NotNull(Runner.Named("Shards(Clone)"));
		string reloaded = Play.After(output, "[sound] Reload");
		Assert.Contains("[sound] 1PistolFire", reloaded);
		// The three ChargeBar listings after the reload are ChargeBar4 and ChargeBar0 while Mouse0
		// is held, then ChargeBar4 again 0.5 s after release.
		string[] bars = reloaded.Split("[screen] ChargeBar").Skip(1).ToArray();
		Assert.All(bars.Take(2), b => Assert.Contains("MeshRenderer", b));
		Assert.DoesNotContain("MeshRenderer", bars[2]);
	}

	[Fact]
	public void SodaMakesThePlayerFaster() {
		string walk = "goto 0 0 -10\nframes 2\nshow _Player\nhold W\nwait 1\nrelease W\nwait 0.5\nshow _Player\n";
		string output = Play.Run("Subway", Start + walk + "goto 0 0 0\nlook Soda\npress E\nwait 1\n" + walk);
		var p = Play.Positions(output, "_Player");
		Assert.Contains("[sound] drink on Soda", output);
		float before = (p[1] - p[0]).magnitude, after = (p[3] - p[2]).magnitude;
		Assert.True(after > before + 0.05f, $"{after} after, {before} before");
	}
}
