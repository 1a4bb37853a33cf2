/*
 * Tests cover the entrance picker menu and the entrance show that follows it. Menu builds the
 * picker around a ring tagged "EntranceTarget", with two dancers, three buttons and slot
 * transforms for car and bike riders. Show builds one root holding four mode groups, each with a
 * player team and an enemy spawner, plus an entrance camera. The tests call the select and done
 * handlers or EntranceMover.AnimateEnemy, then step time with Host.Run and read animator
 * parameters and positions.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EntranceTests
{
	EntranceMenuManager menu;
	Transform ring;
	/// <summary>
	/// The clips are named so the played-sound lists can be compared by object.
	/// </summary>
	AudioClip carSound = new AudioClip { name = "car" }, bikeSound = new AudioClip { name = "bike" };
	EntranceMover mover;
	/// <summary>
	/// One group per EntranceMover mode, in the enum's order.
	/// </summary>
	GameObject[] modes = new GameObject[4];
	Transform player, enemy, cam;

	/// <summary>
	/// Registers two wrestler prefabs, car and bike prefabs, and two animator controllers loaded by
	/// name from Resources.
	/// </summary>
	static void Wrestlers()
	{
		PrefabsContainer prefabs = Stage.Add<PrefabsContainer>("PrefabsContainer");
		prefabs.Wrestlers = new[] { 0, 1 }.Select(i => Host.Prefab(Stage.Add<Animator>("Wrestler" + i).gameObject)).ToArray();
		prefabs.EntranceCar = Host.Prefab(new GameObject("Car"));
		prefabs.EntranceBike = Host.Prefab(new GameObject("Bike"));
		Resources.Register("MenuEntrance", new RuntimeAnimatorController());
		Resources.Register("EntranceController", new RuntimeAnimatorController());
	}

	/// <summary>
	/// Sound is toggled before the scene is built, so the menu already sees the setting on its
	/// first frame.
	/// </summary>
	void Menu(bool sound)
	{
		Stage.Reset();
		ControllerScript.toggleSoundOnOff(sound);
		using (Host.Scene())
		{
			Wrestlers();
			ring = new GameObject("Ring") { tag = "EntranceTarget" }.transform;
			GameObject ui = new GameObject("EntranceMenu");
			ui.AddComponent<AudioSource>();
			menu = ui.AddComponent<EntranceMenuManager>();
			menu.danceButton = Stage.Child("Dance", ui.transform);
			menu.carButton = Stage.Child("Car", ui.transform);
			// The car and bike buttons are moved apart, so the selector's position tells which one
			// is selected.
			menu.carButton.transform.localPosition = Vector3.right;
			menu.bikeButton = Stage.Child("Bike", ui.transform);
			menu.bikeButton.transform.localPosition = Vector3.up;
			menu.selector = Stage.Add<Image>("Selector", ui.transform);
			menu.MenuDancingCharacters = new[] { 0, 1 }.Select(i => Stage.Add<Animator>("Dancer", ui.transform).gameObject).ToArray();
			for (int i = 0; i < 2; i++)
			{
				// Slot i puts the car rider at (i, 1, 0) and the bike rider at (0, 1, -i). The
				// second car rider is checked at (1, 1, 0).
				menu.carPlayersTransform.Add(new EntranceMenuManager.PlayersTransform { position = new Vector3(i, 1, 0), scale = Vector3.one });
				menu.bikePlayersTransform.Add(new EntranceMenuManager.PlayersTransform { position = new Vector3(0, 1, -i), scale = Vector3.one });
			}
			menu.carSound = carSound;
			menu.bikeSound = bikeSound;
		}
		Host.Frame();
	}

	// Shown, in order: the two dancers, the car, the bike.
	bool[] Shown() { return Enumerable.Range(0, 4).Select(i => ring.GetChild(i).gameObject.activeSelf).ToArray(); }

	[Fact]
	public void EntranceMenuOpensOnCarSwitchesModesAndDoneLoadsTheMatch()
	{
		Menu(true);
		Transform car = ring.Find("Car(Clone)"), bike = ring.Find("Bike(Clone)");
		Assert.Equal(new[] { false, false, true, false }, Shown());
		Assert.Equal(GameConstants.EntranceModes.Car, GameConstants.entranceMode);
		Assert.Equal(new[] { carSound }, Host.soundsPlayed);
		Assert.Equal(menu.carButton.transform.position, menu.selector.transform.position);
		Assert.Equal(2, car.childCount);
		Assert.True(car.GetChild(1).GetComponent<Animator>().GetBool("PlayerCar"));
		Assert.Equal(new Vector3(1, 1, 0), car.GetChild(1).localPosition);
		Assert.True(bike.GetChild(0).GetComponent<Animator>().GetBool("PlayerBike"));
		Assert.True(ring.GetChild(1).GetComponent<Animator>().GetBool("PlayerDance"));

		menu.SelectBikeEntrance();
		Assert.Equal(new[] { false, false, false, true }, Shown());
		Assert.Equal(GameConstants.EntranceModes.Bike, GameConstants.entranceMode);
		Assert.Equal(bikeSound, Host.soundsPlayed.Last());

		menu.SelectDancesEntrance();
		Assert.Equal(new[] { true, true, false, false }, Shown());
		Assert.Equal(GameConstants.EntranceModes.Dance, GameConstants.entranceMode);

		menu.ShouldLoadGameplay(true);
		menu.DoneButton();
		Host.Frame();
		Assert.Equal(new[] { "Wrestling_Match" }, Application.loadRequests);
		Assert.Equal(0, ring.childCount);
		Assert.True(car == null && bike == null);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void EntranceMenuIsSilentWithSoundOffAndDoneGoesBackUnlessGameplayIsDue()
	{
		Menu(false);
		menu.SelectBikeEntrance();
		menu.SelectCarEntrance();
		Assert.Empty(Host.soundsPlayed);
		Assert.Empty(menu.GetComponent<AudioSource>().played);

		menu.DoneButton();
		Host.Frame();
		Assert.Equal(1, ZUIManager.Instance.backCount);
		Assert.Empty(Application.loadRequests);
		Assert.Equal(4, ring.childCount);
		Assert.Empty(Host.errors);
	}

	/// <summary>
	/// A vehicle is an Animator with a disabled wheel tween. Started treats it as moving only when
	/// Walking is set and that tween has been enabled.
	/// </summary>
	static GameObject Vehicle(Transform parent)
	{
		GameObject v = Stage.Add<Animator>("Vehicle", parent).gameObject;
		Stage.Add<TweenRotation>("Wheel", v.transform).enabled = false;
		return v;
	}

	void Show(GameConstants.EntranceModes mode, GameConstants.GameMode game = GameConstants.GameMode.VERSUS)
	{
		Stage.Reset();
		GameConstants.mode = game;
		// A fixed seed keeps the random entrance rolls the same on every run.
		Random.InitState(6);
		GameConstants.entranceMode = mode;
		using (Host.Scene())
		{
			Wrestlers();
			Transform root = new GameObject("Entrance").transform;
			mover = root.gameObject.AddComponent<EntranceMover>();
			for (int m = 0; m < 4; m++)
			{
				// Each group is named after its mode. Player and enemy each get a tagged Focus
				// child, and the enemy spawner sits 20 units along x with two slots 2 units apart.
				GameObject main = modes[m] = Stage.Child(((EntranceMover.ModesReferences.Mode)m).ToString(), root);
				Transform p = Stage.Child("Player", main.transform).transform;
				Stage.Add<PlayerInstantiationScript>("Team", p);
				Stage.Child("Focus", p).tag = "EntrancePlayerFocus";
				EntranceEnemyInstantiate spawner = Stage.Add<EntranceEnemyInstantiate>("Enemy", main.transform);
				Transform e = spawner.transform;
				e.localPosition = new Vector3(20, 0, 0);
				GameObject enemyFocus = Stage.Child("Focus", e);
				enemyFocus.tag = "EntranceEnemyFocus";
				enemyFocus.AddComponent<TweenRotation>().enabled = false;
				for (int i = 0; i < 2; i++) spawner.enemiesTransforms.Add(new EntranceEnemyInstantiate.EnemyTransform { position = new Vector3(2 * i, 0, 0), scale = Vector3.one });
				if (m > 0)
				{
					main.AddComponent<EntranceExtraElements>().extraElements = new[] { Vehicle(p), Vehicle(e) };
					// Child 0 of the enemy is Focus and child 1 is the vehicle added above, so
					// car, bike and skateboard all point at that vehicle.
					spawner.Car = spawner.Bike = spawner.Skateboard = e.GetChild(1).gameObject;
				}
				mover.modesAndReferences.Add(new EntranceMover.ModesReferences { MainObjectOfMode = main, Player = p.gameObject, Enemy = e.gameObject, eMode = (EntranceMover.ModesReferences.Mode)m });
				// The group at index (int)mode - 1 is the one the chosen entrance mode shows. For
				// example, Car shows modes[1].
				if (m == (int)mode - 1) { player = p; enemy = e; }
			}
			cam = Stage.Add<EntranceCamera>("EntranceCamera", root).transform;
		}
		Host.Frame();
	}

	/// <summary>
	/// Keeps only the animators named like spawned wrestlers or "mixamorig:Hips", which leaves out
	/// vehicles.
	/// </summary>
	static Animator[] Riders(Transform t) { return t.GetComponentsInChildren<Animator>().Where(a => a.name.StartsWith("Wrestler") || a.name == "mixamorig:Hips").ToArray(); }

	// Runs the side's performance and walk; returns how far it went in the second after the walk began.
	static float Perform(Transform side, string mode, float wait)
	{
		Host.Run(wait);
		Animator[] riders = Riders(side);
		Assert.Equal(2, riders.Length);
		// Before walking, each rider has its mode flag set and a BlendValue in 0 to 6. After 6.4 s
		// both are walking. In the following second, vehicle modes cover 3 units and dance covers
		// 2.
		Assert.All(riders, a => Assert.True(a.GetBool("Player" + mode) && !a.GetBool("Walking") && a.GetFloat("BlendValue") >= 0 && a.GetFloat("BlendValue") <= 6));
		Host.Run(6.4f);
		Assert.All(riders, a => Assert.True(a.GetBool("Walking")));
		float z = side.position.z;
		Host.Run(1f);
		return side.position.z - z;
	}

	static bool Started(Transform side)
	{
		Transform v = side.Find("Vehicle");
		return v.GetComponent<Animator>().GetBool("Walking") && v.GetComponentInChildren<TweenRotation>().enabled;
	}

	[Fact]
	public void CarEntranceRunsTheTeamThenTheEnemiesAndTheCameraFollowsThem()
	{
		Show(GameConstants.EntranceModes.Car);
		Assert.Equal(new[] { false, true, false, false }, modes.Select(m => m.activeSelf));
		Assert.False(enemy.gameObject.activeSelf);
		Assert.Equal(3f, Perform(player, "Car", 0.1f), 2);
		Assert.True(Started(player));
		Assert.InRange(Vector3.Distance(cam.position, player.Find("Focus").position), 5f, 12f);

		mover.AnimateEnemy();
		Assert.False(player.gameObject.activeSelf);
		Assert.Equal(3f, Perform(enemy, "Car", 0f), 2);
		Assert.True(Started(enemy) && EntranceCamera.instance.isEnemyActive);
		Host.Run(3f);
		Transform focus = enemy.Find("Focus");
		Assert.True(Vector3.Distance(cam.position, focus.position) < 12f);
		Assert.True(Vector3.Dot(cam.forward, (focus.position - cam.position).normalized) > 0.99f);
		EntranceCamera.instance.ChangeTheDistance();
		Host.Frames(10);
		Assert.Equal(10f, EntranceCamera.instance.distance);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void EachModeShowsOnlyItsObjectAndOnlyVehiclesSpeedUp()
	{
		Show(GameConstants.EntranceModes.Dance);
		Assert.Equal(new[] { true, false, false, false }, modes.Select(m => m.activeSelf));
		Assert.Equal(2f, Perform(player, "Dance", 0.1f), 2);
		mover.AnimateEnemy();
		Assert.Equal(2f, Perform(enemy, "Dance", 0f), 2);

		Show(GameConstants.EntranceModes.Bike);
		Assert.Equal(new[] { false, false, true, false }, modes.Select(m => m.activeSelf));
		Assert.Equal(3f, Perform(player, "Bike", 0.1f), 2);
		Assert.True(Started(player));
		mover.AnimateEnemy();
		Assert.Equal(3f, Perform(enemy, "Bike", 0f), 2);

		Show(GameConstants.EntranceModes.Skateboard);
		Assert.Equal(new[] { false, false, false, true }, modes.Select(m => m.activeSelf));
		Host.Run(0.1f);
		Assert.All(Riders(player), a => Assert.True(a.GetBool("PlayerSkateboard")));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void EntranceStateRollsAnActionBlendAndTutorialDropsTheShow()
	{
		Stage.Reset();
		Animator a = Stage.Add<Animator>("Wrestler");
		for (int seed = 0; seed < 20; seed++)
		{
			Random.InitState(seed);
			a.SetFloat("BlendValue", -1);
			a.SetCurrentState("Entrance", 2f, new EntranceSMB());
			Assert.InRange(a.GetFloat("BlendValue"), 0f, 6f);
		}

		Show(GameConstants.EntranceModes.Dance, GameConstants.GameMode.TUTORIAL);
		Host.Run(1f);
		Assert.True(mover == null);
		Assert.All(Riders(player), r => Assert.False(r.GetBool("PlayerDance")));
		Assert.Empty(Host.errors);
	}
}
