using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's two scenes in code, as Unity would load them: the real scripts on their objects,
/// with the inspector's values set and the prefabs they clone.
/// </summary>
public static class Scenes {

	/// <summary>The clickable buttons of the scene, by the names the commands use.</summary>
	public static readonly Dictionary<string, (GameObject button, Action click)> buttons = new Dictionary<string, (GameObject, Action)>();

	public static botonMenuPrincipal menu;
	public static personajeAI player;
	public static Transform ship;
	public static obstaculosAI obstacles;
	public static movimientoFondo background;
	public static publicidad ads;

	public static void Register() {
		Engine.Register("menuPrincipal", BuildMenu);
		Engine.Register("main", BuildMain);
	}

	static void BuildMenu() {
		buttons.Clear();
		player = null;
		Camera();
		menu = Make("Play", 0, 0).AddComponent<botonMenuPrincipal>();
		menu.sonidoBoton = Sound("sonidoBoton", false, 1);
		menu.loading = Label("loading", "");
		buttons["Play"] = (menu.gameObject, menu.botonPlay);
	}

	static void BuildMain() {
		buttons.Clear();
		Camera().backgroundColor = new Color(0.05f, 0.05f, 0.2f);

		GameObject body = Make("personaje", 0, 6);
		player = body.AddComponent<personajeAI>();
		Rigidbody2D rigidbody = body.AddComponent<Rigidbody2D>();
		rigidbody.isKinematic = true;
		rigidbody.gravityScale = 0.01f;
		GameObject nave = Make("nave", 0, 6, body.transform);
		nave.tag = "Player";
		ship = nave.transform;
		ship.eulerAngles = new Vector3(0, 0, 16);
		nave.AddComponent<colisionPersonajeAI>().personaje = player;
		nave.AddComponent<Animator>();
		Box(nave, 0.8f, 0.8f);

		Box(Make("suelo", 0, -8), 12, 1);
		Box(Make("paredDerecha", 5, 0), 1, 20);
		Box(Make("paredIzquierda", -5, 0), 1, 20);
		GameObject top = Make("obstacleDestroyer", 0, 9);
		top.tag = "obstacleDestroyer";
		Box(top, 12, 1);

		player.pivotePosicionInicio = Make("pivotePosicionInicio", 0, 3).transform;
		player.textDistancia = Label("textDistancia", "");
		player.record = Label("record", "");
		player.textDistanciaText = Label("textDistanciaText", "DISTANCE");
		player.recordTextText = Label("recordTextText", "RECORD");
		player.textoTuto = Label("textoTuto", "Tilt or press the arrows to steer. Touch or press S to start.");
		player.recordText = Label("recordText", "");
		player.recordNumber = Label("recordNumber", "");
		player.manoTuto = Make("manoTuto", 0, -2);
		player.sonidoMuerte = Sound("sonidoMuerte", false, 1);
		player.sonidoFondo = Sound("sonidoFondo", true, 1);
		player.sonidoRayos = Sound("sonidoRayos", true, 0.2f);
		player.nebulosa = Make("nebulosa", 0, -6).AddComponent<SpriteRenderer>();
		player.nebulosa.color = new Color(1, 1, 1, 0.3f);
		player.pivoteNebulosa1 = Make("pivoteNebulosa1", 0, 0).transform;
		player.pivoteNebulosa2 = Make("pivoteNebulosa2", 0, -4).transform;
		ads = player.publicida = Make("publicidad", 0, 0).AddComponent<publicidad>();

		player.MainMenu = Button("MainMenu", player.BotonMainMenu);
		player.Retry = Button("Retry", player.BotonRetry);
		player.Share = Button("Share", null);
		shareScoreOnFacebook share = player.Share.AddComponent<shareScoreOnFacebook>();
		buttons["Share"] = (player.Share, share.ShareScoreOnFB);
		player.Rank = Button("Rank", player.mostrarRanking);

		GameObject fondoMenu = Make("fondoMenu", 0, -30);
		player.fondoMenu = fondoMenu.transform;
		player.pivoteCama = Make("pivoteCama", 1, -29).transform;
		player.cabezaMenu = Make("cabezaMenu", 1, -29.5f, fondoMenu.transform);
		player.cabezaMenu.AddComponent<Animator>();
		AIEstrellasCama bedStars = fondoMenu.AddComponent<AIEstrellasCama>();
		GameObject[] bed = new GameObject[8];
		for (int i = 0; i < 8; i++) {
			bed[i] = Make("estrellaCama" + (i + 1), -3.5f + i, -27, fondoMenu.transform);
			bed[i].AddComponent<Animator>();
		}
		(bedStars.estrella1, bedStars.estrella2, bedStars.estrella3, bedStars.estrella4) = (bed[0], bed[1], bed[2], bed[3]);
		(bedStars.estrella5, bedStars.estrella6, bedStars.estrella7, bedStars.estrella8) = (bed[4], bed[5], bed[6], bed[7]);

		obstacles = player.obstaculos = Make("obstaculos", 0, 0).AddComponent<obstaculosAI>();
		obstacles._leftLimit = Make("limiteIzquierdo", -4, -9).transform;
		obstacles._rightLimit = Make("limiteDerecho", 4, -9).transform;
		obstacles.minSpawnRate = 3;
		obstacles.maxSpeedRate = 5;
		obstacles._normalWorldThin = new[] { Platform("plataformaNormal", 1.6f) };
		obstacles._normalWorldWide = new[] { Platform("plataformaNormalLarga", 3.2f) };
		obstacles._sweetWorldThin = new[] { Platform("plataformaDulce", 1.6f) };
		obstacles._sweetWorldWide = new[] { Platform("plataformaDulceLarga", 3.2f) };
		obstacles._terrorWorldThin = new[] { Platform("plataformaTerror", 1.6f) };
		obstacles._terrorWorldWide = new[] { Platform("plataformaTerrorLarga", 3.2f) };

		player.sheepSpawn = Make("ovejas", 0, 0).AddComponent<sheepSpawnControl>();
		player.sheepSpawn._leftPivot = Make("pivoteOvejaIzquierdo", -4, -9).transform;
		player.sheepSpawn._rightPivot = Make("pivoteOvejaDerecho", 4, -9).transform;
		player.sheepSpawn._minSpawnRate = 2;
		player.sheepSpawn._maxSpawnRate = 4;
		GameObject sheep = Rising("oveja", "sheep", 1, 0.8f, 0.6f);
		sheepAI bleats = sheep.AddComponent<sheepAI>();
		(bleats.sound1, bleats.sound2, bleats.sound3, bleats.sound4) = (new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip());
		player.sheepSpawn._prefabSheep = Engine.Prefab(sheep);

		background = Make("fondo", 0, 0).AddComponent<movimientoFondo>();
		background._normalStar = Star("estrellaNormal");
		background._sweetStar = Star("estrellaDulce");
		background._terrorStar = Star("estrellaTerror");
		background._normalShootingStar = ShootingStar("estrellaFugazNormal");
		background._sweetShootingStar = ShootingStar("estrellaFugazDulce");
		background._terrorShootiingStar = ShootingStar("estrellaFugazTerror");
		Transform[] pivots = new Transform[10];
		for (int i = 0; i < 10; i++) pivots[i] = Make("pivoteEF" + (i + 1), -4.5f + i, 8).transform;
		(background.pivoteEF1, background.pivoteEF2, background.pivoteEF3, background.pivoteEF4, background.pivoteEF5) = (pivots[0], pivots[1], pivots[2], pivots[3], pivots[4]);
		(background.pivoteEF6, background.pivoteEF7, background.pivoteEF8, background.pivoteEF9, background.pivoteEF10) = (pivots[5], pivots[6], pivots[7], pivots[8], pivots[9]);
		background.leftLimit = Make("limiteEstrellasIzquierdo", -5, -9).transform;
		background.rightLimit = Make("limiteEstrellasDerecho", 5, -9).transform;
		background._topLimit = Make("limiteEstrellasArriba", 0, 8).transform;
		background._bottomLimit = Make("limiteEstrellasAbajo", 0, -8).transform;
		background.minStarSpawnSpeed = 1;
		background.maxStarSpawnSpeed = 3;
		background.minStarsSize = 0.1f;
		background.maxStarSize = 0.4f;
		background._minsStarsAmount = 15;
		background._maxStarsAmount = 25;
		background._sortActive = "FondoActivo";
		background._sortInactive = "FondoInactivo";
		background._normalBackground = Background("fondoNormal", "FondoActivo");
		background._sweetBackground = Background("fondoDulce", "FondoInactivo");
		background._terrorBackground = Background("fondoTerror", "FondoInactivo");
	}

