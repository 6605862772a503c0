/*
 * Runs enemy spawning for a level, for both the StandAndDeliver and PointAtoB mission types. Awake
 * picks the level data, builds a SADLevelManager, sets the shared remaining-unit count and the
 * spawn interval, creates the prefab pools and collects spawn points. After that, startSpawning
 * launches the coroutine for the mission type. StandAndDeliver spawns until
 * LMC.g_enemyUnitsRemaining reaches zero, while PointAtoB keeps at most 12 units alive. Kill and
 * exit events from EnemyScript update the shared LMC state to end the level, either through
 * OnLevelCompleted or by killing the player once too many enemies escape.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemySpawnManager : MonoBehaviour
{
	/// <summary>
	/// Indexed by the level's SADLevelPosition or PABLevelPosition value inside saveSpawnPoints.
	/// </summary>
	public LevelPositionData[] SADlevelPositionData;
	public LevelPositionData[] PABlevelPositionData;

	/// <summary>
	/// Raised by the spawn coroutines after their loops end and by showLevelComplete.
	/// </summary>
	public static event System.Action OnLevelCompleted;
	public float levelCompleteOrBossShowDelay;

	public EnemySoldierScript simpleSoldierPrefab;
	public EnemyCommandoScript commandoPrefab;
	public EnemyHUMVScript humVPrefab;
	public EnemyTankScript tankPrefab;
	public EnemyCopterScript helicopterPrefab;
	public GameObject LevelCompleteFailPrefab;

	LevelManager levelManagerScript;



	List<GameObject> soldierStartSpawnPointList;
	List<GameObject> tankStartSpawnPointList;
	List<GameObject> copterStartSpawnPointList;

	List<GameObject> soldierExitSpawnPointList;
	List<GameObject> tankExitSpawnPointList;
	List<GameObject> copterExitSpawnPointList;

	public LevelData lvlData;
	public HudScript hud;
	SADLevelManager sadLvlManager;
	private float mStartSpawnDelay = 3;

	private float spawnTimer = 1;
	/// <summary>
	/// Round-robin cursors, one for each spawn point list in the order they are declared above.
	/// </summary>
	int spc=0, tpc=0, cpc=0, espc=0, etpc=0, ecpc=0;

	public PlayerScript player;

	void OnEnable ()
	{
		// Subscribes to the static events only while enabled, so a disabled manager no longer
		// receives them.
		EnemyScript.OnEnemyExit += enemyExitPAB;
		EnemyScript.OnEnemyKilled += enemyKilled;
	}

	void OnDisable ()
	{
		EnemyScript.OnEnemyExit -= enemyExitPAB;
		EnemyScript.OnEnemyKilled -= enemyKilled;
	}

	/// <summary>
	/// Escapes are ignored once gameplay is over. With PABEscapeCount set to 5, the fifth escape
	/// deals lethal damage and ends gameplay. The HUD is not refreshed while the player is dead.
	/// </summary>
	void enemyExitPAB ()
	{
		if (!LMC.gameplayOver) {
			LMC.g_enemiesEscaped++;
			
			if (!player.isPlayerDead()) {
				if(LMC.g_enemiesEscaped >= LMC.currentLevelData.PABEscapeCount){
					player.setDamage(999999);//To die the player
					LMC.gameplayOver = true;
				}
				
				hud.updateHUD ();
			}
		}
	}

	void enemyKilled ()
	{
		// Acts only once the shared remaining count is zero or below. gameplayOver is set right
		// away, so a later kill cannot schedule a second call, while the event itself fires after
		// the delay.
		if (!LMC.gameplayOver && LMC.g_enemyUnitsRemaining <= 0) {
			Invoke ("showLevelComplete", levelCompleteOrBossShowDelay);
			LMC.gameplayOver = true;
		}
	}

	// Use this for initialization
	void Awake ()
	{
		//For testing unity tell enemy spawn manager to use level data defined in it's prefab
		if (LMC.isTestMode) {			
			LMC.currentLevelData = lvlData;
		}
		sadLvlManager = new SADLevelManager (LMC.currentLevelData);
		levelManagerScript = sadLvlManager;
		LMC.g_enemyUnitsRemaining = sadLvlManager.getTotalEnemies ();
		// Spreads the level time evenly over the enemies. For example, a levelTime of 120 with 40
		// enemies gives one spawn every 3 seconds.
		spawnTimer = (LMC.currentLevelData.levelTime / sadLvlManager.getTotalEnemies ());

		// Pools must exist before any Spawn call in the spawn methods.
		createPools ();

		switch (LMC.currentLevelData.missionType) {
		case LevelData.MissionType.StandAndDeliver:
			saveSpawnPoints (LMC.currentLevelData.SADLevelPosition);
			break;
		case LevelData.MissionType.PointAtoB:
			saveSpawnPoints (LMC.currentLevelData.PABLevelPosition);
			break;
		}
	}

	void createPools ()
	{
		simpleSoldierPrefab.CreatePool ();
		commandoPrefab.CreatePool ();
		humVPrefab.CreatePool ();
		tankPrefab.CreatePool ();
		helicopterPrefab.CreatePool ();
	}



	public void startSpawning ()
	{
		switch (LMC.currentLevelData.missionType) {
		case LevelData.MissionType.StandAndDeliver:
			// The coroutines are started by name, so these strings must match the method names
			// exactly.
			StartCoroutine ("SADSpawnRoutine");
			break;
		case LevelData.MissionType.PointAtoB:
			StartCoroutine ("PointAtoBpawnRoutine");
			break;
		}
	}

	/// <summary>
	/// Picks a new interval from 3.00 to 5.50 seconds after each spawn; a random value of 425 gives
	/// 4.25 seconds.
	/// </summary>
	IEnumerator spawnRoutine ()
	{
		yield return new WaitForSeconds (mStartSpawnDelay);
		while (LMC.g_enemyUnitsRemaining > 0) {
			if (!Methods.isPaused ()) {
				spawnEnemy (levelManagerScript.generateEnemySpawnId ());
				spawnTimer = Methods.getRandomNumber (300, 550) / 100f;
			}
			yield return new WaitForSeconds (spawnTimer);
		}
		yield return new WaitForSeconds (levelCompleteOrBossShowDelay);
		if (OnLevelCompleted != null)
			OnLevelCompleted ();
	}

	void showLevelComplete ()
	{
		if (OnLevelCompleted != null)
			OnLevelCompleted ();
	}

	IEnumerator SADSpawnRoutine ()
	{
		yield return new WaitForSeconds (LMC.currentLevelData.startDelay);
		// While paused the loop keeps waiting but spawns nothing.
		while (LMC.g_enemyUnitsRemaining > 0) {
			if (!Methods.isPaused ()) {
				spawnEnemy (sadLvlManager.generateSADEnemyId ());
			}
			yield return new WaitForSeconds (spawnTimer);
		}
		yield return new WaitForSeconds (levelCompleteOrBossShowDelay);
		if (OnLevelCompleted != null)
			OnLevelCompleted ();
	}

	IEnumerator PointAtoBpawnRoutine ()
	{
		yield return new WaitForSeconds (LMC.currentLevelData.startDelay);
		// This loop never exits. Once gameplay is over it simply stops spawning, and the in-scene
		// count is raised here for each unit spawned.
		while (true) {
			if(!Methods.isPaused() && !LMC.gameplayOver && LMC.totalEnemyUnitsInScene<12)
			{
				spawnEnemy (sadLvlManager.generatePABEnemyId ());
				LMC.totalEnemyUnitsInScene++;
			}
			yield return new WaitForSeconds (spawnTimer);
		}
	}

	//This method id for each level manager class object
	void spawnEnemy (int pEnemyType)
	{
		// Sends the id to the spawn method for the current mission type.
		switch (LMC.currentLevelData.missionType) {
		case LevelData.MissionType.StandAndDeliver:
			spawnEnemySAD (pEnemyType);
			break;
		case LevelData.MissionType.PointAtoB:
			spawnEnemyPAB (pEnemyType);
			break;
		}
	}

	//This method is for Stand and deliver
	void spawnEnemySAD (int pEnemyType)
	{
		// An id of 404 means no enemy this tick.
		if (pEnemyType == 404)
			return;
		// Ids 0 and 1 use soldier points, 2 (HUMV) and 4 (tank) share tank points, and 3 uses
		// copter points.
		switch (pEnemyType) {
						
		case 0://Simple Soldier
			EnemySoldierScript soldierScript = simpleSoldierPrefab.Spawn ( getSoldierStartFixedSpawnPoint ());
			soldierScript.playStepSound ();
			soldierScript.onSoldierSpawnSAD (sadLvlManager.getEnemyData (0));
			break;
						
		case 1://Commando
			EnemyCommandoScript commandoScript = commandoPrefab.Spawn ( getSoldierStartFixedSpawnPoint ());
			commandoScript.onRocketSpawnSAD (sadLvlManager.getEnemyData (1));
			break;
						
		case 2://HUMV
			EnemyHUMVScript humvScript = humVPrefab.Spawn ( getTankStartFixedSpawnPoint ());
			humvScript.onHUMVSpawnSAD (sadLvlManager.getEnemyData (2));
			break;
						
		case 4://Tank
			EnemyTankScript tankScript = tankPrefab.Spawn ( getTankStartFixedSpawnPoint ());
			tankScript.onTankSpawnSAD (sadLvlManager.getEnemyData (4));
			break;
						
		case 3://CopterSimple
			EnemyCopterScript copterScript = helicopterPrefab.Spawn ( getCopterStartFixedSpawnPoint ());
			copterScript.onCopterSpawnSAD (sadLvlManager.getEnemyData (3));
			break;

		// Spawns a whole squad through spawnEnemy and stops early once Constants.totalSpawn
		// exceeds the level's enemy total.
		case -1:
			int[] enemySquad = levelManagerScript.getEnemySquad ();
							
			for (int i = 0; i<enemySquad.Length; i++) {
				if (Constants.totalSpawn > levelManagerScript.getCurrentLevelTotalEnemies ())
					return;
				spawnEnemy (enemySquad [i]);
			}
			break;
		default:
			break;
		}
	}

	void spawnEnemyPAB (int pEnemyType)
	{
		if (pEnemyType == 404)
			return;
		switch (pEnemyType) {
						
		case 0://Simple Soldier
			EnemySoldierScript soldierScript = simpleSoldierPrefab.Spawn (getSoldierStartFixedSpawnPoint ());
			soldierScript.playStepSound ();
			// Each PAB spawn takes one start point and one exit point from lists of equal length.
			// This keeps the two cursors in step, so start s_i pairs with exit e_i.
			soldierScript.onSoldierSpawnPAB (sadLvlManager.getEnemyData (0), getSoldierExitFixedSpawnPoint ());
			break;
						
		case 1://Commando
			EnemyCommandoScript commandoScript = commandoPrefab.Spawn (getSoldierStartFixedSpawnPoint ());
			commandoScript.onRocketSpawnPAB (sadLvlManager.getEnemyData (1), getSoldierExitFixedSpawnPoint ());
			break;
						
		case 2://HUMV
			EnemyHUMVScript humvScript = humVPrefab.Spawn (getTankStartFixedSpawnPoint ());
			humvScript.onHUMVSpawnPAB (sadLvlManager.getEnemyData (2), getTankExitFixedSpawnPoint ());
			break;
						
		case 4://Tank
			EnemyTankScript tankScript = tankPrefab.Spawn (getTankStartFixedSpawnPoint ());
			tankScript.onTankSpawnPAB (sadLvlManager.getEnemyData (4), getTankExitFixedSpawnPoint ());
			break;
						
		case 3://CopterSimple
			EnemyCopterScript copterScript = helicopterPrefab.Spawn (getCopterStartFixedSpawnPoint ());
			copterScript.onCopterSpawnPAB (sadLvlManager.getEnemyData (3), getCopterExitFixedSpawnPoint ());
			break;

		// Squads are not spawned in PointAtoB missions.
		case -1:
			break;
		default:
			break;
		}
	}

	Vector3 getSoldierStartFixedSpawnPoint ()
	{
		// Wraps the cursor when it reaches Count, so with three points the calls return points 0,
		// 1, 2, 0 and so on. An empty list throws on the first call.
		if (spc == soldierStartSpawnPointList.Count)
			spc = 0;
		return soldierStartSpawnPointList [spc++].transform.position;
	}

	Vector3 getTankStartFixedSpawnPoint ()
	{
		if (tpc == tankStartSpawnPointList.Count)
			tpc = 0;
		return tankStartSpawnPointList [tpc++].transform.position;
	}

	Vector3 getCopterStartFixedSpawnPoint ()
	{
		if (cpc == copterStartSpawnPointList.Count)
			cpc = 0;
		return copterStartSpawnPointList [cpc++].transform.position;
	}

	/// <summary>
	/// Exit lists are filled only by PABSavePoint, so these getters work only in PointAtoB
	/// missions.
	/// </summary>
	Transform getSoldierExitFixedSpawnPoint ()
	{
		if (espc == soldierExitSpawnPointList.Count)
			espc = 0;
		
		return soldierExitSpawnPointList [espc++].transform;
	}

	Transform getTankExitFixedSpawnPoint ()
	{
		if (etpc == tankExitSpawnPointList.Count)
			etpc = 0;
		
		return tankExitSpawnPointList [etpc++].transform;
	}

	Transform getCopterExitFixedSpawnPoint ()
	{
		if (ecpc == copterExitSpawnPointList.Count)
			ecpc = 0;
		return copterExitSpawnPointList [ecpc++].transform;
	}

	void saveSpawnPoints (int lvlPos)
	{
		switch (LMC.currentLevelData.missionType) {
		case LevelData.MissionType.StandAndDeliver:
			SADSavePoint (lvlPos);
			break;
		case LevelData.MissionType.PointAtoB:
			PABSavePoint (lvlPos);
			break;
		}
	}

	/// <summary>
	/// Takes every direct child of each parent as a spawn point, in hierarchy order.
	/// </summary>
	void SADSavePoint (int lvlPos)
	{
		soldierStartSpawnPointList = new List<GameObject> ();
		
		foreach (Transform child in SADlevelPositionData[lvlPos].SoldierSpawnPointParent.transform) {
			soldierStartSpawnPointList.Add (child.gameObject);			
		}
							
		tankStartSpawnPointList = new List<GameObject> ();
		foreach (Transform child in SADlevelPositionData[lvlPos].TankSpawnPointParent.transform) {
			tankStartSpawnPointList.Add (child.gameObject);
		}
							
		copterStartSpawnPointList = new List<GameObject> ();
		foreach (Transform child in SADlevelPositionData[lvlPos].CopterSpawnPointParent.transform) {
			copterStartSpawnPointList.Add (child.gameObject);
		}
	}

	/// <summary>
	/// Each parent must have children named "Start" and "Exit". If either is missing, FindChild
	/// returns null and the .gameObject access throws.
	/// </summary>
	void PABSavePoint (int lvlPos)
	{
		GameObject start = null;
		GameObject end = null;

		soldierStartSpawnPointList = new List<GameObject> ();
		soldierExitSpawnPointList = new List<GameObject> ();
		
		start = PABlevelPositionData[lvlPos].SoldierSpawnPointParent.transform.FindChild ("Start").gameObject;
		end = PABlevelPositionData[lvlPos].SoldierSpawnPointParent.transform.FindChild ("Exit").gameObject;		
		saveStartAndExitPoints (start,end,soldierStartSpawnPointList, soldierExitSpawnPointList);
		
		
		
		tankStartSpawnPointList = new List<GameObject> ();
		tankExitSpawnPointList = new List<GameObject> ();
		
		start = PABlevelPositionData[lvlPos].TankSpawnPointParent.transform.FindChild ("Start").gameObject;
		end = PABlevelPositionData[lvlPos].TankSpawnPointParent.transform.FindChild ("Exit").gameObject;
		
		saveStartAndExitPoints (start,end, tankStartSpawnPointList, tankExitSpawnPointList);
		
		
		
		copterStartSpawnPointList = new List<GameObject> ();
		copterExitSpawnPointList = new List<GameObject> ();
		
		start = PABlevelPositionData [lvlPos].CopterSpawnPointParent.transform.FindChild ("Start").gameObject;
		end = PABlevelPositionData [lvlPos].CopterSpawnPointParent.transform.FindChild ("Exit").gameObject;
		
		saveStartAndExitPoints (start,end, copterStartSpawnPointList, copterExitSpawnPointList);
	}

	void saveStartAndExitPoints (GameObject start, GameObject exit, List<GameObject> startList, List<GameObject> endList)
	{
		// Pairs the children by name from the Start child count. Three children under Start give
		// s0 to s2 matched with e0 to e2, so Exit needs at least as many correctly named children.
		for (int i=0; i<start.transform.childCount; i++) {
			startList.Add (start.transform.FindChild ("s" + i).gameObject);
			endList.Add (exit.transform.FindChild ("e" + i).gameObject);
			
		}
	}

	public SADLevelManager getLevelManager ()
	{
		return sadLvlManager;
	}
}
