/*
 * Controls the player critter. Each AI tick turns drag, touch, keyboard or a drawn line path into
 * a destination, a SpeedMod and an animation state, and AdvanceTowardPoint then moves the
 * CharacterController toward that destination. Timed power-ups (dash, disguise, stealth, gas form,
 * giant size and a combined super form) run as coroutines started by name. They toggle shared
 * flags such as HulkMode, StealthMode, DisguiseMode, GaseousMode, BonusSpeed and AttackRange,
 * which movement, animation and footstep code all read. Every death path first bumps
 * HangengDeath_Count and then either flashes first or ends gameplay at once. A death then fails
 * the level or, from the third failure on, starts a revive flow that Relive pays for with
 * crystals.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class CEPlayer : CECharacter
{
	/// <summary>
	/// Holds the latest splat object spawned by SplatterSequence so that Relive can destroy it.
	/// Being static, it is shared by every instance.
	/// </summary>
	public static GameObject splat1;

	/// <summary>
	/// Set to 48 by a dash, 55 by ActivateMightyMuck, 0 during Relive's revive window and 16 after
	/// it. The end of a timed dash puts it back to 24.
	/// </summary>
	public float AttackRange = 24;
	
	/// <summary>
	/// Cleared when a destination is reached. While it is true, OnAITick skips its hard stop.
	/// </summary>
	private bool Focused = false;
	private bool ControlsDisabled = false;
	
	/// <summary>
	/// Giant-mode flag. The crystal powers set it, and HulkStop or the end of HulkRevertRoutine
	/// clears it. SetAnimation, FootstepsRoutine, HatOn and SwitchHats all read it.
	/// </summary>
	[HideInInspector] public bool HulkMode = false;
	[HideInInspector] public bool StealthMode = false;
	[HideInInspector] public bool DisguiseMode = false;
	[HideInInspector] public bool GaseousMode = false;
	
	public float BoostSpeed;
	/// <summary>
	/// Added to Speed for movement, animation playback rates and footstep timing. It is 13 during a
	/// dash and 17 in the super form.
	/// </summary>
	[HideInInspector] public float BonusSpeed = 0;
	
	private Color DefaultColor;
	private Color BaseColor;
	
	private Color GaseousColor;
	private Color GhostColor;
	/// <summary>
	/// DisguiseTimer compares this against 1.5. OnInitialized sets it to 5, and the crystal powers
	/// set it to 7 or 2.
	/// </summary>
	private float GhostTime;
	private float GhostTimeCurrent = 0;
	
	private GameObject CachedCritterModel;
	private GameObject CachedHulkModel;
    private GameObject CachedMightyMuckModel;
	private GameObject CachedTiantianModel;

	public Renderer[] CachedCritterRenderers;
	private Renderer[] CachedHulkRenderers;
	private Renderer[] CachedMightyMuckRenderers;

	private GameObject GaseousParticle;
	
	private GameObject StealthPrints;
	private TrailRenderer DashTrail;

	public Transform TriforceBone;
	
	public GameObject pHulkHit;
	public GameObject pGaseous;
	public GameObject pZap;
	public Transform ZapBone;
	
	public AudioClip sFootstep1;
	public AudioClip sFootstep2;
	public AudioClip sFootstep3;
	public AudioClip sFootstep4;
	public AudioClip sFootstep5;
	
	public AudioClip sHulkStep1;
	public AudioClip sHulkStep2;
	
	public AudioClip sDeath;
	public AudioClip sBurned;
	public AudioClip sSliced;
	public AudioClip sSmashed;
	public AudioClip sSink;
	
	/// <summary>
	/// Flips on every giant footstep so that the two giant step sounds take turns.
	/// </summary>
	private bool isHulkStep1;
	
	/// <summary>
	/// SetAnimation reads these flags in the order melted, burned, sliced to pick the death clip.
	/// Relive clears all three.
	/// </summary>
	private bool WasBurned = false;
	private bool WasMelted = false;
	private bool WasSliced = false;
	
	/// <summary>
	/// Set by the ActivateInfini methods or by ActivateMightyMuck. While one is set, the matching
	/// timed Activate call returns without doing anything.
	/// </summary>
	private bool InfiniLightningActive = false;
	private bool InfiniWelkUniformActive = false;
	private bool InfiniGhostActive = false;
	private bool InfiniHulkActive = false;
	/// <summary>
	/// Super-form flag, also raised during Relive's 10 s revive window. It ends FootstepsRoutine's
	/// loop, blocks the timed dash, the timed disguise and the full crystal power, and switches
	/// SetAnimation to the super clips.
	/// </summary>
	public bool MightyMuckActive = false;
	public GameObject MeltingCritterPrefab;
	public GameObject SlicedCritterPrefab;
	public GameObject CritterSplatPrefab;

	public Renderer WelkHat;
	public GameObject Helmet;
	public Renderer[] HelmetRenderers;
	
	/// <summary>
	/// SetWantsToGrab raises this only while no grab is running.
	/// </summary>
	[HideInInspector] public bool WantsToGrab = false;
	/// <summary>
	/// True for 0.6 s inside GrabTimer. While it is true, SetAnimation skips its last block, which
	/// holds the death, idle and run clips for ordinary play.
	/// </summary>
	private bool IsGrabbing = false;
	/// <summary>
	/// Set by the triforce animations. While it is true, SetAnimation does nothing, so no other
	/// clip replaces the friforce pose.
	/// </summary>
	private bool IsFrozen = false;
	
	/// <summary>
	/// Stays false until the first input that moves the player. Until then OnEnterFrame restarts
	/// the level clock every frame.
	/// </summary>
	private bool hasMoved = false;
	/// <summary>
	/// Sum of the requested step lengths in free movement. OnDestroyed reports its square root.
	/// </summary>
	private float DistanceTraveled = 0;
	
	/// <summary>
	/// True while a dash runs, so a new ActivateLightning stops the running Lightning coroutine
	/// before starting another.
	/// </summary>
	private bool Speeding = false;
	/// <summary>
	/// Counts consecutive AI ticks on which IsIdle is true.
	/// </summary>
	private int IdleCounter = 0;
	
	private Shader UnlitShader;
	private Shader UnlitAlphaShader;
	
	public Renderer PrimaryCritterRenderer;
	public Material BaseCritterMaterial;
	
	public int CurrentLinePathIndex = 0;
	/// <summary>
	/// Set once the player heads for the single remaining node of the drawn path, so that node is
	/// targeted only once and then removed.
	/// </summary>
	public bool OnLastNode = false;



    public GameObject currentPlayer;
	/// <summary>
	/// Index into players, materials and crystalMats for the active skin.
	/// </summary>
	private int currentPlayerId;
    /// <summary>
    /// Skin objects indexed by id. SelectPlayer toggles the entries from index 1 up and leaves
    /// index 0 as it is.
    /// </summary>
    public GameObject[] players;
	public SkinnedMeshRenderer[] materials;
	public SkinnedMeshRenderer[] crystalMats;

	public SkinnedMeshRenderer pifengMat;

	/// <summary>
	/// Hit counter for the death sequences. Each hit adds one, DontDie_GhostTimer sets it to 1000
	/// when it ends, and a death that goes through sets it to -1.
	/// </summary>
	public int HangengDeath_Count;
	public int HangengDeath_Count2;
	public int HangengDeath_Count3;
	/// <summary>
	/// True during Relive's revive window. It makes SetAnimation's super branch use the ordinary
	/// idle and run clips.
	/// </summary>
	private bool ReviveAni;
	/// <summary>
	/// Set by Relive. On the longer-duration stealth path it shortens the next stealth wait to 10
	/// s, and Ghost clears it afterwards.
	/// </summary>
	private bool DaDongRtime;
	/// <summary>
	/// When false, the next ghost activation skips the stealth effect and the ghost tint and sets
	/// this back to true.
	/// </summary>
	private bool GhostPlay = true;

	private bool FirstHatLoad = true;

	private static Dictionary<string, int> mw;
	
	public override void OnInitialized()
	{
		base.OnInitialized();
		ObeysAnimationStates = false;
		// Registers this instance globally. Relive sets MightyMuckActive through this same
		// reference.
		CritterEscape.Player = this;
		UnlitShader = Shader.Find("Kiz/UnlitColoredTexture");
		UnlitAlphaShader = Shader.Find("Kiz/Simple_UnlitColoredTexture_Trans");
		DistanceTraveled = 0;
		SetFaction("Team1");
		ActivateAI(0.03f);
		// Must run before ActivateHat at the end, because SelectPlayer overwrites
		// CritterEscape.ActiveHat for ids 2 to 5.
		SelectPlayer(xmGameData.selectPlayerId);
		pifengMat.enabled = false;
		// Starts at 1, like the loop in SelectPlayer, so crystalMats[0] keeps its state.
		for (int i = 1; i < crystalMats.Length; i++)
		{
			crystalMats[i].enabled = false;
		}
		SetAnimation(AnimationStates.IDLE);
		IgnoreSleepTimer = true;
		HatOff();
		DefaultColor = Color.white;
        BaseColor = Color.white;
        GaseousColor = new Color(0.455f, 0.673f, 0.098f, 1f);
		// Its alpha of 0.15 sends it through the transparent shader and the _MyColor property in
		// SetMaterialColor.
		GhostColor = new Color(5f, 5f, 5f, 0.15f);
		GhostTime = 5;
		CritterEscape.ContinueMoving = false;
		if (CritterEscape.ControlScheme != CritterEscape.ControlSchemes.PathDrawing)
		{
			// The camera follows the player in every scheme except path drawing.
			Camera.mainCamera.GetComponent<CameraController>().SetTarget(CachedTransform);
		}
		if (CritterEscape.CurrentChapter == 6 && Helmet != null)
		{
			DisableRenderers(HelmetRenderers);
		}
		// Started by name. It runs until its loop condition fails, and CountRevivetime starts it
		// again after the revive window.
		StartCoroutine("FootstepsRoutine");
		
		ActivateHat(CritterEscape.ActiveHat);
	}
	
	/// <summary>
	/// Switches the visible skin and applies that skin's perks. Id 4 forces the "Winged" hat and
	/// adds 4 to Speed. Leaving id 4 while that hat is still set takes the 4 back off and clears
	/// the hat, as DeactivateHat("Winged") takes the 4 off.
	/// </summary>
	public void SelectPlayer(int id)
    {
	   	if (id == 4 && CritterEscape.ActiveHat != "Winged")
		{
			CritterEscape.ActiveHat = "Winged";
			Speed += 4;	
		}
		else if (id != 4 && CritterEscape.ActiveHat == "Winged")
		{
			CritterEscape.ActiveHat = string.Empty;
			Speed -= 4;
		}
		
		// Ids 2, 3 and 5 overwrite the hat after the Winged check above has run. Switching from id
		// 4 to one of them has therefore already taken the 4 speed back off.
		if (id == 2)
		{
			CritterEscape.ActiveHat = "Ninja";
			CritterEscape.EnemyViewMod = 0.8f;
		}
		else { CritterEscape.EnemyViewMod = 1; }
		
		if (id == 3)
		{
			CritterEscape.ActiveHat = "Nerd";
		}
		
		if (id == 5)
		{
			CritterEscape.ActiveHat = "Hazmat";
		}


		// The selected entry is used without a null check; only the other entries are null-checked
		// in the loop.
		currentPlayer = players[id];
		currentPlayerId = id;
		for (int i = 1; i < players.Length; i++)
		{

			if (id == i)
			{
				// A selected skin that is already active is left alone, crystal material included.
				if (!players[i].activeSelf) 
				{
					players[i].SetActive(true);
					crystalMats[i].enabled = false;
				}
			}
			else if (players[i]!= null)
			{
				players[i].SetActive(false);
				crystalMats[i].enabled = false;
			}
		}
	}

	public override void OnWaypointReached()
	{
		base.OnWaypointReached();
	}
	
	public override void OnDestinationReached()
	{
		base.OnDestinationReached();
		Focused = false;
	}
	
	/// <summary>
	/// Runs each AI tick. It prunes assailants, cancels alarms under stealth, detects idling, and
	/// then turns the current control scheme's input into a destination, a SpeedMod and an
	/// animation.
	/// </summary>
	public override void OnAITick()
	{
		base.OnAITick();
		// Stealth or disguise drops every assailant on every tick.
		if (StealthMode || DisguiseMode)
		{
			Assailants.Clear();
		}
		else
		{
			// Clear out any assailants that have been destroyed.
			List<CECharacter> RemoveList = new List<CECharacter>();
			// Destroyed Unity objects compare equal to null. They are collected first because
			// removing items from a list inside its own foreach throws InvalidOperationException.
			foreach (CECharacter Assailant in Assailants)
			{
				if (Assailant == null)
				{
					RemoveList.Add(Assailant);
				}
			}
			foreach (CECharacter Assailant in RemoveList)
			{
				Assailants.Remove(Assailant);
			}
		}
		
		if (StealthMode && CritterEscape.Alarmed == true) 
		{
			// The pre-increment stores the new total before it is reported.
			AchievementsManager.CheckForAchievement("AlarmsCanceledByPickups", ++CritterEscape.AlarmsCanceledByPickups);
			CritterEscape.Alarmed = false;
		}
		
		if (IsIdle)
		{
			IdleCounter++;
			// Example: on the sixth idle tick in a row the counter reaches 6 and AtDestination is
			// forced true, which the path-following code below then reads.
			if (IdleCounter > 5)
			{
				AtDestination = true;
			}
		}
		else
		{
			IdleCounter = 0;
		}
		
		// Input is ignored while gameplay is off or Encumbered returns true, and in that case no
		// hard stop is applied either.
		if (CritterEscape.GameplayActive == true && Encumbered() == false)
		{
			// Stays true unless an input branch starts movement; the check at the end of the
			// method then stops the player.
			bool HardStop = true;
			
			if (CritterEscape.ControlScheme == CritterEscape.ControlSchemes.PathDrawing)
			{

				if(SelectController.ControlSelectionActive == true)
				{
					// Returning here also skips the hard stop, so the player keeps its current
					// destination while control selection is active.
					return;
				}
				// While a line is still being drawn, HardStop stays true and the player is stopped
				// at the end of the tick.
				if (CritterEscape.ActiveLineDrawer.isDrawing == false)
				{
					if (AtDestination)
					{
						
						
						
						// With a single node left, the player heads for it once and OnLastNode
						// marks it so that it is not issued again.
						if (CritterEscape.ActiveLineDrawer.Path.Count == 1 && OnLastNode == false)
						{
							OnLastNode = true;
							
							SetDestination(CritterEscape.ActiveLineDrawer.Path[0]);
						}
						else
						{
							// Favor skipping nodes for superior movement.
							while (AtDestination && CritterEscape.ActiveLineDrawer.Path.Count > 1)
							{
								// Each pass targets the next node and drops the node just reached
								// from the front. It ends once AtDestination turns false or only
								// one node remains.
								SetDestination(CritterEscape.ActiveLineDrawer.Path[1]);
								CritterEscape.ActiveLineDrawer.Path.RemoveAt(0);
							}
						}
					}
					
					// Always update the nodes so we can see exactly how far we plan to go.
					CritterEscape.ActiveLineDrawer.UpdateCritterPath();
					
					if (AtDestination == false)
					{
						// The first real movement starts the challenge time mode once, guarded by
						// isStimeModeStart.
						if(!xmCurrentChallange.isStimeModeStart)
						{
							xmCurrentChallange.instance.StartTimeMode();
						}
						HardStop = false;
						SpeedMod = 1;
						hasMoved = true;
						SetAnimation(AnimationStates.RUN);
					}
					else if (OnLastNode)
					{
						// Hide the last node.
						if (CritterEscape.ActiveLineDrawer.Path.Count > 0)
						{
							CritterEscape.ActiveLineDrawer.Path.RemoveAt(0);
						}
						CritterEscape.ActiveLineDrawer.CamTarget.renderer.enabled = false;
					}
				}
			}
			
			else if (Input.GetMouseButton(0) || CritterEscape.ContinueMoving)
			{
				HardStop = false;
				hasMoved = true;
				
				if(!xmCurrentChallange.isStimeModeStart)
				{
					xmCurrentChallange.instance.StartTimeMode();
				}
				PathingEnabled = false;
				
				Vector3 TouchVector = new Vector3();
				// The drag offset from the focus point is scaled per axis by InverseResolution,
				// and screen y maps to world z with its sign flipped.
				TouchVector.x = (CritterEscape.DTouch.x - CritterEscape.DFocus.x) * CritterEscape.InverseResolution.x;
				TouchVector.z = ((CritterEscape.DTouch.y - CritterEscape.DFocus.y) * CritterEscape.InverseResolution.y) * -1;
				TouchVector.y = 0;
				
				// Dead zone: with both components under 0.0125 the player stands still. An offset
				// of (0.01, -0.005), for example, stops it.
				if (Mathf.Abs(TouchVector.x) < 0.0125f && Mathf.Abs(TouchVector.z) < 0.0125f)
				{
					SpeedMod = 0;
					HardStop = true;
					SetDestination(CachedTransform.position);
					SetAnimation(AnimationStates.IDLE);
				}
				else
				{
					if (CritterEscape.ContinueMoving)
					{
						// ContinueMoving snaps the direction to the dominant axis: (0.8, 0.6)
						// becomes (1, 0) and (-0.3, 0.95) becomes (0, 1). A tie such as (0.707,
						// 0.707) goes to the z axis, and a vector already lying on an axis matches
						// no branch and is kept.
						TouchVector = TouchVector.normalized;
						
						if (TouchVector.x > 0 && TouchVector.z > 0)
						{
							if (TouchVector.x > TouchVector.z)
							{
								TouchVector.x = 1;
								TouchVector.z = 0;
							}
							else
							{
								TouchVector.x = 0;
								TouchVector.z = 1;
							}
						}
						else if (TouchVector.x < 0 && TouchVector.z < 0)
						{
							if (TouchVector.x < TouchVector.z)
							{
								TouchVector.x = -1;
								TouchVector.z = 0;
							}
							else
							{
								TouchVector.x = 0;
								TouchVector.z = -1;
							}
						}
						else if (TouchVector.x > 0 && TouchVector.z < 0)
						{
							if (TouchVector.x > Mathf.Abs(TouchVector.z))
							{
								TouchVector.x = 1;
								TouchVector.z = 0;
							}
							else
							{
								TouchVector.x = 0;
								TouchVector.z = -1;
							}
						}
						else if (TouchVector.x < 0 && TouchVector.z > 0)
						{
							if (Mathf.Abs(TouchVector.x) > TouchVector.z)
							{
								TouchVector.x = -1;
								TouchVector.z = 0;
							}
							else
							{
								TouchVector.x = 0;
								TouchVector.z = 1;
							}
						}
						
						SpeedMod = 1;
						// The target lies 1000 units away, so the player does not reach it before
						// the next tick sets a new one. AdvanceTowardPoint normalizes the
						// direction, so this distance does not change the speed.
						SetDestination(CachedTransform.position + (TouchVector * 1000));
					}
					else
					{
						// Without ContinueMoving, the drag strength DMagnitude scales the speed
						// and the direction keeps its analog angle.
						SpeedMod = CritterEscape.DMagnitude;
						SetDestination(CachedTransform.position + (TouchVector * 1000));
					}
					
					SetAnimation(AnimationStates.RUN);
				}
			}
			else
			{
				// SpeedMod is reset even when no key is down; the hard stop below then sets it to
				// 0 again.
				SpeedMod = 1;
				if(Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.D) || 
					Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow))
				{
					HardStop = false;
					hasMoved = true;
					
					PathingEnabled = false;	
					
					Vector3 TouchVector = new Vector3();
					
					// Within each key set W beats S and A beats D, but WASD and the arrows add up,
					// so W with Up gives z = 2. The target distance changes with that, but the
					// speed does not, since the direction is normalized later.
					if (Input.GetKey(KeyCode.W))
					{
						TouchVector.z += 1;
					}
					else if (Input.GetKey(KeyCode.S))
					{
						TouchVector.z -= 1;
					}
					if (Input.GetKey(KeyCode.A))
					{
						TouchVector.x -= 1;
					}
					else if (Input.GetKey(KeyCode.D))
					{
						TouchVector.x += 1;
					}

					if (Input.GetKey(KeyCode.UpArrow))
					{
						TouchVector.z += 1;
					}
					else if (Input.GetKey(KeyCode.DownArrow))
					{
						TouchVector.z -= 1;
					}
					if (Input.GetKey(KeyCode.LeftArrow))
					{
						TouchVector.x -= 1;
					}
					else if (Input.GetKey(KeyCode.RightArrow))
					{
						TouchVector.x += 1;
					}
					
					SetDestination(CachedTransform.position + (TouchVector * 100));
					
					SetAnimation(AnimationStates.RUN);
				}
			}
			
			// With no moving input this tick, the player is pinned to its position with the idle
			// clip, unless Focused is set.
			if (HardStop && Focused == false)
			{
				SpeedMod = 0;
				SetDestination(CachedTransform.position);
				SetAnimation(AnimationStates.IDLE);
			}
		}
	}
	
	public override void OnStatModified(string theStat, float byAmount)
	{
		base.OnStatModified(theStat, byAmount);
	}
	
	public override void OnDestroyed()
	{
		base.OnDestroyed();
		
		if (StealthPrints != null)
		{
			Destroy(StealthPrints);
		}
		
        // Reports the square root of the accumulated distance.
        CritterEscape.TrackEvent("Total Distance Traveled", Mathf.Sqrt(DistanceTraveled), true);


    }
	
	public override void Die()
	{
		// Generic deaths go through the capture sequence.
		SetCaught();
	}
	
	public void SetCaught()
	{
		// HasDied blocks new sequences only once a death has gone through; hits before that each
		// start their own coroutine.
		if (HasDied == false)
		{
			StartCoroutine(CaptureSequence());
		}
	}
	
	public void SetCaught(Transform caughtBy)
	{
		if (HasDied == false)
		{
			// Turns toward the catcher before the sequence starts.
			FacePoint(caughtBy.position);
			StartCoroutine(CaptureSequence());
		}
	}
	
	IEnumerator CaptureSequence()
	{
		// The shared death pattern: bump the counter, then flash first when
		// xmGameData.rolesPlayerHave[6] equals 7, or die at once otherwise. Trace on the flash
		// path: the first hit takes 0 to 1 and starts DontDie_GhostTimer. Hits during the 4.95 s
		// flash give 2, 3 and so on and do nothing else. The timer then sets 1000, and the next
		// hit makes 1001 and dies.
		HangengDeath_Count++;
		if (xmGameData.rolesPlayerHave[6] == 7)
		{
			if (HangengDeath_Count == 1)
			{
				StartCoroutine("DontDie_GhostTimer");
			}
			if (HangengDeath_Count >= 1000)
			{
				// Because of -1, a hit on this path after Relive counts only to 0. The flash
				// therefore starts on the second hit after a revive.
				HangengDeath_Count = -1;
				// StopCoroutine by name only stops coroutines that xmGameUI.instance started with
				// the string form.
				xmGameUI.instance.StopCoroutine("Delayed");
				CtrlNPC.Instance.EnableNPCs();
				CritterEscape.GameplayActive = false;
				HasDied = true;
				Time.timeScale = 1;
				// Leaves giant mode at once, without the shrink animation.
				HulkStop();
				Speed = 0;
				SetAnimation(AnimationStates.DEATH);
				CritterEscape.PlaySound(sDeath, Vector3.zero);
				CritterEscape.LevelFailCount++;
				// From the third failure on, the HUD is shown and the revive flow starts 2 s
				// later. Below three failures the level fails right away.
				if (CritterEscape.LevelFailCount >= 3)
				{
					CritterEscape.isDisplaySuperMsg = true;
					xmGameUI.instance.gameUIPanel[(int)xmGameUI.GameUIType.HUD].IsVisible = true;
					yield return new WaitForSeconds(2f);
					Tutorial11SceneCtrl.instance.StartCoroutine("RevivePlay");
				}
				else
				{
					CritterEscape.LevelFailed();
				}
			}
		}
		else
		{
			// Without that role value, the first hit kills the player.
			HangengDeath_Count = -1;
			xmGameUI.instance.StopCoroutine("Delayed");
			CtrlNPC.Instance.EnableNPCs();
			CritterEscape.GameplayActive = false;
			HasDied = true;
			Time.timeScale = 1;
			HulkStop();
			Speed = 0;
			SetAnimation(AnimationStates.DEATH);
			CritterEscape.PlaySound(sDeath, Vector3.zero);
			CritterEscape.LevelFailCount++;
			if (CritterEscape.LevelFailCount >= 3)
			{
				CritterEscape.isDisplaySuperMsg = true;
				xmGameUI.instance.gameUIPanel[(int)xmGameUI.GameUIType.HUD].IsVisible = true;
				yield return new WaitForSeconds(2f);
				Tutorial11SceneCtrl.instance.StartCoroutine("RevivePlay");
			}
			else
			{
				CritterEscape.LevelFailed();
			}
		}
	}

	/// <summary>
	/// Spends 20 crystals to resume play after a death, and opens the purchase flow when there are
	/// fewer. currentCrystal is stored as text, so it is parsed here and written back as text;
	/// int.Parse throws FormatException on text that is not a whole number.
	/// </summary>
	public void Relive() {
		if(int.Parse(xmGameData.currentCrystal)>=20)
		{
			xmGameData.currentCrystal = (int.Parse(xmGameData.currentCrystal) - 20).ToString();
			xmGameData.SaveLevelData();
			CritterEscape.GameplayActive = true;
			HasDied = false;
			// Clears the death-kind flags so that the next death picks its clip afresh.
			WasBurned = WasMelted = WasSliced = false;
			SetMaterialColor(BaseColor);
			Speed = 17;
		
			xmGameData.gameItem2Num ++;
			// Shortens the next stealth wait and makes the next ghost activation skip its tint;
			// see DaDongRtime and GhostPlay.
			DaDongRtime = true;
			GhostPlay = false;
			xmGameUI.instance.BuyItem1();

			// Reuses the super-form flag for the 10 s revive window. It blocks the timed powers
			// and ends FootstepsRoutine, and together with ReviveAni it keeps the ordinary idle
			// and run clips.
			CritterEscape.Player.MightyMuckActive = true;
			ReviveAni = true;
			// Zero during the revive window; CountRevivetime sets it to 16.
			AttackRange = 0;
			// Undoes SplatterSequence by showing the same skin index again and destroying the
			// splat it spawned.
			if (isHasSplatter)
			{
				isHasSplatter = false;	
				materials[currentPlayerId].enabled = true;
				Destroy(splat1);
			}
		StartCoroutine("CountRevivetime");
		}
		else
		{
			StorePlayEvent.instance.ReviveTobuy();
		}

	}

	/// <summary>
	/// Ends the revive window after 10 s and restarts the footstep loop, which exited while
	/// MightyMuckActive was true.
	/// </summary>
	IEnumerator CountRevivetime()
	{
		yield return new WaitForSeconds(10);
		CritterEscape.Player.MightyMuckActive = false;
		ReviveAni = false;
		AttackRange = 16;
		StartCoroutine("FootstepsRoutine");
	}

	/// <summary>
	/// Switches between the base tint and the ghost tint 33 times at 0.15 s intervals (4.95 s in
	/// all) and ends on the base colour. It then sets HangengDeath_Count to 1000, so the next hit
	/// in a death sequence passes the threshold.
	/// </summary>
	IEnumerator DontDie_GhostTimer()
	{
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);


		HangengDeath_Count = 1000;
	}

	/// <summary>
	/// The same 4.95 s flash as DontDie_GhostTimer, but it marks HangengDeath_Count2 when done.
	/// </summary>
	IEnumerator DontDie_GhostTimer2()
	{
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);


		HangengDeath_Count2 = 1000;
	}
	/// <summary>
	/// The same 4.95 s flash as DontDie_GhostTimer, but it marks HangengDeath_Count3 when done.
	/// </summary>
	IEnumerator DontDie_GhostTimer3()
	{
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.15f);
		SetMaterialColor(BaseColor);


		HangengDeath_Count3 = 1000;
	}

	public void SetBurned()
	{
		if (HasDied == false)
		{
			StartCoroutine(BurnSequence());
		}
	}
	
	/// <summary>
	/// Uses the same counter logic as CaptureSequence. A burned death also greys the skin, plays
	/// the burn sound and leads SetAnimation to the burned clip.
	/// </summary>
	IEnumerator BurnSequence()
	{
		HangengDeath_Count++;
		if (xmGameData.rolesPlayerHave[6] == 7)
		{
			
		
			if(HangengDeath_Count==1)
			{
				StartCoroutine("DontDie_GhostTimer");
			}
		
			if (HangengDeath_Count >= 1000)
			{

				HangengDeath_Count = -1;
				xmGameUI.instance.StopCoroutine("Delayed");
				CritterEscape.GameplayActive = false;
				HulkStop();
				HasDied = true;
				Time.timeScale = 1;
				Speed = 0;
				// Must be set before SetAnimation(DEATH), which reads it to choose the clip.
				WasBurned = true;
				// Alpha 1 keeps the opaque shader in SetMaterialColor.
				SetMaterialColor(new Color(0.2f, 0.2f, 0.2f, 1f));
				SetAnimation(AnimationStates.DEATH);
				CritterEscape.PlaySound(sBurned, Vector3.zero);
				CritterEscape.LevelFailCount++;
				if (CritterEscape.LevelFailCount >= 3)
				{
					CritterEscape.isDisplaySuperMsg = true;
					xmGameUI.instance.gameUIPanel[(int)xmGameUI.GameUIType.HUD].IsVisible = true;
					yield return new WaitForSeconds(2f);
					Tutorial11SceneCtrl.instance.StartCoroutine("RevivePlay");
				}
				else
				{
					CritterEscape.LevelFailed();
				}
			
			}
		}
		else
		{
			HangengDeath_Count = -1;
			xmGameUI.instance.StopCoroutine("Delayed");
			CritterEscape.GameplayActive = false;
			HulkStop();
			HasDied = true;
			Time.timeScale = 1;
			Speed = 0;
			WasBurned = true;
			SetMaterialColor(new Color(0.2f, 0.2f, 0.2f, 1f));
			SetAnimation(AnimationStates.DEATH);
			CritterEscape.PlaySound(sBurned, Vector3.zero);
			CritterEscape.LevelFailCount++;
			if (CritterEscape.LevelFailCount >= 3)
			{
				CritterEscape.isDisplaySuperMsg = true;
				xmGameUI.instance.gameUIPanel[(int)xmGameUI.GameUIType.HUD].IsVisible = true;
				yield return new WaitForSeconds(2f);
				Tutorial11SceneCtrl.instance.StartCoroutine("RevivePlay");

			}
			else
			{
				CritterEscape.LevelFailed();
			}
		}
	}
	
	public void SetMelted()
	{
		if (HasDied == false)
		{
			StartCoroutine(MeltSequence());
		}
	}
	
	/// <summary>
	/// Uses the same counter logic as CaptureSequence. A melt keeps the skin colour and plays the
	/// sink sound.
	/// </summary>
	IEnumerator MeltSequence()
	{
		HangengDeath_Count++;
		if (xmGameData.rolesPlayerHave[6] == 7)
		{
			if (HangengDeath_Count == 1)
			{
				StartCoroutine("DontDie_GhostTimer");
			}
			if (HangengDeath_Count >= 1000)
			{
				HangengDeath_Count = -1;
				xmGameUI.instance.StopCoroutine("Delayed");
				CritterEscape.GameplayActive = false;
				HulkStop();
				HasDied = true;
				Time.timeScale = 1;
				Speed = 0;
				// Set before SetAnimation(DEATH) so the sink clip is chosen; the melted flag is
				// checked before the burned and sliced flags.
				WasMelted = true;
				SetAnimation(AnimationStates.DEATH);
				CritterEscape.PlaySound(sSink, Vector3.zero);
				CritterEscape.LevelFailCount++;
				if (CritterEscape.LevelFailCount >= 3)
				{
					CritterEscape.isDisplaySuperMsg = true;
					xmGameUI.instance.gameUIPanel[(int)xmGameUI.GameUIType.HUD].IsVisible = true;
					yield return new WaitForSeconds(2f);
					Tutorial11SceneCtrl.instance.StartCoroutine("RevivePlay");
				}
				else
				{
					CritterEscape.LevelFailed();
				}
			}
		}
		else
		{
			HangengDeath_Count = -1;
			xmGameUI.instance.StopCoroutine("Delayed");
			CritterEscape.GameplayActive = false;
			HulkStop();
			HasDied = true;
			Time.timeScale = 1;
			Speed = 0;
			WasMelted = true;
			SetAnimation(AnimationStates.DEATH);
			CritterEscape.PlaySound(sSink, Vector3.zero);
			CritterEscape.LevelFailCount++;
			if (CritterEscape.LevelFailCount >= 3)
			{
				CritterEscape.isDisplaySuperMsg = true;
				xmGameUI.instance.gameUIPanel[(int)xmGameUI.GameUIType.HUD].IsVisible = true;
				yield return new WaitForSeconds(2f);
				Tutorial11SceneCtrl.instance.StartCoroutine("RevivePlay");
			}
			else
			{
				CritterEscape.LevelFailed();
			}
		}
	}
	
	public void SetSliced()
	{
		if (HasDied == false)
		{
			StartCoroutine(SliceSequence());
		}
	}
	
	/// <summary>
	/// Uses the same counter logic as CaptureSequence. A sliced death greys the skin, and
	/// SetAnimation plays the zapped clip for it.
	/// </summary>
	IEnumerator SliceSequence()
	{
		HangengDeath_Count++;
		if (xmGameData.rolesPlayerHave[6] == 7)
		{
			if (HangengDeath_Count == 1)
			{
				StartCoroutine("DontDie_GhostTimer");
			}
			if (HangengDeath_Count >= 1000)
			{
				HangengDeath_Count = -1;
				xmGameUI.instance.StopCoroutine("Delayed");
				CritterEscape.GameplayActive = false;
				HulkStop();
				HasDied = true;
				Time.timeScale = 1;
				Speed = 0;
				// Set before SetAnimation(DEATH), where it is checked after the melted and burned
				// flags.
				WasSliced = true;
				SetMaterialColor(new Color(0.2f, 0.2f, 0.2f, 1f));
				SetAnimation(AnimationStates.DEATH);
				CritterEscape.PlaySound(sSliced, Vector3.zero);
				CritterEscape.LevelFailCount++;
				if (CritterEscape.LevelFailCount >= 3)
				{
					CritterEscape.isDisplaySuperMsg = true;
					xmGameUI.instance.gameUIPanel[(int)xmGameUI.GameUIType.HUD].IsVisible = true;
					yield return new WaitForSeconds(2f);
					Tutorial11SceneCtrl.instance.StartCoroutine("RevivePlay");
				}
				else
				{
					CritterEscape.LevelFailed();
				}
			}
		}
		else
		{
			HangengDeath_Count = -1;
			xmGameUI.instance.StopCoroutine("Delayed");
			CritterEscape.GameplayActive = false;
			HulkStop();
			HasDied = true;
			Time.timeScale = 1;
			Speed = 0;
			WasSliced = true;
			SetMaterialColor(new Color(0.2f, 0.2f, 0.2f, 1f));
			SetAnimation(AnimationStates.DEATH);
			CritterEscape.PlaySound(sSliced, Vector3.zero);
			CritterEscape.LevelFailCount++;
			if (CritterEscape.LevelFailCount >= 3)
			{
				CritterEscape.isDisplaySuperMsg = true;
				xmGameUI.instance.gameUIPanel[(int)xmGameUI.GameUIType.HUD].IsVisible = true;
				yield return new WaitForSeconds(2f);
				Tutorial11SceneCtrl.instance.StartCoroutine("RevivePlay");
			}
			else
			{
				CritterEscape.LevelFailed();
			}
		}
	}
	
	public void SetSplattered()
	{
		if (HasDied == false)
		{
			StartCoroutine(SplatterSequence());
		}
	}
	
	/// <summary>
	/// Static marker that Relive reads to undo the splat. SplatterSequence sets it on every call,
	/// including hits that only start the flash.
	/// </summary>
	public static bool isHasSplatter = false;
	/// <summary>
	/// Uses the same counter logic as CaptureSequence. Instead of a death animation, the active
	/// skin's renderer is hidden, a splat is spawned, and the failure is counted after a 1.5 s
	/// pause.
	/// </summary>
	IEnumerator SplatterSequence()
	{
		HangengDeath_Count++;
		isHasSplatter = true;
		if (xmGameData.rolesPlayerHave[6] == 7)
		{
			if (HangengDeath_Count == 1)
			{
				StartCoroutine("DontDie_GhostTimer");
			}
			if (HangengDeath_Count >= 1000)
			{	
				HangengDeath_Count = -1;
				xmGameUI.instance.StopCoroutine("Delayed");
				CritterEscape.GameplayActive = false;
				HulkStop();
				HasDied = true;
				Time.timeScale = 1;
				Speed = 0;
				// Only the current skin's renderer is hidden, and Relive re-enables the same
				// index.
				materials[currentPlayerId].enabled = false;
				GameObject splat = Instantiate(CritterSplatPrefab) as GameObject;
				// Kept in the static field so that Relive can destroy it.
				splat1 = splat;
				// The splat sits 0.3 above the player and is parented so it moves with the
				// transform.
				splat.transform.position = CachedTransform.position + new Vector3(0, 0.3f, 0);
				splat.transform.parent = CachedTransform;
				CritterEscape.PlaySound(sSmashed, Vector3.zero);
				yield return new WaitForSeconds(1.5f);
				CritterEscape.LevelFailCount++;
				if (CritterEscape.LevelFailCount >= 3)
				{
					CritterEscape.isDisplaySuperMsg = true;
					xmGameUI.instance.gameUIPanel[(int)xmGameUI.GameUIType.HUD].IsVisible = true;
					yield return new WaitForSeconds(2f);
					Tutorial11SceneCtrl.instance.StartCoroutine("RevivePlay");
				}
				else
				{
					CritterEscape.LevelFailed();
				}
			}
		}
		else
		{
			HangengDeath_Count = -1;
			xmGameUI.instance.StopCoroutine("Delayed");
			CritterEscape.GameplayActive = false;
			HulkStop();
			HasDied = true;
			Time.timeScale = 1;
			Speed = 0;
			materials[currentPlayerId].enabled = false;
			GameObject splat = Instantiate(CritterSplatPrefab) as GameObject;
			splat1 = splat;
			splat.transform.position = CachedTransform.position + new Vector3(0, 0.3f, 0);
			splat.transform.parent = CachedTransform;
			CritterEscape.PlaySound(sSmashed, Vector3.zero);
			yield return new WaitForSeconds(1.5f);
			CritterEscape.LevelFailCount++;
			if (CritterEscape.LevelFailCount >= 3)
			{
				CritterEscape.isDisplaySuperMsg = true;
				xmGameUI.instance.gameUIPanel[(int)xmGameUI.GameUIType.HUD].IsVisible = true;
				yield return new WaitForSeconds(2f);
				Tutorial11SceneCtrl.instance.StartCoroutine("RevivePlay");
			}
			else
			{
				CritterEscape.LevelFailed();
			}
		}
	}
	
	/// <summary>
	/// Restarts the timed gas form. The coroutine is started by name so that StopCoroutine with the
	/// same name can end the running one first.
	/// </summary>
	public void ActivateGaseous()
	{
		if (GaseousMode)
		{
			StopCoroutine("Gaseous");
		}
		StartCoroutine("Gaseous");
	}

	// Sets the player max gaseous forever.
	public void ActivateInfiniGaseous()
	{
		// Stops both timed coroutines so that neither of them later reverts the colour or destroys
		// the particle.
		if (GaseousMode)
		{
			StopCoroutine("Gaseous");
			StopCoroutine("GaseousTimer");
		}
		AddPoofEffect();
		
		// Reuses a particle left over from a timed run. A new particle sits at the player's
		// position, not 4 units up as in Gaseous.
		if (GaseousParticle == null)
		{
			GaseousParticle = Instantiate(pGaseous) as GameObject;
			GaseousParticle.transform.position = CachedTransform.position;
			GaseousParticle.transform.parent = CachedTransform;
		}

		// BaseColor itself is changed, so later resets to BaseColor keep the gas tint. Under
		// stealth only the stored colour changes.
		BaseColor = GaseousColor;
		
		if (StealthMode == false)
		{
			SetMaterialColor(BaseColor);
		}

		GaseousMode = true;
	}
	
	/// <summary>
	/// Timed gas form: 5.5 s steady, then GaseousTimer starts blinking, and 2 s later the colour,
	/// the flag and the particle are reset. GaseousTimer runs for 1.3 s, so it finishes before the
	/// particle is destroyed.
	/// </summary>
	IEnumerator Gaseous()
	{
		AddPoofEffect();
		
		if (GaseousParticle == null)
		{
			GaseousParticle = Instantiate(pGaseous) as GameObject;
			GaseousParticle.transform.position = CachedTransform.position + new Vector3(0, 4f, 0);
			GaseousParticle.transform.parent = CachedTransform;
		}

		// Stops a blink left over from an earlier run so that it does not keep toggling the
		// renderer.
		StopCoroutine("GaseousTimer");
		GaseousParticle.renderer.enabled = true;
		GaseousMode = true;
		
		// Under stealth the ghost tint stays, and BaseColor is left unchanged.
		if (StealthMode == false)
		{
			BaseColor = GaseousColor;
			SetMaterialColor(BaseColor);
		}
		
		yield return new WaitForSeconds(5.5f);
		
		ActivateGaseousTimer();
		
		yield return new WaitForSeconds(2);
		
		// Resets to DefaultColor whether or not the gas tint was applied.
		BaseColor = DefaultColor;
		if (StealthMode == false)
		{
			SetMaterialColor(BaseColor);
		}
		
		GaseousMode = false;

		Destroy(GaseousParticle);
	}
	
	private void ActivateGaseousTimer()
	{
		StartCoroutine("GaseousTimer");
	}
	
	/// <summary>
	/// Blinks the particle and the skin between BaseColor and DefaultColor, five cycles at 0.1 s
	/// and then three at 0.05 s (1.3 s in all), and ends hidden at DefaultColor. It needs
	/// GaseousParticle to exist, and skin colour changes are skipped under stealth.
	/// </summary>
	IEnumerator GaseousTimer()
	{
		GaseousParticle.renderer.enabled = true;
		
		if (StealthMode == false)
		{
			SetMaterialColor(BaseColor);
		}
		
		yield return new WaitForSeconds(0.1f);
		
		GaseousParticle.renderer.enabled = false;
		
		if (StealthMode == false)
		{
			SetMaterialColor(DefaultColor);
		}
		
		yield return new WaitForSeconds(0.1f);
		
		GaseousParticle.renderer.enabled = true;
		
		if (StealthMode == false)
		{
			SetMaterialColor(BaseColor);
		}
		
		yield return new WaitForSeconds(0.1f);
		
		GaseousParticle.renderer.enabled = false;
		
		if (StealthMode == false)
		{
			SetMaterialColor(DefaultColor);
		}
		
		yield return new WaitForSeconds(0.1f);
		
		GaseousParticle.renderer.enabled = true;
		
		if (StealthMode == false)
		{
			SetMaterialColor(BaseColor);
		}
		
		yield return new WaitForSeconds(0.1f);
		
		GaseousParticle.renderer.enabled = false;
		
		if (StealthMode == false)
		{
			SetMaterialColor(DefaultColor);
		}
		
		yield return new WaitForSeconds(0.1f);
		
		GaseousParticle.renderer.enabled = true;
		
		if (StealthMode == false)
		{
			SetMaterialColor(BaseColor);
		}
		
		yield return new WaitForSeconds(0.1f);
		
		GaseousParticle.renderer.enabled = false;
		
		if (StealthMode == false)
		{
			SetMaterialColor(DefaultColor);
		}
		
		yield return new WaitForSeconds(0.1f);
		
		GaseousParticle.renderer.enabled = true;
		
		if (StealthMode == false)
		{
			SetMaterialColor(BaseColor);
		}
		
		yield return new WaitForSeconds(0.1f);
		
		GaseousParticle.renderer.enabled = false;
		
		if (StealthMode == false)
		{
			SetMaterialColor(DefaultColor);
		}
		
		yield return new WaitForSeconds(0.1f);
		
		GaseousParticle.renderer.enabled = true;
		
		if (StealthMode == false)
		{
			SetMaterialColor(BaseColor);
		}
		
		yield return new WaitForSeconds(0.1f);
		
		GaseousParticle.renderer.enabled = false;
		
		if (StealthMode == false)
		{
			SetMaterialColor(DefaultColor);
		}
		
		yield return new WaitForSeconds(0.05f);
		
		GaseousParticle.renderer.enabled = true;
		
		if (StealthMode == false)
		{
			SetMaterialColor(BaseColor);
		}
		
		yield return new WaitForSeconds(0.05f);
		GaseousParticle.renderer.enabled = false;
		
		if (StealthMode == false)
		{
			SetMaterialColor(DefaultColor);
		}
		
		yield return new WaitForSeconds(0.05f);
		
		GaseousParticle.renderer.enabled = true;
		
		if (StealthMode == false)
		{
			SetMaterialColor(BaseColor);
		}
		
		yield return new WaitForSeconds(0.05f);
		GaseousParticle.renderer.enabled = false;
		
		if (StealthMode == false)
		{
			SetMaterialColor(DefaultColor);
		}
		
		yield return new WaitForSeconds(0.05f);
		
		GaseousParticle.renderer.enabled = true;
		
		if (StealthMode == false)
		{
			SetMaterialColor(BaseColor);
		}
		
		yield return new WaitForSeconds(0.05f);
		GaseousParticle.renderer.enabled = false;
		
		if (StealthMode == false)
		{
			SetMaterialColor(DefaultColor);
		}
	}
	
	/// <summary>
	/// Timed dash, ignored while the infinite dash or the super form is on. A running dash is
	/// stopped first, so the new one times from zero.
	/// </summary>
	public void ActivateLightning()
	{
			if (InfiniLightningActive == false && MightyMuckActive == false)
			{
				if (Speeding)
				{
					StopCoroutine("Lightning");
				}
				StartCoroutine("Lightning");
				// Invoke calls the sound method by name after 0.3 s.
				Invoke("PlayLightingSoundDelay", 0.3f);
			}

		
	}
	
	private void PlayLightingSoundDelay()
	{
		CritterEscape.PlaySound(CritterEscape.sGirlLaugh1, Vector3.zero);
	}
	
	/// <summary>
	/// Permanent dash with the same trail, bonus speed and range as Lightning, but no timer to take
	/// them away.
	/// </summary>
	public void ActivateInfiniLightning()
	{
		if (Speeding)
		{
			StopCoroutine("Lightning");
		}
		InfiniLightningActive = true;
		AddPoofEffect();
		if (DashTrail == null)
		{
			// Requires a child named Trailbone. The trail component is added on first use and
			// reused while it exists.
			DashTrail = CachedTransform.FindChild("Trailbone").gameObject.AddComponent<TrailRenderer>();
			DashTrail.startWidth = 4.0f;
			DashTrail.endWidth = 0;
			DashTrail.time = 1;
			DashTrail.material = Resources.Load("Effects/DashMat") as Material;
		}
		Speeding = true;
		BonusSpeed = 13;
		AttackRange = 24 * 2;
	}
	
	/// <summary>
	/// A dash lasting 20 s when xmGameData.rolesPlayerHave[7] equals 7 and 10 s otherwise. While
	/// the super form is on, speed and range are left to it, both at the start and at the end.
	/// </summary>
	IEnumerator Lightning()
	{
		Speeding = true;
		AddPoofEffect();
		if (DashTrail == null)
		{
			DashTrail = CachedTransform.FindChild("Trailbone").gameObject.AddComponent<TrailRenderer>();
			DashTrail.startWidth = 4.0f;
			DashTrail.endWidth = 0;
			DashTrail.time = 1;
			DashTrail.material = Resources.Load("Effects/DashMat") as Material;
		}
		
		if (MightyMuckActive == false)
		{
			BonusSpeed = 13;
			AttackRange = 24 * 2;
		}

		//--------加速特效开
		DRAMERIO_BoostCtr.instance.BoostOn_DRAMERIO();
		if (xmGameData.rolesPlayerHave[7] == 7)
		{
			yield return new WaitForSeconds(20f);
		}
		else
		{
			yield return new WaitForSeconds(10f);
		}
		DashTrail.startWidth -= 1;
		// A destroyed component compares equal to null, so the next dash adds a fresh trail.
		Destroy(DashTrail);

		Speeding = false;
		if (MightyMuckActive == false)
		{
			BonusSpeed = 0;
			// Skin 4 returns to xmGameData.shiTouAddSpeed after a dash instead of 0.
			if (xmGameData.selectPlayerId == 4)
			{
				BonusSpeed = xmGameData.shiTouAddSpeed;
			}
			AttackRange = 24;
		}

		//--------加速特效关
		DRAMERIO_BoostCtr.instance.BoostOff_DRAMERIO();
	}

	/// <summary>
	/// Timed disguise, ignored while the infinite disguise or the super form is on; a disguise
	/// already running is restarted.
	/// </summary>
	public void ActivateWelkUniform()
	{
		if (InfiniWelkUniformActive == false && MightyMuckActive == false)
		{
			if (DisguiseMode)
			{
				StopCoroutine("WelkUniform");
			}
			StartCoroutine("WelkUniform");
		}
	}
	
	// Sets the player to max disguise forever.
	public void ActivateInfiniWelkUniform()
	{
		if (DisguiseMode)
		{
			StopCoroutine("WelkUniform");
		}
		// No timer clears DisguiseMode after this, because the stop above removed the coroutine
		// that would.
		InfiniWelkUniformActive = true;
		AddPoofEffect();
		DisguiseMode = true;
		HatOn();
		CritterEscape.Alarmed = false;
	}
	
	/// <summary>
	/// Disguise lasts 7.5 s here. DisguiseTimer, started inside, keeps its own longer wait and
	/// flicker for the hat.
	/// </summary>
	IEnumerator WelkUniform()
	{
		AddPoofEffect();
		DisguiseMode = true;
		ActivateDisguiseTimer();
		CritterEscape.Alarmed = false;
		yield return new WaitForSeconds(7.5f);
		
		DisguiseMode = false;
		HatOff();
		xmGameUI.instance.hatSlider.HatOff();
	}



	private void HatOn()
    {
		// Hides the helmet renderers, except in giant or super form or when there is no helmet.
		if (HulkMode == false && MightyMuckActive == false && Helmet != null)
		{
			DisableRenderers(HelmetRenderers);
		}
	}



	private void HatOff()
    {
	}
	
	private void ActivateDisguiseTimer()
    {
		// WelkUniform sets DisguiseMode before calling this, so any earlier DisguiseTimer is
		// stopped before the new one starts.
		if (DisguiseMode)
		{
			StopCoroutine("DisguiseTimer");
		}
		StartCoroutine("DisguiseTimer");
	}
	
	/// <summary>
	/// Shows the hat disguise and waits 18.5 s when xmGameData.rolesPlayerHave[7] equals 7 or 8.5 s
	/// otherwise. It then flickers the hat for 1.5 s (1.1 s at 0.1 s, 0.4 s at 0.05 s) and ends
	/// with HatOff. With GhostTime at 1.5 or less, the flicker starts at once.
	/// </summary>
	IEnumerator DisguiseTimer()
	{
		HatOn();
		if (GhostTime > 1.5f)
		{
			if (xmGameData.rolesPlayerHave[7] == 7)
			{
				yield return new WaitForSeconds(18.5f);
			}
			else
			{
				yield return new WaitForSeconds(8.5f);
			}
		}

		yield return new WaitForSeconds(0.1f);
		HatOff();
		yield return new WaitForSeconds(0.1f);
		HatOn();
		yield return new WaitForSeconds(0.1f);
		HatOff();
		yield return new WaitForSeconds(0.1f);
		HatOn();
		yield return new WaitForSeconds(0.1f);
		HatOff();
		yield return new WaitForSeconds(0.1f);
		HatOn();
		yield return new WaitForSeconds(0.1f);
		HatOff();
		yield return new WaitForSeconds(0.1f);
		HatOn();
		yield return new WaitForSeconds(0.1f);
		HatOff();
		yield return new WaitForSeconds(0.1f);
		HatOn();
		yield return new WaitForSeconds(0.1f);
		HatOff();
		yield return new WaitForSeconds(0.05f);
		HatOn();
		yield return new WaitForSeconds(0.05f);
		HatOff();
		yield return new WaitForSeconds(0.05f);
		HatOn();
		yield return new WaitForSeconds(0.05f);
		HatOff();
		yield return new WaitForSeconds(0.05f);
		HatOn();
		yield return new WaitForSeconds(0.05f);
		HatOff();
		yield return new WaitForSeconds(0.05f);
		HatOn();
		yield return new WaitForSeconds(0.05f);
		HatOff();
	}
	
	/// <summary>
	/// Timed stealth, ignored while infinite stealth is on. If stealth is already running, both
	/// timers are stopped and restarted, and the stealth effect is turned on again; when GhostPlay
	/// is false, it is only re-armed instead.
	/// </summary>
	public void ActivateGhost()
	{
		if (InfiniGhostActive == false)
		{
			if (StealthMode)
			{
				if (GhostPlay)
				{
					//--------隐身特效开
					DRAMERIO_StealthCtr.instance.StealthOn_DRAMERIO();
				}
                else
                {
					GhostPlay = true;
                }
				StopCoroutine("Ghost");
				StopCoroutine("GhostTimer");
			}
			Invoke("PlayGhostSoundDelay", 0.3f);
			StartCoroutine("Ghost");
		}
	}
	
	private void PlayGhostSoundDelay()
	{
		CritterEscape.PlaySound(CritterEscape.sGirlLaugh2, Vector3.zero);
	}
	

	/// <summary>
	/// Permanent stealth with the ghost tint and no timers. Footprints are spawned only when the
	/// screen is at least 960 pixels wide.
	/// </summary>
	public void ActivateInfiniGhost()
	{
		if (StealthMode)
		{
			StopCoroutine("Ghost");
			StopCoroutine("GhostTimer");
		}
		InfiniGhostActive = true;
		AddPoofEffect();
		SetMaterialColor(GhostColor);
		if (Screen.width >= 960 && StealthPrints == null)
		{
			StealthPrints = Instantiate(Resources.Load("Effects/StealthFootprints")) as GameObject;
            StealthPrints.GetComponent<StealthFootprints>().Owner = gameObject;
		}
		StealthMode = true;
		CritterEscape.Alarmed = false;
	}
	
	/// <summary>
	/// Stealth lasts 20 s on the rolesPlayerHave[7] path, or 10 s when DaDongRtime is set, which is
	/// then cleared; it lasts 10 s otherwise. Then the footprints are removed, and stealth ends 1.5
	/// s later, as GhostTimer's flicker finishes.
	/// </summary>
	IEnumerator Ghost()
	{
		AddPoofEffect();
		// GhostTimer runs up to its first wait inside this call, so it reads DaDongRtime before
		// this coroutine clears it, and both waits match.
		ActivateGhostTimer();
		if (StealthPrints == null)
		{
			StealthPrints = Instantiate(Resources.Load("Effects/StealthFootprints")) as GameObject;
            StealthPrints.GetComponent<StealthFootprints>().Owner = gameObject;
		}
		StealthMode = true;
		// Entering stealth cancels an active alarm.
		CritterEscape.Alarmed = false;
		if (xmGameData.rolesPlayerHave[7] == 7)
		{
			if (!DaDongRtime)
			{
				yield return new WaitForSeconds(20f);
			}
			else {
				yield return new WaitForSeconds(10f);
				DaDongRtime = false;
			}
		}
		else {
			yield return new WaitForSeconds(10f);
		}

		if (StealthPrints != null)
		{
			Destroy(StealthPrints);
		}
		yield return new WaitForSeconds(1.5f);
		StealthMode = false;
	}
	
	private void ActivateGhostTimer()
	{
		// Ghost calls this before setting StealthMode, so the stop only happens on a restart while
		// the player is already stealthed.
		if (StealthMode)
		{
			StopCoroutine("GhostTimer");
		}
		StartCoroutine("GhostTimer");
	}
	
	/// <summary>
	/// Applies the stealth effect and ghost tint, or, with GhostPlay false, re-arms it and keeps
	/// the base colour. It waits as long as Ghost, then flickers for 1.5 s, ends on BaseColor and
	/// turns the stealth effect off.
	/// </summary>
	IEnumerator GhostTimer()
	{
		if (GhostPlay)
        {
			//--------隐身特效开
			DRAMERIO_StealthCtr.instance.StealthOn_DRAMERIO();

			SetMaterialColor(GhostColor);
        }
        else
        {
			GhostPlay = true;
			SetMaterialColor(BaseColor);
        }
		if (xmGameData.rolesPlayerHave[7] == 7)
		{
			if (!DaDongRtime)
			{
				yield return new WaitForSeconds(20f);
			}
            else
            {
				yield return new WaitForSeconds(10f);
            }
		}
		else {
			yield return new WaitForSeconds(10f);
		}


		yield return new WaitForSeconds(0.1f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.1f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.1f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.1f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.1f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.1f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.1f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.1f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.1f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.1f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.1f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.05f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.05f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.05f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.05f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.05f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.05f);
		SetMaterialColor(BaseColor);
		yield return new WaitForSeconds(0.05f);
		SetMaterialColor(GhostColor);
		yield return new WaitForSeconds(0.05f);
		SetMaterialColor(BaseColor);
		//--------隐身特效关
		DRAMERIO_StealthCtr.instance.StealthOff_DRAMERIO();
	}
	
	/// <summary>
	/// Full giant power, blocked after death, during infinite giant mode and in the super form. A
	/// running giant timer or shrink is stopped, so HulkTimer starts again at full size. GhostTime
	/// becomes 7, which DisguiseTimer reads.
	/// </summary>
	public void ActivateCrystalPower()
	{
		if (HasDied == false)
		{
			if (InfiniHulkActive == false && MightyMuckActive == false)
			{
				if (HulkMode)
				{
					StopCoroutine("HulkTimer");
					StopCoroutine("HulkRevertRoutine");
				}
				AddPoofEffect();
				GhostTime = 7;
				HulkMode = true;
				StartCoroutine("HulkTimer");
			}
		}
	}
	
	/// <summary>
	/// Like ActivateCrystalPower but without the poof, not blocked by the super form, and with
	/// GhostTime set to 2.
	/// </summary>
	public void ActivateMinorCrystalPower()
	{
		if (HasDied == false)
		{
			if (InfiniHulkActive == false)
			{
				if (HulkMode)
				{
					StopCoroutine("HulkTimer");
					StopCoroutine("HulkRevertRoutine");
				}
				GhostTime = 2;
				HulkMode = true;
				StartCoroutine("HulkTimer");
			}
		}
	}
	
	/// <summary>
	/// Permanent giant mode. HulkTimer is still started, so its timed shrink runs once;
	/// InfiniHulkActive only blocks the timed activations.
	/// </summary>
	public void ActivateInfiniHulk()
	{
		if (HulkMode)
		{
			StopCoroutine("HulkTimer");
			StopCoroutine("HulkRevertRoutine");
		}
		InfiniHulkActive = true;
		AddPoofEffect();
		HulkMode = true;
		HulkOn();
		Invoke("PlayHulkSound", 0.3f);
		StartCoroutine("HulkTimer");
	}
	
	private void PlayHulkSound()
	{
		CritterEscape.PlaySound(CritterEscape.sGirlLaugh3, Vector3.zero);
	}
	
	/// <summary>
	/// Enters the super form. If giant mode is on, its timers, effects, tint and scale are cleared
	/// first.
	/// </summary>
	public void ActivateMightyMuck()
	{
		if (HulkMode)
		{
			//-----巨人特效关
			DRAMERIO_HulkCtr.instance.HulkOff_DRAMERIO();
			//-------加速特效关
			DRAMERIO_BoostCtr.instance.BoostOff_DRAMERIO();
			//-------隐身特效关
			DRAMERIO_StealthCtr.instance.StealthOff_DRAMERIO();

			StopCoroutine("GhostTimer");
			SetMaterialColor(BaseColor);
			StopCoroutine("Lightning");
			StopCoroutine("HulkTimer");
			StopCoroutine("HulkRevertRoutine");
			HulkOff();
		}
		StopCoroutine("Lightning");
		Invoke("PlaySuperSound", 0.3f);
		// SelectPlayer(1) also takes the Winged hat's 4 speed back off if that hat was set.
		SelectPlayer(1);
		pifengMat.enabled = true;
		// Together these three flags block the timed dash, the crystal powers and the timed
		// disguise.
		MightyMuckActive = true;
		InfiniHulkActive = true;
		InfiniLightningActive = true;
		AddPoofEffect();
		if (DashTrail == null)
		{
			DashTrail = CachedTransform.FindChild("Trailbone").gameObject.AddComponent<TrailRenderer>();
			DashTrail.startWidth = 4.0f;
			DashTrail.endWidth = 0;
			DashTrail.time = 1;
			DashTrail.material = Resources.Load("Effects/DashMat") as Material;
		}
		BonusSpeed = 17;
		AttackRange = 55;
	}
	
	private void PlaySuperSound()
	{
		CritterEscape.PlaySound(CritterEscape.sSuper, Vector3.zero, 1);
	}

	/// <summary>
	/// Grows the skin to scale 8. After death or in the super form it does nothing, so the flicker
	/// in HulkRevertRoutine stays at 5 there.
	/// </summary>
	private void HulkOn()
	{
		if (HasDied == false && MightyMuckActive == false)
		{
			currentPlayer.transform.localScale = new Vector3(8, 8, 8);
		}
	}
	
	/// <summary>
	/// Always returns to scale 5. Outside the super form it also re-enables the critter and helmet
	/// renderers, then hides the helmet again while disguised.
	/// </summary>
	private void HulkOff()
	{
		currentPlayer.transform.localScale = new Vector3(5, 5, 5);
		if (MightyMuckActive == false)
		{
			EnableRenderers(CachedCritterRenderers);
			EnableRenderers(HelmetRenderers);

			if (DisguiseMode)
			{
				HatOn();
			}
			else
			{
				HatOff();
			}
		}
	}
	
	/// <summary>
	/// Giant phase: grow to 8, hold for 20 s when rolesPlayerHave[7] equals 7 or 10 s otherwise,
	/// turn the effect off, then shrink through HulkRevert.
	/// </summary>
	IEnumerator HulkTimer()
	{
		//--------巨人特效开
		DRAMERIO_HulkCtr.instance.HulkOn_DRAMERIO();
		
		HulkOn();
		// Sets scale 8 directly as well, even where HulkOn's checks skipped it.
		HulkScale(8);
		
		if (xmGameData.rolesPlayerHave[7] == 7)
		{
			yield return new WaitForSeconds(20f);
			//--------巨人特效关
			DRAMERIO_HulkCtr.instance.HulkOff_DRAMERIO();
		}
		else { 
			yield return new WaitForSeconds(10f);
			//--------巨人特效关
			DRAMERIO_HulkCtr.instance.HulkOff_DRAMERIO();
		}
		
		HulkRevert();
	}
	
	/// <summary>
	/// Replaces any running giant timer or shrink with a fresh shrink.
	/// </summary>
	public void HulkRevert()
	{
		StopCoroutine("HulkTimer");
		StopCoroutine("HulkRevertRoutine");
		StartCoroutine("HulkRevertRoutine");
	}
	
	/// <summary>
	/// Leaves giant mode at once, with no shrink flicker; the death sequences and triforce
	/// animations use it.
	/// </summary>
	public void HulkStop()
	{
		//--------巨人特效关
		DRAMERIO_HulkCtr.instance.HulkOff_DRAMERIO();
		StopCoroutine("HulkTimer");
		StopCoroutine("HulkRevertRoutine");
		HulkOff();
		HulkMode = false;
	}
	
	/// <summary>
	/// Shrinks from 8 to 5 in steps of 0.5 every 0.1 s, holds at 5, then blinks between 5 and 8
	/// through HulkOff and HulkOn and ends at 5, about 1.5 s in all. HulkMode stays true until the
	/// very end.
	/// </summary>
	IEnumerator HulkRevertRoutine()
	{		
		yield return new WaitForSeconds(0.1f);
		HulkScale(7.5f);
		yield return new WaitForSeconds(0.1f);
		HulkScale(7f);
		yield return new WaitForSeconds(0.1f);
		HulkScale(6.5f);
		yield return new WaitForSeconds(0.1f);
		HulkScale(6f);
		yield return new WaitForSeconds(0.1f);
		HulkScale(5.5f);
		yield return new WaitForSeconds(0.1f);
		HulkScale(5f);
		yield return new WaitForSeconds(0.1f);
		HulkScale(5f);
		yield return new WaitForSeconds(0.1f);
		HulkScale(5f);
		yield return new WaitForSeconds(0.1f);
		HulkOff();
		yield return new WaitForSeconds(0.1f);
		HulkOn();
		yield return new WaitForSeconds(0.1f);
		HulkOff();
		yield return new WaitForSeconds(0.05f);
		HulkOn();
		yield return new WaitForSeconds(0.05f);
		HulkOff();
		yield return new WaitForSeconds(0.05f);
		HulkOn();
		yield return new WaitForSeconds(0.05f);
		HulkOff();
		yield return new WaitForSeconds(0.05f);
		HulkOn();
		yield return new WaitForSeconds(0.05f);
		HulkOff();
		yield return new WaitForSeconds(0.05f);
		HulkOn();
		yield return new WaitForSeconds(0.05f);
		HulkOff();
		
		HulkMode = false;
		
		if (DisguiseMode)
		{
			HatOn();	
		}
		else
		{
			HatOff();
		}
	}
	
	private void HulkScale(float scale)
	{
		currentPlayer.transform.localScale = new Vector3(scale, scale, scale);
	}
	
	/// <summary>
	/// Tints only the active skin's renderer. Alpha other than 1 selects the transparent shader
	/// with _MyColor, and alpha exactly 1 selects the opaque shader with _Color. Example:
	/// GhostColor (alpha 0.15) goes transparent and white goes opaque. Reading Renderer.material
	/// gives that renderer its own material instance.
	/// </summary>
	public void SetMaterialColor(Color theColor)
	{
		if(theColor.a != 1)
		{
			materials[currentPlayerId].material.shader = UnlitAlphaShader;
			materials[currentPlayerId].material.SetColor("_MyColor", theColor);
		}
		else  
		{
			materials[currentPlayerId].material.shader = UnlitShader;
			materials[currentPlayerId].material.SetColor("_Color", theColor);
		}
	}
	
	/// <summary>
	/// Spawns the hit effect one collider height above the target's pivot and parents it to the
	/// target so it moves along. The target must have a collider.
	/// </summary>
	public void HulkAttack(Transform target)
	{
		GameObject Hit = Instantiate(pHulkHit, target.position + (Vector3.up * target.collider.bounds.size.y), Quaternion.identity) as GameObject;
		Hit.transform.parent = target;
	}
	
	/// <summary>
	/// Holds the player in place with the attack clip for 0.3 s through Stunned.
	/// </summary>
	IEnumerator DoHulkAttack()
	{
		Stunned = true;
		SetDestination(CachedTransform.position);
		SetAnimation(AnimationStates.ATTACK);
		yield return new WaitForSeconds(0.3f);
		SetAnimation(AnimationStates.IDLE);
		Stunned = false;
	}
	
	public void SetAnimation(AnimationStates anim)
	{
		// Nothing plays while frozen. The super, giant and ordinary blocks below are checked in
		// that order and are not exclusive, so every block that applies issues its own clip call.
		if (IsFrozen == false)
		{

            if (MightyMuckActive)
			{
				if (!ReviveAni)
				{
					switch (anim)
					{

						case AnimationStates.IDLE:
							currentPlayer.animation.CrossFade("superidle", 0.15f);
							break;
						case AnimationStates.RUN:
							// Playback rate follows total speed relative to RunSpeed; SpeedMod is
							// not included in this branch.
							currentPlayer.animation["superfly"].speed = (Speed + BonusSpeed) / RunSpeed;
							currentPlayer.animation.Play("superfly");
							break;

						default:
							break;
					}
				}
				else
                {
					switch (anim)
					{

						case AnimationStates.IDLE:
							currentPlayer.animation.CrossFade("idle", 0.15f);
							break;
						case AnimationStates.RUN:
							currentPlayer.animation["run"].speed = (Speed + BonusSpeed) / RunSpeed;
							currentPlayer.animation.Play("run");
							break;

						default:
							break;
					}
				}

			}
			
			if (HulkMode)
			{
				switch (anim)
				{
					case AnimationStates.IDLE:
						currentPlayer.animation.CrossFade("idle", 0.15f);
						break;
					case AnimationStates.RUN:
						currentPlayer.animation["run"].speed = (Speed + BonusSpeed) / RunSpeed;
						currentPlayer.animation.Play("run");
						break;
					default:
						break;
				}
			}
			
			if (IsGrabbing == false)
			{
				switch (anim)
				{
					case AnimationStates.DEATH:
						// Death also starts the loading UI and hides the HUD before the clip is
						// chosen.
						xmGameUI.instance.StartCoroutine("ToLoading");
						xmGameUI.instance.gameUIPanel[(int)xmGameUI.GameUIType.HUD].IsVisible = false;

						if (WasMelted)
						{
							currentPlayer.animation.Play("sink");
						}
						else if (WasBurned)
						{
							currentPlayer.animation.Play("burned");
						}
						else if (WasSliced)
						{
							currentPlayer.animation.Play("zapped");
						}
						else
						{
							currentPlayer.animation.Play("death");
						}
						break;
					case AnimationStates.IDLE:
						// While assailants are present and the player is neither disguised nor
						// gaseous, idle starts at once instead of cross-fading.
						if (DisguiseMode == false && GaseousMode == false && Assailants.Count > 0)
						{
							currentPlayer.animation.Play("idle");
						}
						else
						{
							currentPlayer.animation.CrossFade("idle", 0.15f);
						}
						break;
					case AnimationStates.RUN:
						// Example: Speed 17, BonusSpeed 0, SpeedMod 0.4 and a RunSpeed of 17 give
						// 0.4, so the walk clip plays at speed 1.2. At SpeedMod 1 the value is 1,
						// and the run clip is chosen.
						float animSpeed = (Speed + BonusSpeed) * SpeedMod / RunSpeed;
						currentPlayer.animation["reg_walk"].speed = animSpeed + 0.8f;
						currentPlayer.animation["run"].speed = animSpeed;
						currentPlayer.animation["scaredrun"].speed = animSpeed;
						// Being chased picks the scared run, or the plain run in giant mode. In
						// challenge type 1 it also marks that challenge as not done.
						if (DisguiseMode == false && GaseousMode == false && Assailants.Count > 0)
						{
							if (CritterEscape.challangeData.gameType == 1)
							{
								xmGameData.gameType1Done = false;
								xmCurrentChallange.instance.UpdateChallange();
							}
							else if (CritterEscape.challangeData.gameType == 1)
							{
								xmGameData.gameType1Done = true;
								xmCurrentChallange.instance.UpdateChallange();
							}
							if (HulkMode)
							{
								currentPlayer.animation.Play("run");
							}
							else
							{
								currentPlayer.animation.Play("scaredrun");
							}
						}
						else if (animSpeed > 0.5f)
						{
							currentPlayer.animation.CrossFade("run", 0.15f);
						}
						else
						{
							currentPlayer.animation.CrossFade("reg_walk", 0.15f);
						}
						break;
					default:
						break;
				}
			}
		}
	}
	
	public void SetWantsToGrab()
	{
		if (IsGrabbing == false)
		{
			WantsToGrab = true;
		}
	}
	
	/// <summary>
	/// Blocks SetAnimation's ordinary block for 0.6 s.
	/// </summary>
	IEnumerator GrabTimer()
	{
		IsGrabbing = true;
		yield return new WaitForSeconds(0.6f);
		IsGrabbing = false;
	}
	
	/// <summary>
	/// Freezes the player in the pickup pose. Giant mode ends, speed drops to 0, the active skin's
	/// crystal material shows, the picked-up transform goes onto TriforceBone at a fixed local
	/// pose, and the player faces the camera. Any drawn path is cleared, and nothing here restores
	/// movement.
	/// </summary>
	public void DoTriforceAnim(Transform t)
	{
		IsFrozen = true;
		HulkStop();
		// In the super form, the ordinary critter look is shown for the pose.
		if (MightyMuckActive)
		{
			DisableRenderers(CachedMightyMuckRenderers);
			DisableRenderers(CachedHulkRenderers);
			EnableRenderers(CachedCritterRenderers);
			EnableRenderers(HelmetRenderers);
			WelkHat.enabled = false;
		}
		Speed = 0;
		crystalMats[currentPlayerId].enabled = true;
		currentPlayer.animation.Play("friforce");
		t.parent = TriforceBone;
		t.localPosition = new Vector3(-0.88f, -0.97f, -0.16f);
		t.localEulerAngles = new Vector3(50.2f, 6.76f, 56.4f);
		FacePoint(Camera.mainCamera.transform.position);
		if (CritterEscape.CameraController != null)
		{
			CritterEscape.CameraController.AnimateTriforceZoom();
		}
		if (CritterEscape.ControlScheme == CritterEscape.ControlSchemes.PathDrawing)
		{
			CritterEscape.ActiveLineDrawer.Path.Clear();
			CritterEscape.ActiveLineDrawer.CamTarget.renderer.enabled = false;
			CritterEscape.ActiveLineDrawer.UpdateCritterPath();
		}
	}
	
	/// <summary>
	/// The same pose as DoTriforceAnim, without the super-form renderer swap or the camera zoom.
	/// </summary>
	public void DoBonusTriforceAnim(Transform t)
	{

		IsFrozen = true;
		HulkStop();
		Speed = 0;
		crystalMats[currentPlayerId].enabled = true;

		currentPlayer.animation.Play("friforce");

		t.parent = TriforceBone;
		t.localPosition = new Vector3(-0.88f, -0.97f, -0.16f);
		t.localEulerAngles = new Vector3(50.2f, 6.76f, 56.4f);
		FacePoint(Camera.mainCamera.transform.position);
		
		if (CritterEscape.ControlScheme == CritterEscape.ControlSchemes.PathDrawing)
		{
			CritterEscape.ActiveLineDrawer.Path.Clear();
			CritterEscape.ActiveLineDrawer.CamTarget.renderer.enabled = false;
			CritterEscape.ActiveLineDrawer.UpdateCritterPath();
		}
	}
	
	public void DoTriforceAnimTemp(Transform t)
	{
		// Runs the pose for 3 s and then restores play. The coroutine is started by name with t as
		// its argument.
		StartCoroutine("ActivateDoTriforceAnimTemp", t);
	}
	
	IEnumerator ActivateDoTriforceAnimTemp(Transform t)
	{
		// Saved before it is zeroed so it can be restored after the pose.
		float savedSpeed = Speed;
		IsFrozen = true;
		
		Speed = 0;
		HulkStop();
		if (MightyMuckActive)
		{
			DisableRenderers(CachedMightyMuckRenderers);
			DisableRenderers(CachedHulkRenderers);
			EnableRenderers(CachedCritterRenderers);
			EnableRenderers(HelmetRenderers);
			WelkHat.enabled = false;
		}
		currentPlayer.animation.Play("friforce");

		t.parent = TriforceBone;
		t.localPosition = new Vector3(-0.88f, -0.97f, -0.16f);
		t.localEulerAngles = new Vector3(50.2f, 6.76f, 56.4f);
		
		FacePoint(Camera.mainCamera.transform.position);
		
		if (CritterEscape.CameraController != null)
		{
			CritterEscape.CameraController.AnimateZoomToCritter(3);
		}
		
		if (CritterEscape.ControlScheme == CritterEscape.ControlSchemes.PathDrawing)
		{
			CritterEscape.ActiveLineDrawer.Path.Clear();
			CritterEscape.ActiveLineDrawer.CamTarget.renderer.enabled = false;
			CritterEscape.ActiveLineDrawer.UpdateCritterPath();
		}
		
		yield return new WaitForSeconds(3);
		
		// The held object is destroyed when the pose ends.
		Destroy(t.gameObject);
		
		IsFrozen = false;
		
		Speed = savedSpeed;
		
		// Restores the super look, or re-applies the infinite giant mode that HulkStop ended
		// above.
		if (MightyMuckActive)
		{
			DisableRenderers(CachedCritterRenderers);
			DisableRenderers(HelmetRenderers);
			DisableRenderers(CachedHulkRenderers);
			EnableRenderers(CachedMightyMuckRenderers);
		}
		else if (InfiniHulkActive)
		{
			ActivateInfiniHulk();
		}
	}
	
	/// <summary>
	/// Places the poof 2 units from the player toward the main camera and parents it so it follows
	/// the player.
	/// </summary>
	private void AddPoofEffect()
	{
		GameObject CritterPoof = Instantiate(CritterEscape.PoofPrefab) as GameObject;
		Vector3 poofVector = (Camera.mainCamera.transform.position - CachedTransform.position).normalized;
		CritterPoof.transform.position = CachedTransform.position + (poofVector * 2);
		CritterPoof.transform.parent = CachedTransform;
	}
	
	private void AddTransformEffect()
	{
		GameObject transformEffect = Instantiate(Resources.Load("Effects/Transform")) as GameObject;
		transformEffect.transform.position = CachedTransform.position;
		transformEffect.transform.parent = CachedTransform;
	}
	
	/// <summary>
	/// Footstep loop. It ends for good after death, in chapter 5 or while MightyMuckActive is true,
	/// and has to be started again, as CountRevivetime does. Steps sound only while the player
	/// moves and is not idle, not in stealth, in active gameplay and without the Ninja hat.
	/// </summary>
	IEnumerator FootstepsRoutine()
	{
		while (HasDied == false && CritterEscape.CurrentChapter != 5 && MightyMuckActive == false)
		{
			if ((Speed + BonusSpeed) * SpeedMod > 0.7f)
			{
				// Step gaps scale with RunSpeed divided by total speed. If total speed equals
				// RunSpeed, ordinary steps come every 0.3 s and giant steps every 0.5 s (0.2 plus
				// 0.3); at twice RunSpeed the gaps halve.
				float rateMod = RunSpeed / (Speed + BonusSpeed);
				
				if (IsIdle == false && StealthMode == false && CritterEscape.GameplayActive && CritterEscape.ActiveHat != "Ninja")
				{
					if (HulkMode)
					{
						isHulkStep1 = !isHulkStep1;
						if (isHulkStep1)
						{
							CritterEscape.PlaySound(sHulkStep1, Vector3.zero);
						}
						else
						{
							CritterEscape.PlaySound(sHulkStep2, Vector3.zero);
						}
						yield return new WaitForSeconds(0.2f * rateMod);
					}
					else {
						CritterEscape.PlaySound(GetRandomFootStep(), Vector3.zero, 0.45f);
					}
				}
				yield return new WaitForSeconds(0.3f * rateMod);
			}
			else
			{
				// Below an effective speed of 0.7 the loop only waits one frame.
				yield return null;
			}
		}
	}
	
	private AudioClip GetRandomFootStep()
	{
		// Setting Random.seed reseeds Unity's shared generator, which affects every other Random
		// call. Random.Range with int bounds excludes the maximum, so rand is 1 to 5 and the
		// default case returns clip 5.
		Random.seed++;
		int rand = Random.Range(1, 6);
		switch (rand)
		{
			case 1:
				return sFootstep1;
			case 2:
				return sFootstep2;
			case 3:
				return sFootstep3;
			case 4:
				return sFootstep4;
			default:
				return sFootstep5;
		}
	}
	
	public override void OnEnterFrame()
	{
		base.OnEnterFrame();
		
		// In chapter 6 the player tilts to the ground. A ray up to 10 units along its own down
		// axis, against the collision and static layers, gives the ground normal, and the new
		// rotation aligns up with it while keeping the current yaw.
		if (CritterEscape.CurrentChapter == 6)
		{
			// Ground mask for the collision and static layers.
			int groundMask = 1 << REGame.CollisionLayer;
			groundMask |= 1 << REGame.StaticObjectsLayer;
			
			RaycastHit groundCheck;
			if (Physics.Raycast(CachedTransform.position, -CachedTransform.up, out groundCheck, 10, groundMask))
			{
				Quaternion quatRot = Quaternion.FromToRotation(Vector3.up, groundCheck.normal);
				CachedTransform.rotation = quatRot * Quaternion.AngleAxis(CachedTransform.rotation.eulerAngles.y, Vector3.up);
			}
		}
		
		// Until the first move, the level clock restarts every frame, so level time counts from
		// the first input that moves the player.
		if (hasMoved == false)
		{
			CritterEscape.TimeLevelStarted = Time.time;
			CritterEscape.TimeLevelPaused = 0;
		}
	}
	
	/// <summary>
	/// Moves the CharacterController one frame toward the point at (Speed + BonusSpeed) * SpeedMod.
	/// The direction is flattened and normalized, so the distance to the point does not affect
	/// speed.
	/// </summary>
	public override void AdvanceTowardPoint(Vector3 thePosition)
	{
		Vector3 theVelo = thePosition - CachedTransform.position;
		theVelo.y = 0;
		theVelo.Normalize();
		
		if (RotatesTowardDestination)
		{
			TurnTowardPoint(thePosition);
		}
		
		if (CC)
		{
			// Path drawing and chapter 6 move directly, with no distance tracking and no extra
			// slide move.
			if (CritterEscape.ControlScheme == CritterEscape.ControlSchemes.PathDrawing || CritterEscape.CurrentChapter == 6)
			{
				CC.Move(theVelo * ((Speed + BonusSpeed) * SpeedMod) * Time.deltaTime);
			}
			else 
			{
				Vector3 positionBeforeMove = CachedTransform.position;
				
				float currentMove = ((Speed + BonusSpeed) * SpeedMod) * Time.deltaTime;
				
				CC.Move(theVelo * currentMove);
				
				// Both distance totals add the requested step, not the distance actually covered.
				CritterEscape.TotalDistanceTraveled += currentMove;
				DistanceTraveled += currentMove;
				
				float moveMag = (CachedTransform.position - positionBeforeMove).sqrMagnitude;
				
				// Ratio of the squared actual step to the squared requested step. Example: a
				// requested 1.0 that only covers 0.6 gives 0.36, so an extra move of 0.7 × 1.0 ×
				// 0.64 = 0.448 follows along the direction actually taken. With a zero step the
				// ratio is NaN, the comparison fails, and no extra move is made.
				float moveScale = moveMag / (currentMove * currentMove);
				
				if (moveScale < 0.9f)
				{					
					Vector3 directionVelo = (CachedTransform.position - positionBeforeMove).normalized;

					CC.Move(directionVelo * 0.7f * currentMove * (1 - moveScale));
				}
			}
		}
	}
	
	/// <summary>
	/// SetAnimation handles IDLE, RUN and DEATH; any other value falls to its default cases.
	/// </summary>
	public enum AnimationStates
	{
		IDLE,
		RUN,
		WALK,
		ATTACK,
		DEATH
	}
	
	/// <summary>
	/// Puts on the hat's prefab and applies its side effects; Winged's speed and Ninja's view
	/// modifier are applied by SelectPlayer. Unknown names leave the helmet as it is.
	/// </summary>
	public void ActivateHat(string type)
	{
		switch(type)
		{
			case "Clown": case "Cowboy": case "Fire": case "Fruit": case "Headphones": case "Kilowatt": case "Nerd":
			case "Tophat": case "Viking": case "Winged": case "Ninjette": case "Brutus": case "Santa": case "Pirate":
				// The prefab path is built from the lowercased name: Viking gives
				// Hats/tally_hat_viking_prefab.
				SwitchHats("Hats/tally_hat_" + type.ToLower() + "_prefab"); break;
			case "Hazmat":
			case "Ninja":
				SwitchHats("Hats/tally_hat_" + type.ToLower() + "_prefab");
				// Hazmat and Ninja also replace the critter's material with one loaded from
				// Resources; DeactivateHat puts BaseCritterMaterial back.
				if (PrimaryCritterRenderer != null)
				{
					PrimaryCritterRenderer.material = Resources.Load(type == "Hazmat" ? "Hats/Materials/tally_hat_hazmat_crittermat" : "Hats/Materials/tally_hat_ninja_mat") as Material;
				}
				break;
			// Goggles use a fixed prefab path and switch the HUD's crystal goggles flag on.
			case "Goggles":		SwitchHats("Hats/tally_hat_nvg_prefab"); HUD.CrystalGogglesActive = true; break;
			default: break;
		}
	}
	
	/// <summary>
	/// Undoes a hat's side effects but not its prefab. Themed hats reset the theme, Hazmat and
	/// Ninja restore the base material (Ninja also resets the enemy view modifier), Winged removes
	/// its 4 speed, and Goggles clear the HUD flag.
	/// </summary>
	private void DeactivateHat(string type)
	{
		switch(type)
		{
			case "Clown": 		CritterEscape.SetThemeToBase(); break;
			case "Cowboy": 		CritterEscape.SetThemeToBase(); break;
			case "Fire": 		break;
			case "Fruit": 		CritterEscape.SetThemeToBase(); break;
			case "Hazmat":
				if (PrimaryCritterRenderer != null)
				{
					PrimaryCritterRenderer.material = BaseCritterMaterial;
				}
				break;
			case "Headphones":	CritterEscape.SetThemeToBase(); break;
			case "Kilowatt": 	break;
			case "Nerd": 		break;
			case "Ninja":
				if (PrimaryCritterRenderer != null)
				{
					PrimaryCritterRenderer.material = BaseCritterMaterial;
				}
				CritterEscape.EnemyViewMod = 1;
				break;
			case "Tophat": 		CritterEscape.SetThemeToBase(); break;
			case "Viking": 		CritterEscape.SetThemeToBase(); break;
			case "Winged": 		Speed -= 4; break;
			case "Ninjette":  	CritterEscape.SetThemeToBase(); break;
			case "Brutus": 		CritterEscape.SetThemeToBase(); break;
			case "Santa":  		CritterEscape.SetThemeToBase(); break;
			case "Pirate":  	CritterEscape.SetThemeToBase(); break;
			case "Goggles":		HUD.CrystalGogglesActive = false; break;
			default: break;
		}
	}
	
	/// <summary>
	/// Replaces the helmet in place. The new prefab copies the old one's position, rotation, parent
	/// and name, the old one is destroyed, and HelmetRenderers is rebuilt including inactive
	/// children. Nothing happens when there is no current helmet.
	/// </summary>
	private void SwitchHats(string path)
	{
		if (Helmet != null)
		{
			GameObject swapper = Instantiate(Resources.Load(path)) as GameObject;

			if(swapper != null) {

				swapper.transform.position = Helmet.transform.position;
				swapper.transform.rotation = Helmet.transform.rotation;
				swapper.transform.parent = Helmet.transform.parent;
				swapper.name = Helmet.name;
				Destroy(Helmet.gameObject);
				Helmet = swapper;
				HelmetRenderers = Helmet.GetComponentsInChildren<Renderer>(true);

				// Re-applies the ghost tint while stealthed.
				if (StealthMode)
				{
					SetMaterialColor(GhostColor);
				}
				
				// The new helmet starts hidden in giant, super or disguise mode.
				if (HulkMode || MightyMuckActive || DisguiseMode)
				{
					DisableRenderers(HelmetRenderers);
				}
			}
		}
	}
}
