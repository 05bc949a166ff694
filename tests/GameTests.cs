/*
 * Plays the game through its scenes as xUnit tests: each test resets the static engine, seeds
 * Random with 5, registers the scenes and captures console output, then feeds text commands to
 * Program.Execute or calls Engine.Step directly and checks player, camera, spawned objects and
 * printed text. Play Games and Unity Ads results are checked largely by searching that captured
 * text. StartRun and HitGround put a run into a known state, started at the start height or dead
 * on the ground, so tests can begin from there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The jobs, played through the example's scenes with Random seeded; the engine is static, so one at a time.</summary>
public class GameTests : IDisposable {

	/// <summary>
	/// Collects everything the game prints during one test; assertions search or regex-match its
	/// text.
	/// </summary>
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	/// <summary>
	/// The engine is reset before the scenes register, and Random is seeded so spawn positions and
	/// percentage rolls repeat between runs; output is captured only once setup is done.
	/// </summary>
	public GameTests() {
		Engine.Reset();
		UnityEngine.Random.InitState(5);
		Scenes.Register();
		Console.SetOut(output);
	}

	/// <summary>
	/// Restores the console saved at construction so the runner and later tests write to the real
	/// output.
	/// </summary>
	public void Dispose() => Console.SetOut(console);

	static personajeAI Player => Scenes.player;

	static void Play(params string[] commands) {
		foreach (string command in commands) Program.Execute(command);
	}

	/// <summary>
	/// ToList snapshots the matches, so objects spawned or destroyed by later steps don't change a
	/// set already taken.
	/// </summary>
	static IEnumerable<GameObject> Tagged(string tag) => Engine.Objects.Where(o => o.tag == tag).ToList();

	/// <summary>
	/// First throws when no object has the name, which fails the test.
	/// </summary>
	static GameObject Named(string name) => Engine.Objects.First(o => o.name == name);

	/// <summary>Loads "main" and starts the run with S; three seconds later the player is at the start height.</summary>
	static void StartRun() {
		Engine.Load("main");
		Play("hold S 0.2", "wait 3");
	}

	/// <summary>
	/// Puts the player at y -7.2, the height the death tests use for the ground, then waits 2 s so
	/// the death and end-menu sequence can run.
	/// </summary>
	static void HitGround() {
		Player.transform.position = new Vector3(0, -7.2f, 0);
		Play("wait 2");
	}

	[Fact]
	public void Menu_SignsInAndPlayLoadsMainAfterTwoSeconds() {
		Engine.Load("menuPrincipal");
		Play("wait 0.1");
		Assert.True(Social.localUser.authenticated);
		Play("click Play");
		Assert.Equal("Loading...", Scenes.menu.loading.text);
		Assert.True(Scenes.menu.sonidoBoton.isPlaying);
		// 1.95 s is just short of the two-second delay, so the scene must still be the menu; 0.1 s
		// more must have loaded main.
		Play("wait 1.95");
		Assert.Equal("menuPrincipal", Engine.scene);
		Play("wait 0.1");
		Assert.Equal("main", Engine.scene);
	}

	[Fact]
	public void Menu_EscapeQuitsAndSignsOut() {
		Engine.Load("menuPrincipal");
		Play("wait 0.1", "hold Escape 0.1");
		Assert.True(Engine.quitting);
		Assert.False(Social.localUser.authenticated);
		Assert.Contains("Play Games: signed out", output.ToString());
	}

	[Fact]
	public void Start_TutorialUntilS_ThenDescendsAndSpawns_AndASecondSChangesNothing() {
		PlayerPrefs.SetInt("recordMaximo", 12);
		Engine.Load("main");
		// Without S the run must not start: the player stays at y 6, the tutorial shows and
		// nothing spawns.
		Play("wait 4");
		Assert.Equal("12M", Player.record.text);
		Assert.NotEqual("", Player.textoTuto.text);
		Assert.True(Player.manoTuto.activeSelf);
		Assert.Equal(6f, Player.transform.position.y);
		Assert.Empty(Tagged("obstaculo").Concat(Tagged("sheep")));
		Play("hold S 0.2", "wait 3");
		Assert.Equal("", Player.textoTuto.text);
		Assert.False(Player.manoTuto.activeSelf);
		Assert.InRange(Player.transform.position.y, 2.5f, 3f);
		Assert.Equal("SCORE " + Player.getDistance() + "M/12M", Player.textDistancia.text);
		int distance = Player.getDistance();
		// The 0.2 s hold plus the 4.3 s wait is 4.5 s, which at one metre per 0.45 s is exactly 10
		// metres; the second S must not restart the run.
		Play("hold S 0.2", "wait 4.3");
		Assert.Equal(distance + 10, Player.getDistance());
		Assert.NotEmpty(Tagged("obstaculo"));
		Assert.NotEmpty(Tagged("sheep"));
	}

	[Fact]
	public void Steering_ArrowsTiltBandsWallsAndShip() {
		Engine.Load("main");
		Play("hold S 0.2", "tilt 0.5 0.5");
		Assert.Equal(0f, Player.transform.position.x);
		Play("wait 1.5", "hold RightArrow 0.2");
		Assert.Equal(3f, Player.transform.position.x, 2);
		Play("tilt 0.05 0.5");
		Assert.Equal(4f, Player.transform.position.x, 2);
		Play("tilt -0.2 0.4", "tilt -0.5 0.2");
		Assert.Equal(-2f, Player.transform.position.x, 2);
		// A second of left reaches the wall between -4.5 and -4; another half second must not move
		// past it.
		Play("hold LeftArrow 1");
		float atWall = Player.transform.position.x;
		Assert.InRange(atWall, -4.5f, -4f);
		Play("hold LeftArrow 0.5");
		Assert.Equal(atWall, Player.transform.position.x);
		// 0.1 s right then 0.05 s left must net +0.75 from the wall position, to two decimals.
		Play("hold RightArrow 0.1", "hold LeftArrow 0.05");
		Assert.Equal(atWall + 0.75f, Player.transform.position.x, 2);
		Play("tilt 0.5 1");
		Assert.InRange(Scenes.ship.eulerAngles.z, 3f, 4f);
		Play("tilt -0.5 1");
		Assert.InRange(Scenes.ship.eulerAngles.z, 28f, 29f);
	}

	[Fact]
	public void Score_CountsAMetreEach045sAndReportsEachAchievementOnce() {
		StartRun();
		int distance = Player.getDistance();
		Play("wait 0.9");
		Assert.Equal(distance + 2, Player.getDistance());
		// With the ship's collider off, platforms can't end the run before it reaches 1000 m.
		Scenes.ship.GetComponent<BoxCollider2D>().enabled = false;
		foreach (int metres in new[] { 50, 100, 200, 500, 1000 }) {
			while (!output.ToString().Contains("ACHIEVEMENT_" + metres + "M_ID")) Engine.Step();
			Assert.Equal(metres, Player.getDistance());
		}
		Play("wait 1");
		// Even a second past 1000 m, each achievement line at 100 must appear only once.
		foreach (int metres in new[] { 50, 100, 200, 500, 1000 })
			Assert.Single(Regex.Matches(output.ToString(), "achievement ACHIEVEMENT_" + metres + "M_ID at 100"));
	}

	[Fact]
	public void Death_OnTheGround_SavesTheRecordReportsItAndOpensTheEndMenuOnce() {
		StartRun();
		// 100 makes the end sequence show the ad; the platform test sets -1 and expects none.
		Player.adProbability = 100;
		Player.transform.position = new Vector3(0, -7.2f, 0);
		Play("wait 0.1");
		int distance = Player.getDistance();
		Assert.True(Player.sonidoMuerte.isPlaying);
		Assert.False(Player.sonidoFondo.isPlaying || Player.sonidoRayos.isPlaying);
		Assert.True(Scenes.ship.GetComponent<Animator>().GetBool("explota"));
		Assert.False(Scenes.ship.GetComponent<BoxCollider2D>().enabled);
		Play("wait 1");
		Assert.Contains("Unity Ads: a test ad shows", output.ToString());
		Assert.Equal(Color.black, Camera.main.backgroundColor);
		Assert.Equal(-30f, Camera.main.transform.position.y, 1);
		Assert.Equal(distance, PlayerPrefs.GetInt("recordMaximo"));
		Assert.Equal("NEW HIGH SCORE!", Player.recordText.text);
		Assert.Equal("" + distance, Player.recordNumber.text);
		Assert.Contains("Play Games: score " + distance + " on LEADERBOARD_ID", output.ToString());
		Assert.All(new[] { Player.MainMenu, Player.Retry, Player.Share, Player.Rank }, b => Assert.True(b.activeSelf));
		Play("wait 2");
		Assert.True(Player.cabezaMenu.GetComponent<Animator>().GetBool("despierta"));
		Assert.True(Player.fondoMenu.localScale.x >= 1.47f && Player.fondoMenu.position.x > 0);
		// A second ground collision after death must not rerun the end sequence, so the
		// ad-probability line stays single.
		Player.entraColision(Named("suelo").GetComponent<BoxCollider2D>());
		Play("wait 2");
		Assert.Single(Regex.Matches(output.ToString(), "ad probability"));
	}

	[Fact]
	public void Death_WhileDescendingToTheStart_CountsNoDistance() {
		Engine.Load("main");
		Play("hold S 0.2");
		// Dying before the start height is reached must leave the distance at 0 and the stored
		// record at 0.
		HitGround();
		Assert.Equal(0, Player.getDistance());
		Assert.Equal(0, PlayerPrefs.GetInt("recordMaximo"));
	}

	[Fact]
	public void Death_OnAPlatform_KeepsAHigherRecordAndSkipsTheAdByProbability() {
		PlayerPrefs.SetInt("recordMaximo", 1000);
		StartRun();
		Player.adProbability = -1;
		Play("wait 3");
		GameObject platform = Tagged("obstaculo").First();
		Player.transform.position = platform.transform.position;
		Play("wait 2");
		// The platform that was hit must be kinematic, so physics forces no longer move it.
		Assert.True(platform.GetComponent<Rigidbody2D>().isKinematic);
		Assert.True(Player.sonidoMuerte.isPlaying);
		Assert.Equal(1000, PlayerPrefs.GetInt("recordMaximo"));
		Assert.Equal("", Player.recordText.text);
		Assert.Contains("Play Games: score " + Player.getDistance() + " on LEADERBOARD_ID", output.ToString());
		Assert.DoesNotContain("Unity Ads", output.ToString());
		Assert.True(Player.Retry.activeSelf);
	}

	[Fact]
	public void EndMenu_RankShareRetryAndMainMenu() {
		StartRun();
		HitGround();
		int record = PlayerPrefs.GetInt("recordMaximo");
		Play("click Rank", "click Share");
		// Removing carriage returns makes the expected newline match whatever line ending the
		// console writes.
		Assert.Contains("Play Games: leaderboard LEADERBOARD_ID\n  " + record, output.ToString().Replace("\r", ""));
		// The share text is URL-encoded with %20 for spaces, and the stored record must sit inside
		// it.
		Assert.Contains("&caption=My%20record%20in%20Falling%20Nigthmare%20is:%20" + record + "%20M%20&", output.ToString());
		Play("click Retry", "wait 0.1");
		Assert.Equal("main", Engine.scene);
		Assert.Equal(record + "M", Player.record.text);
		Play("click MainMenu");
		// Before a death the MainMenu button is hidden, so clicking it only prints this notice.
		Assert.Contains("MainMenu is not showing", output.ToString());
		Play("hold S 0.2", "wait 3");
		HitGround();
		Play("click MainMenu", "wait 0.1");
		Assert.Equal("menuPrincipal", Engine.scene);
	}

	[Fact]
	public void Platforms_SpawnAfterMinSpawnRateRiseAndGoAfterTheTop() {
		Engine.Load("main");
		Play("hold S 0.2", "wait 2.7");
		// 2.9 s after S (0.2 + 2.7) no platform exists yet; 0.4 s more must have spawned one.
		Assert.Empty(Tagged("obstaculo"));
		Play("wait 0.4");
		GameObject platform = Tagged("obstaculo").First();
		float y = platform.transform.position.y;
		Play("wait 1");
		// After a second the platform must have risen 1.5, to one decimal.
		Assert.Equal(y + 1.5f, platform.transform.position.y, 1);
		Play("wait 10.5");
		// It must still exist 11.5 s after spawning and be gone 2 s later.
		Assert.Contains(platform, Engine.Objects);
		Play("wait 2");
		Assert.DoesNotContain(platform, Engine.Objects);
	}

	[Theory]
	[InlineData(0, 0)]
	[InlineData(100, 0)]
	[InlineData(100, 100)]
	public void Platforms_AreSingleMirroredOnTheLeftOrPairedOnOppositeSides(int doublePercentage, int widePercentage) {
		Engine.Load("main");
		Scenes.obstacles._doubleObstaclesPorcentage = doublePercentage;
		Scenes.obstacles._wideObstaclesPorcentage = widePercentage;
		Play("hold S 0.2");
		int waves = 0;
		// Runs 2400 steps; a wave is picked out by y exactly -9, which platforms leave as they
		// rise, so each wave counts on the step it appears.
		for (int frame = 0; frame < 40 * 60; frame++) {
			Engine.Step();
			List<Transform> wave = Tagged("obstaculo").Select(o => o.transform).Where(t => t.position.y == -9f).OrderBy(t => t.position.x).ToList();
			if (wave.Count == 0) continue;
			waves++;
			Transform left = wave[0], right = wave[wave.Count - 1];
			if (doublePercentage == 0) {
				Assert.Single(wave);
				// A single platform's x scale is -1 when it sits left of centre and 1 otherwise.
				Assert.Equal(left.position.x < 0 ? -1f : 1f, left.localScale.x);
			} else if (widePercentage == 0) {
				Assert.Equal(2, wave.Count);
				// Two thin platforms must sit on opposite sides, with one of them at least 1.3
				// from the centre.
				Assert.True(left.position.x <= -1.3f && right.position.x > 0 || left.position.x <= 0 && right.position.x >= 1.3f);
			} else {
				Assert.Equal(2, wave.Count);
				// The wide platform is the one whose name ends in Larga; it and the thin one sit
				// on opposite sides, and the wide one has x scale -1 only on the left.
				Transform wide = wave.Single(t => t.name.EndsWith("Larga")), thin = wave.Single(t => t != wide);
				if (wide.position.x > 0) Assert.True(wide.position.x >= 1.5f && thin.position.x <= -3f && wide.localScale.x == 1f);
				else Assert.True(wide.position.x <= -1.5f && thin.position.x >= 3f && wide.localScale.x == -1f);
			}
		}
		// The wave count bounds the spawn rate over the 2400 steps.
		Assert.InRange(waves, 6, 13);
	}

	[Fact]
	public void Seasons_CycleNormalSweetTerrorNormal() {
		Engine.Load("main");
		Play("hold S 0.2");
		movimientoFondo f = Scenes.background;
		GameObject[] backgrounds = { f._normalBackground, f._sweetBackground, f._terrorBackground };
		string[] names = { "Normal", "Dulce", "Terror" }, kinds = { "obstaculo", "shootingStar", "star" };
		bool Active(int season) => backgrounds[season].GetComponent<Animator>().GetBool("active");
		for (int i = 1; i <= 3; i++) {
			// i = 1, 2, 3 gives season 1, 2, 0 and old 0, 1, 2, so the cycle runs Dulce, Terror,
			// then back to Normal, each switch leaving the previous season.
			int season = i % 3, old = i - 1;
			Play("season", "wait 0.1");
			Assert.Equal(new[] { season == 0, season == 1, season == 2 }, new[] { Scenes.obstacles._isNormalActive, Scenes.obstacles._isSweetActive, Scenes.obstacles._isTerrorActive });
			// Right after a switch both backgrounds animate; after the 6 s wait and 8 s of
			// spawning, the old one must have stopped.
			Assert.True(Active(season) && Active(old));
			Assert.All(backgrounds[season].GetComponentsInChildren<SpriteRenderer>(), s => Assert.Equal("FondoActivo", s.sortingLayerName));
			Assert.All(backgrounds[old].GetComponentsInChildren<SpriteRenderer>(), s => Assert.Equal("FondoInactivo", s.sortingLayerName));
			Play("wait 6");
			HashSet<GameObject> before = Engine.Objects.ToHashSet(), spawned = new HashSet<GameObject>();
			for (int frame = 0; frame < 8 * 60; frame++) {
				Engine.Step();
				spawned.UnionWith(Engine.Objects.Where(o => !before.Contains(o) && kinds.Contains(o.tag)));
			}
			// kinds is already in sorted order, so it compares directly with the sorted distinct
			// tags spawned.
			Assert.Equal(kinds, spawned.Select(o => o.tag).Distinct().OrderBy(t => t));
			Assert.All(spawned, o => Assert.Contains(names[season], o.name));
			Assert.False(Active(old));
		}
	}

	[Fact]
	public void Stars_InitialBlowOrStay_ShootingStarsAndTheBedStar() {
		Engine.Load("main");
		Play("wait 0.05");
		List<GameObject> initial = Tagged("star").Where(s => s.transform.position.y >= -8f).ToList();
		Assert.InRange(initial.Count, 15, 24);
		Assert.All(initial, s => Assert.True(Math.Abs(s.transform.position.x) <= 5 && s.transform.position.y <= 8));
		GameObject shooting = null;
		int twinkles = 0;
		bool twinkling = false;
		for (int frame = 0; frame < 8 * 60; frame++) {
			Engine.Step();
			// ??= keeps the first shooting star seen, so its position can be checked once the loop
			// ends.
			shooting ??= Tagged("shootingStar").FirstOrDefault();
			bool now = Engine.Objects.Where(o => o.name.StartsWith("estrellaCama")).Any(o => o.GetComponent<Animator>().GetBool("titila"));
			// Counts rising edges of titila, so each twinkle counts once however many steps it
			// lasts.
			if (now && !twinkling) twinkles++;
			twinkling = now;
		}
		Assert.InRange(twinkles, 9, 11);
		// x must be one of -4.5, -3.5, through 4.5.
		Assert.Contains(shooting.transform.position.x, Enumerable.Range(0, 10).Select(i => -4.5f + i));
		Assert.Equal(8f, shooting.transform.position.y);
		Assert.DoesNotContain(shooting, Engine.Objects);
		List<GameObject> low = initial.Where(s => s.transform.position.y < 4).ToList();
		Play("wait 4.1");
		List<GameObject> blown = low.Where(s => s.GetComponent<Animator>().GetBool("blow")).ToList();
		// Integer division: with 10 low stars the bounds are 3 and 9.
		Assert.InRange(blown.Count, low.Count * 3 / 10, low.Count * 9 / 10);
		Play("wait 4");
		// Four seconds later exactly the blown stars must be gone and the rest must remain.
		Assert.All(low, s => Assert.Equal(blown.Contains(s), !Engine.Objects.Contains(s)));
		GameObject added = Tagged("star").Last();
		Assert.InRange(added.transform.position.y, -9f, -8.2f);
		Assert.InRange(added.transform.localScale.x, 0.1f, 0.4f);
	}

	[Fact]
	public void Sheep_BleatsOnceShrinksAwayAndBumpsThePlayerBelowTheStartHeight() {
		StartRun();
		Play("wait 2");
		GameObject sheep = Tagged("sheep").First();
		Assert.InRange(sheep.transform.position.x, -4f, 4f);
		Rigidbody2D body = Player.GetComponent<Rigidbody2D>();
		float velocity = body.velocity.y;
		Player.transform.position = sheep.transform.position;
		Play("wait 0.05");
		// Touching the sheep must add about 2 to the player's vertical velocity.
		Assert.InRange(body.velocity.y - velocity, 1.9f, 2.1f);
		sheep.GetComponent<sheepAI>().sheepSound();
		// Exactly one of the sheep's audio sources may be playing after sheepSound.
		Assert.Single(sheep.GetComponentsInChildren<AudioSource>(), s => s.isPlaying);
		Play("wait 1.1");
		// An x scale of 0 or below means the sheep has shrunk away.
		Assert.True(sheep.transform.localScale.x <= 0);
		Play("wait 1.5");
		Assert.DoesNotContain(sheep, Engine.Objects);
	}

	[Fact]
	public void NebulaAndThunder_FollowTheHeightBand() {
		StartRun();
		// At the start height the nebula is transparent and the thunder silent; at y -2 both are
		// partial and at -5.5 full.
		Assert.True(Player.nebulosa.color.a <= 0);
		Assert.Equal(0f, Player.sonidoRayos.volume);
		Player.transform.position = new Vector3(0, -2, 0);
		Play("wait 1");
		Assert.InRange(Player.nebulosa.color.a, 0.25f, 0.35f);
		Assert.InRange(Player.sonidoRayos.volume, 0.15f, 0.25f);
		Player.transform.position = new Vector3(0, -5.5f, 0);
		Play("wait 1");
		Assert.True(Player.nebulosa.color.a >= 1);
		Assert.InRange(Player.sonidoRayos.volume, 0.4f, 0.45f);
	}

	[Fact]
	public void Ads_TheInterstitialLoadsAtTheStartAndShows() {
		Engine.Load("main");
		Play("wait 0.05");
		// The load must be reported within 0.05 s of loading main; ShowInterstitial then prints
		// opened and closed in that order.
		Assert.Contains("HandleInterstitialLoaded event received.", output.ToString());
		Scenes.ads.ShowInterstitial();
		Assert.Contains("HandleInterstitialOpened event received\nHandleInterstitialClosed event received", output.ToString().Replace("\r", ""));
	}
}
