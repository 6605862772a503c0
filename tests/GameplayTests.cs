/*
 * Drives missions through the GameTest helpers and checks gameplay from outside: which enemies
 * spawn and where, how a mission ends by kills or escapes and what XP it pays, moving vehicles and
 * paragliders, a patrolling civilian and soldier death poses. Most tests load a mission, press the
 * HUD's begin button, advance time and then read HUD texts, enemy components, or LMC and
 * PlayerScript state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests : GameTest
{
    [Fact]
    public void StandAndDeliverEndsWhenAllEnemiesAreShot()
    {
        // XP starts at 10, so the later 25 shows the mission added 15.
        ServerPreference.AddXP(10);
        Mission(1);
        Tap("HUD", "OnBeginPressed");
        Wait(10);
        EnemyScript[] enemies = Enemies();
        // Ten seconds after Begin, level 1 holds five enemies: a copter, a HUMV and three
        // soldiers.
        Assert.Equal(new[] { "Copter", "HUMV", "Soldier", "Soldier", "Soldier" }, enemies.Select(e => e.name.Replace("(Clone)", "")).OrderBy(n => n));
        Assert.Equal("Enemies left 5", Find<HudScript>().enemiesLeftText.text);
        foreach (EnemyScript enemy in enemies)
            enemy.setDamage(1000);
        Animator fallen = enemies.OfType<EnemySoldierScript>().First().GetComponent<Animator>();
        Assert.Equal(SoldierAnimScript.A_DEATHSTANDING, fallen.GetInteger("Anim"));
        // The menu loads 2.5 seconds after the last kill, and a second later it shows the level
        // list with the level-up panel.
        Wait(2.5f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(25, ServerPreference.GetXP());
        Wait(1);
        Assert.Equal(MainMenu.View.LEVELSMAIN, Find<MainMenu>().currentView);
        Assert.True(Shown(Find<MainMenu>().LevelUp));
    }

    [Fact]
    public void TheTutorialLevelReturnsToTheTutorialFlow()
    {
        // Level 0 loads scene MLevel-1. After its enemies die, the gameplay tutorial is marked
        // done and the menu shows the first tutorial step.
        Mission(0);
        Tap("HUD", "OnBeginPressed");
        Wait(6);
        foreach (EnemyScript enemy in Enemies())
            enemy.setDamage(100);
        Wait(3);
        Assert.True(Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial());
        Assert.True(Shown(Find<MainMenu>().tutorialFlow1));
    }

    [Fact]
    public void StandAndDeliverIdsRunOutAt404()
    {
        var manager = new SADLevelManager(LevelDataLoader.Instance.getLevelData(1, 1));
        // The five ids sort to 0, 0, 0, 2, 3; once they are used up, the next call gives 404.
        Assert.Equal(new[] { 0, 0, 0, 2, 3 }, Enumerable.Range(0, 5).Select(i => manager.generateSADEnemyId()).OrderBy(i => i));
        Assert.Equal(404, manager.generateSADEnemyId());
    }

    [Fact]
    public void ASquadIdSpawnsOneOfEachTypeTheLevelHas()
    {
        Mission(1);
        // An id of -1 spawns one enemy of each type the level has, so three rather than five.
        Tap("EnemySpawnManager", "spawnEnemy", -1);
        Assert.Equal(new[] { "Copter", "HUMV", "Soldier" }, Enemies().Select(e => e.name.Replace("(Clone)", "")).OrderBy(n => n));
    }

    [Fact]
    public void SpawnPointsAreHandedOutRoundRobin()
    {
        Mission(4);
        Tap("HUD", "OnBeginPressed");
        Wait(20);
        var onFoot = Enemies().Where(e => e is EnemySoldierScript || e is EnemyCommandoScript);
        // Seven on-foot enemies stand at three x positions in groups of 2, 2 and 3, as round robin
        // over three points gives.
        Assert.Equal(new[] { 2, 2, 3 }, onFoot.GroupBy(e => e.transform.position.x).Select(g => g.Count()).OrderBy(n => n));
    }

    [Fact]
    public void PointAtoBEscapesShowOnTheHudAndTheLimitKillsThePlayer()
    {
        Mission(2);
        Tap("HUD", "OnBeginPressed");
        Wait(4);
        Enemies()[0].setDamage(1000);
        Wait(10);
        // Ten seconds on, one of the three allowed escapes has happened and the player lives; the
        // third escape kills the player and ends gameplay.
        Assert.Equal("Escaped 1 / 3", Find<HudScript>().escapesText.text);
        Assert.False(Find<PlayerScript>().isPlayerDead());
        Wait(8);
        Assert.Equal("Escaped 3 / 3", Find<HudScript>().escapesText.text);
        Assert.Equal("Enemies left 5", Find<HudScript>().enemiesLeftText.text);
        Assert.True(Find<PlayerScript>().isPlayerDead());
        Assert.True(LMC.gameplayOver);
    }

    [Fact]
    public void PointAtoBKeepsTwelveInTheSceneAndKillsCompleteIt()
    {
        // Twenty slow soldiers with health 1, so one point of damage kills each.
        LMC.currentLevelData = new LevelData
        {
            level = 5, missionType = LevelData.MissionType.PointAtoB, levelTime = 1, PABEscapeCount = 3, xp = 5,
            enemies = new[] { new EnemyData { type = 0, count = 20, health = 1, speed = 0.01f } }
        };
        Engine.LoadScene("MLevel3");
        Tap("HUD", "OnBeginPressed");
        Wait(2);
        EnemyScript[] first = Enemies();
        Assert.Equal(12, first.Length);
        foreach (EnemyScript enemy in first)
            enemy.setDamage(1);
        Wait(1);
        // A second after all twelve in the scene are killed, those same objects are still present
        // and the counter reads 20 - 12 = 8.
        Assert.Subset(first.ToHashSet(), Enemies().ToHashSet());
        Assert.Equal("Enemies left 8", Find<HudScript>().enemiesLeftText.text);
        Assert.Equal(12, Enemies().Length);
        // Eight more kills finish the mission, which pays the 5 XP set in the level data.
        foreach (EnemyScript enemy in Enemies().Take(8))
            enemy.setDamage(1);
        Wait(2.5f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(5, ServerPreference.GetXP());
    }

    [Fact]
    public void EveryMissionOfTheSerialHuntsHasItsLevelDataAndScene()
    {
        // Loads four episodes by levels 0 to 4, twenty missions in all; level 0 maps to scene
        // MLevel-1.
        for (int episode = 1; episode <= 4; episode++)
            for (int level = 0; level <= 4; level++)
            {
                Mission(level, episode);
                Assert.NotNull(LMC.currentLevelData);
                Assert.Equal("MLevel" + (level - 1), Application.loadedLevelName);
            }
    }

    [Fact]
    public void EnvironmentFollowsEachLevelsLocator()
    {
        Menu();
        EnvironmentManager environment = Find<EnvironmentManager>();
        // In the menu the environment sits at y = -1000; the mission moves the same object to z =
        // 100 and tints its light.
        Assert.Equal(new Vector3(0, -1000, 0), environment.transform.position);
        Mission(1);
        Assert.Same(environment, Find<EnvironmentManager>());
        Assert.Equal(new Vector3(0, 0, 100), environment.transform.position);
        Assert.Equal(0.8f, environment.transform.FindChild("DirectionalLightForIllumination").light.color.g);
        environment.ShowEnvironment(false);
        Assert.False(environment._ENV.gameObject.activeSelf);
    }

    [Fact]
    public void VehiclesWaitForBeginAndPauseInAKillShot()
    {
        Mission(1);
        Transform column = GameObject.Find("TankColumn").transform;
        Transform boat = GameObject.Find("Boat").transform;
        Wait(1);
        Assert.Equal(0, column.position.z);
        Assert.Equal(0, boat.position.z);
        Tap("HUD", "OnBeginPressed");
        Wait(1);
        float z = column.position.z;
        // Nothing moved before Begin. One second after Begin the column is at z 4 to 6, which is
        // about five units a second.
        Assert.InRange(z, 4, 6);
        Constants.KillShotActive = true;
        Wait(1);
        Assert.Equal(z, column.position.z);
        Constants.KillShotActive = false;
        column.GetComponent<TrainMovement>().ReverseSpeed();
        Find<paraglidingactivation>().GetComponent<TrainMovement>().ReverseSpeed();
        Wait(1);
        // ReverseSpeed sends the column back to a smaller z and sets the plane's direction to
        // Right. By now the boat is past z = -100.
        Assert.True(column.position.z < z);
        Assert.Equal(TrainMovement.Direction.Right, Find<paraglidingactivation>().GetComponent<TrainMovement>().SelectedDirection);
        Assert.True(boat.position.z < -100);
    }

    [Fact]
    public void ParaglidersDropOneByOneThenThePlaneSlows()
    {
        Mission(1);
        paraglidingactivation drop = Find<paraglidingactivation>();
        Wait(0.5f);
        Assert.All(drop.Soldiers, s => Assert.False(s.enabled));
        Tap("HUD", "OnBeginPressed");
        Wait(0.5f);
        // Half a second after Begin, only the first of the three soldiers is enabled; it is
        // detached from the plane and already below y = 60.
        Assert.Equal(new[] { true, false, false }, drop.Soldiers.Select(s => s.enabled));
        Assert.Null(drop.Soldiers[0].transform.parent);
        Assert.True(drop.Soldiers[0].transform.position.y < 60);
        Wait(4);
        Assert.All(drop.Soldiers, s => Assert.True(s.enabled));
        Assert.Equal(40, drop.GetComponent<TrainMovement>().Speed);
    }

    [Fact]
    public void TankColumnReachingTheIslandLosesTheLevel()
    {
        Mission(1);
        TrainMovement column = GameObject.Find("TankColumn").GetComponent<TrainMovement>();
        // At speed 400, within 1.5 seconds of Begin the column is stopped, the player is dead,
        // gameplay is over and the endless environment is disabled.
        column.Speed = 400;
        Tap("HUD", "OnBeginPressed");
        Wait(1.5f);
        Assert.Equal(0, column.Speed);
        Assert.True(Find<PlayerScript>().isPlayerDead());
        Assert.True(LMC.gameplayOver);
        Assert.False(Find<EnviromentEndless>().enabled);
    }

    [Fact]
    public void CivilianPatrolsBetweenItsPoints()
    {
        Mission(1);
        Transform civilian = GameObject.Find("Civilian").transform;
        Wait(5);
        // After five seconds the civilian is near x = 25, with its animator State at 1.
        Assert.InRange(civilian.position.x, 24.5f, 25.5f);
        Assert.Equal(1, civilian.GetComponent<Animator>().GetInteger("State"));
    }

    [Fact]
    public void ASoldierFallsSittingOnlyWhenItWasNotRunning()
    {
        Mission(1);
        SoldierAnimScript guard = GameObject.Find("GuardSoldier").GetComponent<SoldierAnimScript>();
        Animator animator = guard.GetComponent<Animator>();
        guard.setAnimState(SoldierAnimScript.A_DEATHSITTING);
        // From the state it starts in, a sitting death is shown as a standing death; after
        // A_SITIDLE, the sitting death is kept.
        Assert.Equal(SoldierAnimScript.A_DEATHSTANDING, animator.GetInteger("Anim"));
        guard.setAnimState(SoldierAnimScript.A_SITIDLE);
        guard.setAnimState(SoldierAnimScript.A_DEATHSITTING);
        Assert.Equal(SoldierAnimScript.A_DEATHSITTING, animator.GetInteger("Anim"));
    }
}