	static GameObject Make(string name, float x, float y, Transform parent = null) {
		var o = new GameObject(name);
		o.transform.position = new Vector3(x, y);
		o.transform.parent = parent;
		return o;
	}

	static Camera Camera() {
		GameObject camera = Make("Main Camera", 0, 0);
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		return camera.AddComponent<Camera>();
	}

	static Text Label(string name, string text) {
		Text label = Make(name, 0, 0).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static AudioSource Sound(string name, bool playOnAwake, float volume) {
		AudioSource sound = Make(name, 0, 0).AddComponent<AudioSource>();
		sound.clip = new AudioClip();
		sound.playOnAwake = playOnAwake;
		sound.volume = volume;
		return sound;
	}

	static GameObject Button(string name, Action click) {
		GameObject button = Make(name, 0, 0);
		button.SetActive(false);
		buttons[name] = (button, click);
		return button;
	}

	static void Box(GameObject o, float width, float height) => o.AddComponent<BoxCollider2D>().size = new Vector2(width, height);

	/// <summary>An object that rises from the bottom and goes at the top collider.</summary>
	static GameObject Rising(string name, string tag, float speed, float width, float height) {
		GameObject o = Make(name, 0, 0);
		o.tag = tag;
		o.AddComponent<SpriteRenderer>();
		o.AddComponent<obstacleMovement>().ascendingSpeed = speed;
		Box(o, width, height);
		o.AddComponent<destryObjcectOnContactWithTopColider>();
		return o;
	}

	static GameObject Platform(string name, float width) {
		GameObject platform = Make(name, 0, 0);
		platform.tag = "obstaculo";
		platform.AddComponent<SpriteRenderer>();
		platform.AddComponent<Rigidbody2D>().gravityScale = 0;
		platform.AddComponent<obstacleMovement>().ascendingSpeed = 1.5f;
		Box(platform, width, 0.4f);
		platform.AddComponent<controlObstaculosAlImpactar>();
		return Engine.Prefab(platform);
	}

	static GameObject Star(string name) {
		GameObject star = Rising(name, "star", 0.25f, 1, 1);
		star.AddComponent<Animator>();
		star.AddComponent<backgroundStarsConstructor>();
		return Engine.Prefab(star);
	}

	static GameObject ShootingStar(string name) {
		GameObject star = Make(name, 0, 0);
		star.tag = "shootingStar";
		star.AddComponent<SpriteRenderer>();
		star.AddComponent<Rigidbody2D>();
		return Engine.Prefab(star);
	}

	static GameObject Background(string name, string sortingLayer) {
		GameObject background = Make(name, 0, 0);
		background.AddComponent<Animator>();
		background.AddComponent<SpriteRenderer>().sortingLayerName = sortingLayer;
		Make(name + "Detalle", 0, 2, background.transform).AddComponent<SpriteRenderer>().sortingLayerName = sortingLayer;
		return background;
	}
}
