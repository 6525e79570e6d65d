using UnityEngine;
using Xunit;

public class ActorTests
{
    static void MoveTo(CECharacter c, float x, float z)
    {
        c.CC.Move(new Vector3(x, 0, z) - c.transform.position);
        Host.Step();
    }

    static void WaitUntil(System.Func<bool> done)
    {
        for (int i = 0; i < 300 && !done(); i++) Host.Step();
        Assert.True(done());
    }

    static CEPlayer Restarted()
    {
        Play.Run(2.5f);
        Assert.False(CritterEscape.Player.HasDied);
        return CritterEscape.Player;
    }

    [Fact] // Saved crystal, bonus crystal and the disguise (guards ignore it for 7.5 s), collected on contact
    public void Pickups_AreCollectedByWalkingIntoThem()
    {
        Play.Fresh();
        CEPlayer p = Play.Level(1, 9);
        Play.Hold(KeyCode.D, 0.5f);
        Assert.Equal("1", xmGameData.currentCrystal);
        Assert.Equal(1, PlayerPrefs.GetInt("CL9C1"));
        Assert.Null(GameObject.Find("Pickup_Taco"));
        MoveTo(p, -22, -25);
        Play.Run(0.5f);
        Assert.Null(GameObject.Find("BonusCrystal"));
        Assert.Equal(2, CritterEscape.PlayerCrystalsEarned);
        Assert.Equal("1", xmGameData.currentCrystal);
        MoveTo(p, 0, -25);
        Assert.True(p.DisguiseMode);
        Assert.Equal(1, CritterEscape.PickupsCollected);
        Assert.Null(GameObject.Find("Pickup_WelkUniform"));
        MoveTo(p, -41, 41);
        Play.Run(1f);
        Assert.False(p.HasDied);
        Play.Run(7f);
        Assert.False(p.DisguiseMode);
        Assert.True(p.HasDied);
    }

    [Fact] // The goggles crystal is hidden and untouchable until the goggles go on, then saved
    public void GogglesCrystal_OnlyWithGoggles()
    {
        Play.Fresh();
        CEPlayer p = Play.Level(1, 9);
        Pickup_TacoG hidden = Play.Get<Pickup_TacoG>("Pickup_TacoG");
        Assert.False(hidden.renderer.enabled);
        MoveTo(p, 0, 12);
        Play.Run(0.5f);
        Assert.NotNull(GameObject.Find("Pickup_TacoG"));
        MoveTo(p, 0, 0);
        p.ActivateHat("Goggles");
        Assert.True(hidden.renderer.enabled);
        MoveTo(p, 0, 12);
        Play.Run(0.5f);
        Assert.Null(GameObject.Find("Pickup_TacoG"));
        Assert.Equal(1, CritterEscape.PlayerCrystalsEarned);
        Assert.Equal(1, PlayerPrefs.GetInt("PL" + CritterEscape.CurrentLevel + "C1"));
    }

    [Fact] // The training completion marker saves its crystal and opens the next training level
    public void TrainingMarker_LoadsNextTrainingLevel()
    {
        Play.Fresh();
        Play.Load("Menu", 5f);
        Play.Click("Btn_Play");
        Play.Click("Chapter0");
        Play.Run(3f);
        Assert.Equal("Level121", Application.loadedLevelName);
        Assert.Equal("新手训练-1", Play.Text("Lab_StartTitle"));
        // A guard crossing the marker first does not use it up.
        NPC_WelkGuard guard = Play.Get<NPC_WelkGuard>("WELKGUARD");
        MoveTo(guard, 20, 0);
        MoveTo(guard, -45, 45);
        Play.Click("Btn_Start");
        Play.Hold(KeyCode.D, 1.1f);
        Assert.True(CritterEscape.GameplayEnded);
        Play.Run(4f);
        Assert.Equal("Level122", Application.loadedLevelName);
        Assert.Equal("新手训练-2", Play.Text("Lab_StartTitle"));
        Assert.Equal(2, PlayerPrefs.GetInt("TrainingNum"));
        Assert.Equal(1, PlayerPrefs.GetInt("CLP1"));
        Assert.Equal("2", xmGameData.currentCrystal);
    }

