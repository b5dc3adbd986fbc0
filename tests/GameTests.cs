/*
 * Plays the game through Program.Play, just as typed lines would be, then checks objects, fields
 * and texts found through Engine's static state. The constructor calls Program.Load before every
 * test, which registers the levels, clears quit and loads Start, so each test begins on the start
 * screen. Frame counts follow from 60 frames a second: 300 frames are 5 s and 240 are 4 s.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of ../shared/JOBS.md, played through Program's levels and the frame loop; one
/// class, since the engine's state is static.
/// </summary>
public class GameTests
{

	public GameTests ()
	{
		Program.Load ();
	}

	static void Play (params string[] lines)
	{
		foreach (string line in lines) {
			Program.Play (line);
		}
	}

	static GameObject Find (string name) => GameObject.Find (name);

	/// <summary>
	/// Instantiate names copies with "(Clone)" appended, so this counts live enemy copies and never
	/// the prefab, which Prefab keeps out of the object list.
	/// </summary>
	static int Enemies () => Engine.Live.Count (g => g.name == "Enemy(Clone)");

	static void AssertNear (Vector3 expected, Vector3 actual)
	{
		// The tolerance is a thousandth of a unit, which absorbs float rounding in the quaternion
		// and per-frame arithmetic.
		Assert.True (Vector3.Magnitude (expected - actual) < 1e-3, $"expected {expected}, got {actual}");
	}

	[Fact]
	public void PlayLoadsMainFromStartAndGameOver ()
	{
		Play ("click Play");
		Assert.Equal ("Main", Engine.level);
		Application.LoadLevel ("GameOver");
		// LoadLevel only sets the next level, which loads at the end of a frame, so one frame is
		// played before GameOver's Play button exists to click.
		Play ("1", "click Play");
		Assert.Equal ("Main", Engine.level);
	}

	[Fact]
	public void EnteringTheLevelSpawnsThePlayerHidesGameOverAndZeroesTheScore ()
	{
		// The click's frame loads Main at its end, and the two frames after it let Main's scripts
		// run Start and their first updates.
		Play ("click Play", "2");
		AssertNear (new Vector3 (0, 0, 0), Find ("Player(Clone)").transform.position);
		Assert.Null (Find ("GameOver"));
		Assert.Equal ("000", Find ("Score").GetComponent<GUIText> ().text);
	}

	[Fact]
	public void FirstWaveBringsFiveEnemiesOneEveryFiveSeconds ()
	{
		// 300 frames are 5 s, and the first enemy appears only on the frame after them.
		Play ("click Play", "300");
		Assert.Equal (0, Enemies ());
		Play ("1");
		AssertNear (new Vector3 (0, 0, 30), Find ("Enemy(Clone)").transform.position);
		// Parked far off so that no enemy reaches the player meanwhile.
		Find ("Player(Clone)").transform.position = new Vector3 (0, 1e6f, 0);
		Play ("299");
		Assert.Equal (1, Enemies ());
		// The 1201 frames here are just over 20 s, room for four more enemies at one every 5 s.
		Play ("1", "1200");
		Assert.Equal (5, Enemies ());
	}

	[Fact]
	public void SecondWaveStartsAtAScoreOfFiveWithEnemiesWorthTwoPushedAt55 ()
	{
		Play ("click Play", "Jump");
		LevelLogic level = Find ("Level").GetComponent<LevelLogic> ();
		for (int kill = 1; kill <= 6; kill++) {
			Play ("300");
			while (Enemies () == 0) {
				Play ("1");
			}
			Assert.Equal (kill <= 5 ? 7 : 9, level.enemyNumber);
			// The blade is put just behind the enemy, so that it passes through it in the next frame.
			Find ("BladeWeapon(Clone)").transform.position = Find ("Enemy(Clone)").transform.position - new Vector3 (0, 0, 1);
			Play ("1");
		}
		Assert.Equal (55, EnemiesLogic.enemySpeed);
		Assert.Equal (7, ScoreCounter.score);
	}

	[Fact]
	public void AxesPushTheCraftAlongWorldAxesAndFireButtonsTurnIt ()
	{
		Play ("click Play", "2", "-Vertical Horizontal Fire1");
		Rigidbody craft = Find ("Player(Clone)").rigidbody;
		// The one frame with inputs held adds 20 × dt on each axis, because Force mode scales by
		// dt. Horizontal gives +x and -Vertical, the negative button, gives -z.
		AssertNear (new Vector3 (20, 0, -20) * Engine.dt, craft.velocity);
		AssertNear (new Vector3 (0, 20, 0) * Engine.dt, craft.angularVelocity);
		Play ("2 Fire3");
		AssertNear (new Vector3 (0, -20, 0) * Engine.dt, craft.angularVelocity);
	}

	[Fact]
	public void JumpThrowsOneBladeAlongTheGunsUpAxis ()
	{
		Play ("click Play", "2", "Jump");
		GameObject blade = Find ("BladeWeapon(Clone)");
		AssertNear (new Vector3 (0, 0, 100), blade.rigidbody.velocity);
		Assert.False (Find ("PlayerGun").GetComponent<BladeFire> ().armed);
		Play ("1", "Jump");
		Assert.Single (Engine.Live, g => g.name == "BladeWeapon(Clone)");
	}

	[Fact]
	public void HoldingJumpPullsTheBladeBackAndCatchingItRearms ()
	{
		Play ("click Play", "2", "Jump", "Jump");
		GameObject blade = Find ("BladeWeapon(Clone)");
		// The second held frame takes 100 × dt off the throw speed of 100, one frame of a
		// Force-mode pull.
		AssertNear (new Vector3 (0, 0, 100 - 100 * Engine.dt), blade.rigidbody.velocity);
		Play ("150 Jump");
		Assert.Null (Find ("BladeWeapon(Clone)"));
		Assert.True (Find ("PlayerGun").GetComponent<BladeFire> ().armed);
	}

	[Fact]
	public void BladeTurns25DegreesAboutItsUpAxisEachFrame ()
	{
		Play ("click Play", "2", "Jump");
		Transform blade = Find ("BladeWeapon(Clone)").transform;
		Vector3 up = blade.up, forward = blade.forward;
		Play ("1");
		AssertNear (up, blade.up);
		// The angle between the two unit forward vectors is the arccosine of their dot product,
		// turned into degrees.
		float turned = System.MathF.Acos (System.Numerics.Vector3.Dot (forward, blade.forward)) * 180 / System.MathF.PI;
		Assert.Equal (25, turned, 2);
	}

	[Fact]
	public void EnemiesFaceThePlayerAndPushHarderWithinEightUnits ()
	{
		Play ("click Play", "301", "1");
		GameObject enemy = Find ("Enemy(Clone)");
		AssertNear (new Vector3 (0, 0, -1), enemy.transform.forward);
		AssertNear (new Vector3 (0, 0, -25) * Engine.dt, enemy.rigidbody.velocity);
		enemy.transform.position = new Vector3 (0, 0, 5);
		Play ("1");
		AssertNear (new Vector3 (0, 0, -75) * Engine.dt, enemy.rigidbody.velocity);
	}

	[Fact]
	public void BladeKillsAnEnemyForTheWavesPointsAndItIsRemovedFourSecondsLater ()
	{
		Play ("click Play", "301", "Jump", "15");
		Assert.Equal ("001", Find ("Score").GetComponent<GUIText> ().text);
		GameObject enemy = Find ("Enemy(Clone)");
		Vector3 velocity = enemy.rigidbody.velocity;
		Play ("200");
		AssertNear (velocity, enemy.rigidbody.velocity);
		// Placing the blade on the enemy puts their centres 0 apart, under the 2 that counts as
		// touching.
		Find ("BladeWeapon(Clone)").transform.position = enemy.transform.position;
		Play ("1");
		Assert.Equal (1, ScoreCounter.score);
		// 200 + 1 + 40 = 241 frames have passed since the score read 001, just over the 240 that
		// make 4 s.
		Play ("40");
		Assert.Null (Find ("Enemy(Clone)"));
	}

	[Fact]
	public void AnEnemyTouchingThePlayerKillsItAndGameOverFollowsFiveSecondsLater ()
	{
		Play ("click Play", "400");
		Assert.False (Find ("Player(Clone)").GetComponent<PlayerLogic> ().isAlive);
		Assert.False (Find ("Player(Clone)").GetComponent<Movement> ().isAlive);
		Assert.False (Find ("PlayerGun").GetComponent<BladeFire> ().isAlive);
		// 300 frames are the 5 s wait before GameOver loads.
		Play ("300");
		Assert.Equal ("GameOver", Engine.level);
	}

	[Fact]
	public void CameraFacesCamTargetWithZZeroed ()
	{
		Play ("click Play", "1");
		Transform cam = Find ("Main Camera").transform;
		// The camera at (0, 20, -20) looks at CamTarget at the origin, along (0, -20, 20), which
		// normalizes to (0, -1, 1)/√2.
		AssertNear (new Vector3 (0, -1, 1) * (1 / System.MathF.Sqrt (2)), cam.forward);
		Find ("CamTarget").transform.position = new Vector3 (10, 0, 0);
		Play ("1");
		Assert.Equal (0, cam.rotation.z);
		Assert.True (cam.forward.x > 0);
	}

	[Fact]
	public void EscapeQuits ()
	{
		Play ("Escape");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void GuiBoxIsScaledToTheScreen ()
	{
		// This is half the default 1920x1080. The size is put back before asserting, since Screen
		// is static and shared by the other tests, and a failed assert would leave it changed.
		Screen.width = 960;
		Screen.height = 540;
		Play ("1");
		Screen.width = 1920;
		Screen.height = 1080;
		Assert.Equal ("405,245 150x50 Hello World!", Engine.boxes.Single ());
	}
}
