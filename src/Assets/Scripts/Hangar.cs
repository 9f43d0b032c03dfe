/*
 * Runs one hangar's squad: Start reads the hangar's type, upgrade levels and craft count from
 * GameData. It then launches crafts toward a waypoint and rebuilds lost crafts over time.
 * GameInput calls CreateWayPoint, which moves the waypoint and calls DispatchCrafts. The first
 * dispatch starts LaunchCrafts to spawn crafts one by one, and every later dispatch only redirects
 * existing crafts. availableCrafts is the number shown through HangarNumber; DestroyCraft lowers
 * it and RebuildingCrafts raises it back to maxCrafts. Crafts are spawned from and despawned to
 * the TrashMan pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Hangar : MonoBehaviour {

	public Color hangarColor = Color.white;
	
	public float rebuildTime = 1;
	/// <summary>
	/// Indexed by rebuildLevel. The chosen entry is the wait in seconds before each rebuilt craft
	/// appears.
	/// </summary>
	public float[] rebuildTimes;
	public float launchTime = 0.4f;

	private float SelectorRotateSpeed = 50;
	
	public int craftType;
	
	public Sprite[] typeSprites;
	public Sprite[] typeInnerSprites;
	
	public int hangerID = 1;

	[Space(10f)]
	public int rebuildLevel;
	public int damageLevel;
	public int armourLevel;

	/// <summary>
	/// Start overwrites both counts from GameData.
	/// </summary>
	private int maxCrafts = 3;
	private int availableCrafts = 3;

	[HideInInspector]
	public List<EarthCraft> crafts = new List<EarthCraft>();

	public static int currentID = 0;
	
	private List<GameObject> activeCrafts = new List<GameObject>();
	private Transform selector;
	private Transform waypoint;

	/// <summary>
	/// Set after the first dispatch, so the launch coroutine runs at most once through
	/// DispatchCrafts.
	/// </summary>
	private bool activated;
	private bool rebuilding;
	private bool selected;
	private Transform inner;
	[HideInInspector]
	public HangarNumber hangarNumber;


	private void AddCraft(GameObject craft) {
		EarthCraft newCraft = craft.GetComponent<EarthCraft>();
		activeCrafts.Add (craft);
		crafts.Add (newCraft);
		newCraft.AddToHangar (this);
		newCraft.NewWaypoint (waypoint.position);
		newCraft.SetStats(damageLevel, armourLevel);
	}

	private void RemoveCraft(GameObject craft) {
		EarthCraft myCraft = craft.GetComponent<EarthCraft>();
		activeCrafts.Remove(craft);
		crafts.Remove(myCraft);
		TrashMan.despawn(craft);
	}

	public void DestroyCraft(GameObject craft) {
		// The count and display drop, and rebuilding starts, before the craft is despawned.
		availableCrafts --;
		UpdateNumber ();
		RebuildFighter ();
		RemoveCraft (craft);
	}
	
	void Start () {
		// A type of 0 disables the hangar. Types 1 to 3 index the sprite arrays at type minus 1
		// and choose the prefab in SpawnCraft.
		craftType = GameData.current.GetHangarState (hangerID);		//ophalen op basis van id

		if (craftType == 0) {
			gameObject.SetActive (false);
			return;
		}

		// Stored levels map to array indices by subtracting 1, floored at 0. For example, level 3
		// becomes index 2, and level 0 becomes index 0.
		rebuildLevel = Mathf.Max(0, GameData.current.GetRebuildLevel(hangerID) - 1);
		damageLevel = Mathf.Max(0, GameData.current.GetDamageLevel(hangerID) - 1);
		armourLevel = Mathf.Max(0, GameData.current.GetHullLevel(hangerID) - 1);

		selector = transform.FindChild ("Selector");
		SpriteRenderer selectorSprite = selector.gameObject.GetComponent<SpriteRenderer>();
		selectorSprite.sprite = typeSprites [craftType - 1];
        selectorSprite.color = hangarColor;


        inner = transform.FindChild ("Inner");
		inner.gameObject.GetComponent<SpriteRenderer>().sprite = typeInnerSprites[craftType -1];


        waypoint = transform.FindChild ("WayPoint");
		SpriteRenderer waypointSprite = waypoint.GetComponent<SpriteRenderer>();
		waypointSprite.sprite = typeSprites [craftType -1];
        waypointSprite.color = hangarColor;
        waypoint.gameObject.SetActive (false);

		maxCrafts = GameData.current.GetCraftAmount (hangerID);
		availableCrafts = maxCrafts;
		UpdateNumber ();
	}

	void Update () {
		RotateInterface ();
	}

	private void UpdateNumber() {
		hangarNumber.Set (availableCrafts);
	}
	
	void RotateInterface () {
		if (selected) {
			// The selector and inner sprites spin clockwise at 50 degrees per second while
			// selected. Deselect resets their angles.
			selector.Rotate (Vector3.forward, -SelectorRotateSpeed * Time.deltaTime);
			inner.Rotate (Vector3.forward, -SelectorRotateSpeed * Time.deltaTime);
			if (waypoint.gameObject.activeSelf) {
				waypoint.Rotate (Vector3.forward, -SelectorRotateSpeed * Time.deltaTime);
			}
		}
	}

	public void DispatchCrafts() {
		if (!activated) {
			StartCoroutine (LaunchCrafts ());
			activated = true;
		}
		foreach (EarthCraft craft in crafts) {
			craft.NewWaypoint(waypoint.position);
		}
	}

	IEnumerator LaunchCrafts() {
		WaitForSeconds waiter = new WaitForSeconds(launchTime);
		// Only the gap is launched. With maxCrafts 3 and one craft already out, two crafts spawn
		// launchTime apart.
		int total = maxCrafts - activeCrafts.Count;
		while (total > 0) {
			total --;
			SpawnCraft();
			yield return waiter;
		}
	}

	private void SpawnCraft () {
		// Each craft appears at a random spot within 0.2 units of the hangar.
		Vector3 craftSpawn = transform.position + (Vector3)Random.insideUnitCircle * 0.2f;

		if (craftType == 1) {
			GameObject fighter = TrashMan.spawn("Fighter", craftSpawn, new Quaternion () );
			AddCraft (fighter);
		} else if (craftType == 2) {
			GameObject bomber = TrashMan.spawn("Bomber", craftSpawn);
			AddCraft (bomber);
		} else if (craftType == 3) {
			GameObject defender = TrashMan.spawn("Defender", craftSpawn);
			AddCraft (defender);
		}
		UpdateNumber ();
	}

	private void RebuildFighter () {
		if (!rebuilding) {
			// The coroutine is started by name so that InstantRebuild can stop it by name.
			StartCoroutine ("RebuildingCrafts");
		}
	}

	IEnumerator RebuildingCrafts() {
		rebuilding = true;
		// The wait is fixed when the run starts, so a rebuildLevel change takes effect on the next
		// run.
		WaitForSeconds waiter = new WaitForSeconds (rebuildTimes[rebuildLevel]);
		// Each wait spawns one craft into play and adds it to the count. For example, with 3 max
		// and 1 left, it takes two waits and two spawns.
		while (availableCrafts < maxCrafts) {
			yield return waiter;
			SpawnCraft();
			availableCrafts +=1;
			UpdateNumber ();
		}
		rebuilding = false;
	}

	public void Select () {
		selected = true;
	}

	public void Deselect () {
		selected = false;
		selector.eulerAngles = Vector3.zero;
		inner.eulerAngles = Vector3.zero;
	}

	public void CreateWayPoint(Vector3 point) {
		// The z value is flattened so the waypoint lies in the 2D play plane.
		point.z = 0;
		waypoint.position = point;
		waypoint.gameObject.SetActive (true);
        DispatchCrafts();
    }
    /// <summary>
    /// Restores the count to maxCrafts, stops any running rebuild, and launches crafts for the gap
    /// between maxCrafts and the active crafts.
    /// </summary>
    public void InstantRebuild()
    {
        availableCrafts = maxCrafts;
        rebuilding = false;
        StopCoroutine("RebuildingCrafts");
        StartCoroutine(LaunchCrafts());
    }
}