    [Fact] // Fire pit burns, the laser chain slices, the ooze pit melts; each death restarts the level
    public void Traps_KillThePlayer_AndTheLevelRestarts()
    {
        Play.Fresh();
        CEPlayer p = Play.Level(1, 9);
        Trap_Firepit fire = Play.Get<Trap_Firepit>("Trap_Firepit");
        Play.Hold(KeyCode.S, 0.7f);
        Assert.False(p.HasDied);
        Play.Hold(KeyCode.W, 0.7f);
        WaitUntil(() => fire.IsActive);
        Assert.True(fire.fire.emit);
        Play.Hold(KeyCode.S, 0.7f);
        Assert.True(p.HasDied);
        Assert.Equal(1, CritterEscape.LevelFailCount);

        p = Restarted();
        Trap_LaserGrid first = Play.Get<Trap_LaserGrid>("Trap_LaserGrid"), second = Play.Get<Trap_LaserGrid>("Trap_LaserGrid2");
        WaitUntil(() => second.IsActive && !first.IsActive);
        WaitUntil(() => first.IsActive && !second.IsActive);
        MoveTo(p, -12, 0);
        Assert.True(p.HasDied);
        Assert.Equal(2, CritterEscape.LevelFailCount);

        p = Restarted();
        Trap_TrapDoor pit = Play.Get<Trap_TrapDoor>("Trap_TrapDoor");
        MoveTo(p, -12, -12);
        MoveTo(p, -5, -13);
        Play.Run(1.5f);
        Assert.True(pit.IsOpen);
        Assert.False(p.HasDied);
        MoveTo(p, -12, -12);
        Assert.True(p.HasDied);
    }

    [Fact] // Traps kill enemies and rescued caged critters (counted as lost)
    public void Traps_KillEnemiesAndCagedCritters()
    {
        Play.Fresh();
        CEPlayer p = Play.Level(1, 9);
        Trap_Firepit fire = Play.Get<Trap_Firepit>("Trap_Firepit");
        NPC_WelkGuard guard = Play.Get<NPC_WelkGuard>("WELKGUARD");
        NPC_RescuedCritter critter = Play.Get<NPC_RescuedCritter>("CAGEDCRITTER");
        MoveTo(p, 18, -18);
        Play.Run(0.3f);
        Assert.True(critter.Rescued);
        Assert.Equal(1, CritterEscape.RescuedCritters);
        WaitUntil(() => fire.IsActive);
        int killed = CritterEscape.KOdEnemiesWithTraps;
        MoveTo(guard, 0, -12);
        MoveTo(critter, 0, -12);
        Assert.True(guard.HasDied);
        Assert.True(critter.HasDied);
        Assert.Equal(killed + 1, CritterEscape.KOdEnemiesWithTraps);
        Assert.Equal(1, CritterEscape.LostCritters);
        Assert.False(p.HasDied);
    }

    [Fact] // A floor switch flips its planes on every step onto it, counted once as a switch hit
    public void FloorSwitch_TogglesOnEachStep()
    {
        Play.Fresh();
        CEPlayer p = Play.Level(1, 9);
        Switch_LabFloor floor = Play.Get<Switch_LabFloor>("Switch_LabFloor");
        int hits = CritterEscape.SwitchesHit;
        Assert.True(floor.TogglePlaneOff.enabled);
        MoveTo(p, 6, 8);
        Assert.False(floor.TogglePlaneOff.enabled);
        Assert.True(floor.TogglePlaneOn.enabled);
        MoveTo(p, 6, 4);
        MoveTo(p, 6, 8);
        Assert.True(floor.TogglePlaneOff.enabled);
        Assert.False(floor.TogglePlaneOn.enabled);
        Assert.Equal(hits + 1, CritterEscape.SwitchesHit);
    }

    [Fact] // The spawner sends guards only while the player is near, two at most
    public void Spawner_SpawnsTwoGuardsNearThePlayer()
    {
        Play.Fresh();
        CEPlayer p = Play.Level(1, 9);
        REGame game = REGame.GetGameInstanceObject();
        Play.Run(2f);
        Assert.Equal(2, game.GetAllUnits("Team2").Count);
        MoveTo(p, -10, -30);
        Play.Run(4f);
        Assert.Equal(4, game.GetAllUnits("Team2").Count);
        Assert.NotNull(GameObject.Find("WelkGuard(Clone)"));
        Assert.False(p.HasDied);
    }

    [Fact] // The scientist raises the alarm, which sends the guard after the player from afar; it catches
    public void Scientist_RaisesAlarm_GuardChasesAndCatches()
    {
        Play.Fresh();
        CEPlayer p = Play.Level(1, 9);
        NPC_WelkGuard guard = Play.Get<NPC_WelkGuard>("WELKGUARD");
        MoveTo(p, -29, 29);
        Play.Run(0.5f);
        Assert.Empty(p.Assailants);
        MoveTo(p, 33, 33);
        Play.Run(0.3f);
        Assert.True(CritterEscape.Alarmed);
        Assert.Contains(guard, p.Assailants);
        MoveTo(p, -29, 29);
        Play.Run(0.3f);
        Assert.Contains(guard, p.Assailants);
        Play.Run(2f);
        Assert.True(p.HasDied);
        Assert.Equal(1, CritterEscape.LevelFailCount);
    }

    [Fact] // The time freeze item stops the guards (CtrlNPC) and the traps until it runs out
    public void TimeFreeze_StopsGuardsUntilItEnds()
    {
        Play.Fresh();
        CEPlayer p = Play.Level(1, 9);
        NPC_WelkGuard guard = Play.Get<NPC_WelkGuard>("WELKGUARD");
        Play.Click("Btn_Item5");
        MoveTo(p, -43, 43);
        Play.Run(3f);
        Assert.True(CtrlNPC.isDIsable);
        Assert.False(guard.enabled);
        Assert.False(Play.Get<BoxCollider>("Trap_Firepit").enabled);
        Assert.False(p.HasDied);
        Play.Run(8f);
        Assert.True(guard.enabled);
        Assert.True(p.HasDied);
    }

    [Fact] // Under the free map camera the player and the critters stand still (P_Ctrl, NewCtrlPlayer, CtrlPlyer)
    public void FreeCamera_StillsPlayerAndCritters()
    {
        Play.Fresh();
        CEPlayer p = Play.Level(1, 9);
        CharacterController critter = Play.Get<CharacterController>("CAGEDCRITTER");
        CtrlCam.instance.MinorCameraCtr();
        Play.Run(1.5f);
        Assert.False(p.animation.enabled);
        Assert.False(p.CC.enabled);
        Assert.False(critter.enabled);
        CtrlCam.sceletCamCtrlScrit = true;
        CtrlCam.instance.MinorCameraCtr();
        Play.Run(1.5f);
        Assert.True(p.animation.enabled);
        Assert.True(p.CC.enabled);
        Assert.True(critter.enabled);
        // The guard's helper removes its NPC, adds it back, and removes the new one again.
        CtrlNPC_WelkGuard helper = CtrlNPC_WelkGuard.Instance;
        helper.Destroy_NPCWelkScientist();
        Host.Step();
        helper.Add_NPCWelkScientist();
        Host.Step();
        helper.Destroy_NPCWelkScientist();
        Host.Step();
        Assert.True(helper.GetComponent<NPC_WelkGuard>() == null);
    }

    [Fact] // Rule (17): in super mode a held crystal lights the visible skin; the temporary hold lets go after 3 s
    public void CrystalHold_InSuperMode_UsesVisibleSkin_AndTemporaryHoldEnds()
    {
        Play.Fresh();
        xmGameData.rolesPlayerHave[1] = 5;
        xmGameData.rolesPlayerHave[3] = 7;
        CEPlayer p = Play.Level(1, 9);
        Play.Click("Btn_Item3");
        Assert.True(p.players[1].activeSelf && !p.players[3].activeSelf);
        float speed = p.Speed;
        GameObject held = new GameObject("Held");
        p.DoTriforceAnimTemp(held.transform);
        Host.Step();
        Assert.Equal(0f, p.Speed);
        Play.Run(3.2f);
        Assert.True(held == null);
        Assert.Equal(speed, p.Speed);
        p.DoTriforceAnim(new GameObject("Crystal").transform);
        Assert.True(p.crystalMats[1].enabled && !p.crystalMats[3].enabled);
        Assert.Empty(Host.Errors);
    }

    [Fact] // Captures count failures; the first two restart the level, the third offers a revive
    public void ThirdFailure_OffersRevive()
    {
        Play.Fresh();
        CEPlayer p = Play.Level(1, 9);
        for (int fail = 1; fail <= 3; fail++)
        {
            p = CritterEscape.Player;
            MoveTo(p, -43, 43);
            Play.Run(0.3f);
            Assert.True(p.HasDied);
            Assert.Equal(fail, CritterEscape.LevelFailCount);
            Play.Run(2.5f);
        }
        Assert.Same(p, CritterEscape.Player);
        Assert.True(Play.Visible("ReviveTip"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact] // Rule: a revive costs 20 crystals and undoes a splatter; with fewer crystals the crystal store opens
    public void Revive_CostsTwentyCrystals_OrOpensCrystalStore()
    {
        Play.Fresh();
        CEPlayer p = Play.Level(1, 9);
        xmGameData.currentCrystal = "25";
        CritterEscape.LevelFailCount = 2;
        p.SetSplattered();
        Play.Run(4f);
        Assert.False(p.materials[1].enabled);
        Play.Click("Btn_Revive");
        Assert.Equal("5", xmGameData.currentCrystal);
        Assert.False(p.HasDied);
        Assert.True(p.MightyMuckActive);
        Assert.True(p.materials[1].enabled);
        Assert.True(CEPlayer.splat1 == null);
        Play.Run(10.5f);
        Assert.False(p.MightyMuckActive);

        p.SetCaught();
        Play.Run(2.5f);
        Play.Click("Btn_Revive");
        Assert.True(p.HasDied);
        Assert.Equal("5", xmGameData.currentCrystal);
        Assert.True(Play.Visible("Store") && Play.Visible("StoreCrystals") && !Play.Visible("StoreItems"));
    }

    [Fact] // Rule: with character 6 in use the first hit only blinks; the next hit after the blink kills
    public void ExtraLife_FirstCaptureOnlyBlinks()
    {
        Play.Fresh();
        xmGameData.rolesPlayerHave[1] = 5;
        xmGameData.rolesPlayerHave[6] = 7;
        CEPlayer p = Play.Level(1, 9);
        MoveTo(p, -43, 43);
        Play.Run(3f);
        Assert.False(p.HasDied);
        Assert.Equal(0, CritterEscape.LevelFailCount);
        Play.Run(3f);
        Assert.True(p.HasDied);
        Assert.Equal(1, CritterEscape.LevelFailCount);
    }

    [Fact] // Rule: hazmat resists ooze, character 8 fire, super mode lasers; a disguise keeps the pit shut
    public void TrapImmunities()
    {
        Play.Fresh();
        xmGameData.rolesPlayerHave[1] = 5;
        xmGameData.rolesPlayerHave[5] = 7;
        CEPlayer p = Play.Level(1, 9);
        MoveTo(p, -12, -12);
        Play.Run(1.5f);
        Assert.True(Play.Get<Trap_TrapDoor>("Trap_TrapDoor").IsOpen);
        Assert.False(p.HasDied);

        xmGameData.rolesPlayerHave[5] = 5;
        xmGameData.rolesPlayerHave[8] = 7;
        p = Play.Level(1, 9);
        Trap_Firepit fire = Play.Get<Trap_Firepit>("Trap_Firepit");
        int burns = CritterEscape.KOdByFirePit;
        WaitUntil(() => fire.IsActive);
        MoveTo(p, 0, -12);
        Assert.Equal(burns + 1, CritterEscape.KOdByFirePit);
        Assert.False(p.HasDied);

        MoveTo(p, 0, -25);
        MoveTo(p, -12, -12);
        Play.Run(1.5f);
        Assert.False(Play.Get<Trap_TrapDoor>("Trap_TrapDoor").IsOpen);
        Play.Click("Btn_Item3");
        Trap_LaserGrid laser = Play.Get<Trap_LaserGrid>("Trap_LaserGrid");
        WaitUntil(() => laser.IsActive);
        MoveTo(p, -12, 0);
        Assert.False(p.HasDied);
    }

    [Fact] // Rule: a saved crystal is keyed per level and order, so a restart does not count it again but another level does
    public void CrystalKeys_PerLevel_SurviveRestart()
    {
        Play.Fresh();
        Play.Level(1, 9);
        Play.Hold(KeyCode.D, 0.5f);
        Assert.Equal("1", xmGameData.currentCrystal);
        Play.Click("Btn_Pause");
        Play.Click("Btn_Restart");
        Play.Run(1f);
        Assert.False(Play.Get<MeshRenderer>("Pickup_Flare_Plane").enabled);
        Play.Hold(KeyCode.D, 0.5f);
        Assert.Equal("1", xmGameData.currentCrystal);
        Assert.Null(GameObject.Find("Pickup_Taco"));
        Play.Level(1, 11);
        Play.Hold(KeyCode.D, 0.5f);
        Assert.Equal("2", xmGameData.currentCrystal);
        Assert.Equal(1, PlayerPrefs.GetInt("CL11C1"));
    }
}
