/*
 * Runs one animal's breeding cycle. Its trigger collider reports a Home object to CheckItem, which
 * marks Home as an activator when an eligible ally exists and this animal is at ages[2]. Act then
 * moves a random eligible ally home and runs MakeChildCoroutine, which fades the screen, takes the
 * ally out of the allies list and lays eggs. Fed counts feedings: EggsFinalState turns the eggs
 * into childsPerBirth children, and a later AllGrowUp keeps one grown child. Counts and
 * grown-child positions are saved in PlayerPrefs, under keys prefixed "mission_" in mission mode,
 * and AllDie or Restart clear them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MakeChildAbility : ActiveAbility
{
	public override void AbilityStart()
	{
		base.AbilityStart();
		// In the first scene the method stops here, so the lists stay unassigned and nothing is
		// registered with the trigger collider.
		if (Application.loadedLevel == 0)
		{
			return;
		}
		this.childs = new List<ChildAbility>();
		this.eggs = new List<ChildAbility>();
		this.grownChilds = new List<GrownChild>();
		// Registers with the trigger collider's item checkers; CheckItem and UncheckItem below
		// handle the objects it reports.
		this.triggerCollider.itemCheckers.Add(this);
		this.getAllysAbility = base.GetAbility<GetAllysAbility>();
		this.moveAbility = base.GetAbility<MoveAbility>();
		this.ageAbility = base.GetAbility<AgeAbility>();
		// A missing key reads as 0 from PlayerPrefs.GetInt, so a fresh save restores no children.
		if (MissionManager.Instance.missionMode)
		{
			this.childsCount = PlayerPrefs.GetInt("mission_childsCount");
		}
		else
		{
			this.childsCount = PlayerPrefs.GetInt("childsCount");
		}
		// Saved children are rebuilt around the parent, each nudged randomly by up to one unit in
		// XZ so they don't all sit at the same point.
		for (int i = 0; i < this.childsCount; i++)
		{
			ChildAbility childAbility = this.MakeChild(null);
			childAbility.animal.transform.position = childAbility.animal.transform.position.RandomizeXZ(1f);
		}
		foreach (ChildAbility child in this.childs)
		{
			child.ForceStart();
		}
		this.LoadGrownsChilds();
		// Children restored at load grow up at once instead of waiting for feedings, and
		// StartGrowUp turns them into allies.
		if (this.childs.Count > 0)
		{
			this.StartGrowUp();
		}
		if (this.particle != null)
		{
			this.particle.Stop(true);
		}
	}

	public override void Act()
	{
		base.Act();
		// The first live activator tagged Home becomes the home that the female, eggs and children
		// use.
		foreach (UnityEngine.Object activator in this.activators)
		{
			if (activator != null)
			{
				GameObject activatorObject = activator as GameObject;
				if (activatorObject != null && activatorObject.CompareTag("Home"))
				{
					this.home = activatorObject.transform;
					break;
				}
			}
		}
		List<AllyAbility> allies = this.getAllysAbility.allies;
		// allies refers to GetAllysAbility's own list, so RemoveAll drops flagged allies and any
		// ally that is itself a child from that shared list, not from a copy.
		allies.RemoveAll((AllyAbility o) => o.iFuckedWithYou || o.GetAbility<ChildAbility>() != null);
		AllyAbility allyAbility = allies.RandomItem<AllyAbility>();
		// With no eligible female or no known home the attempt is dropped and every activator is
		// cleared.
		if (allyAbility == null || this.home == null)
		{
			base.ClearActivators();
			return;
		}
		allyAbility.animal.transform.position = this.home.position;
		base.AddActivator(this);
		base.StartCoroutine(this.MakeChildCoroutine(allyAbility));
	}

	public override bool CheckItem(GameObject item)
	{
		if (item.CompareTag("Home") && this.getAllysAbility.allies.Count > 0)
		{
			bool mateFound = false;
			foreach (AllyAbility allyAbility in this.getAllysAbility.allies)
			{
				AllyAbility ally = allyAbility.GetAbility<AllyAbility>();
				ChildAbility child = allyAbility.GetAbility<ChildAbility>();
				if (ally != null && !ally.iFuckedWithYou && ally.gameObject.activeSelf)
				{
					if (child == null)
					{
						// The age test is on this animal, not on the ally: breeding needs the
						// parent to be at ages[2].
						if (this.ageAbility.currentAge == this.ageAbility.ages[2])
						{
							mateFound = true;
							break;
						}
					}
				}
			}
			if (mateFound)
			{
				if (this.particle != null)
				{
					this.particle.Play(true);
				}
				Mission.Progress(TaskType.MoveFemaleToHome, 1);
				base.AddActivator(item);
			}
		}
		// Returns false even when Home was added as an activator.
		return false;
	}

	/// <summary>
	/// Zeroes all six saved counters for both modes; saved grown-child position strings stay but
	/// are not read while their count is 0.
	/// </summary>
	public void Restart()
	{
		PlayerPrefs.SetInt("alliesCount", 0);
		PlayerPrefs.SetInt("childsCount", 0);
		PlayerPrefs.SetInt("grownChildsCount", 0);
		PlayerPrefs.SetInt("mission_alliesCount", 0);
		PlayerPrefs.SetInt("mission_childsCount", 0);
		PlayerPrefs.SetInt("mission_grownChildsCount", 0);
		PlayerPrefs.Save();
	}

	public override void UncheckItem(GameObject item)
	{
		base.UncheckItem(item);
		if (item != null && item.CompareTag("Home"))
		{
			if (this.particle != null)
			{
				this.particle.Stop(true);
			}
			base.RemoveActivator(item);
		}
	}

	private IEnumerator MakeChildCoroutine(AllyAbility female)
	{
		// Turns the parent toward the female on the horizontal plane only.
		base.animal.transform.LookAt(female.transform.position.XZ(base.animal.transform.position));
		// Movement stays blocked for the whole scene and is released at the end of this coroutine.
		this.moveAbility.AddDeactivator(this);
		this.button.gameObject.SetActive(false);
		female.GetAbility<PathFindAbility>().target = base.animal.transform;
		female.AddDeactivator(this);
		this.effectCamera.SetActive(true);
		UnityEngine.Object.Instantiate<GameObject>(GamePrefabs.Instance.makeChildParticles, female.animal.transform.position, Quaternion.identity);
		// The body is kinematic during the animation; it is then given zero velocity before
		// physics resumes, so it starts still.
		base.animal.rb.isKinematic = true;
		// Holds for 2 seconds, checking once per frame, before the fade.
		float time = Time.time + 2f;
		while (time > Time.time)
		{
			yield return 0;
		}
		UIController.Instance.FadeTo(Color.black, 1f);
		yield return new WaitForSeconds(4f);
		UIController.Instance.FadeTo(new Color(0f, 0f, 0f, 0f), 1f);
		base.animal.rb.velocity = Vector3.zero;
		base.animal.rb.isKinematic = false;
		// Kept so that the children made later in EggsFinalState get this female as parentFemale.
		this.rememberedFemale = female;
		if (female != null)
		{
			// The female leaves the allies list, and the ally counter is decremented and saved
			// under the current mode's key before she is made neutral.
			this.getAllysAbility.allies.Remove(female);
			this.getAllysAbility.alliesCount--;
			if (MissionManager.Instance.missionMode)
			{
				PlayerPrefs.SetInt("mission_alliesCount", this.getAllysAbility.alliesCount);
			}
			else
			{
				PlayerPrefs.SetInt("alliesCount", this.getAllysAbility.alliesCount);
			}
			PlayerPrefs.Save();
			female.MakeThisAllyNeutral();
		}
		this.MakeEggs();
		this.moveAbility.RemoveDeactivator(this);
		this.childsTimerBar.gameObject.SetActive(true);
		// MakeAChild progress is also reported at the end of EggsFinalState, so one full cycle
		// reports it twice.
		Mission.Progress(TaskType.MakeAChild, 1);
	}

	/// <summary>
	/// Started from Fed on the third feeding or from Update once the egg timer runs out. Resetting
	/// feedTimes means the feedings for growth are counted only from hatching.
	/// </summary>
	public IEnumerator EggsFinalState()
	{
		this.eggsSpawned = false;
		this.eggsState = EggsState.Grown;
		this.feedTimes = 0;
		if (this.eggsTimerBar)
		{
			this.eggsTimerBar.gameObject.SetActive(false);
		}
		foreach (ChildAbility childAbility in this.eggs)
		{
			if (childAbility != null)
			{
				UnityEngine.Object.Destroy(childAbility.animal.gameObject);
			}
		}
		this.eggs.Clear();
		UIController.Instance.FadeTo(Color.black, 1f);
		yield return new WaitForSeconds(4f);
		UIController.Instance.FadeTo(new Color(0f, 0f, 0f, 0f), 1f);
		// The saved child count is overwritten, not added to, with childsPerBirth before any child
		// exists.
		this.childsCount = this.childsPerBirth;
		GameManager.Instance.ShowInfo("Feed your childs " + TimesFeedNeedForGrow + " times");
		if (MissionManager.Instance.missionMode)
		{
			PlayerPrefs.SetInt("mission_childsCount", this.childsCount);
		}
		else
		{
			PlayerPrefs.SetInt("childsCount", this.childsCount);
		}
		PlayerPrefs.Save();
		// eggsObject is destroyed only further down, so these children spawn beside the eggs; with
		// childsPerBirth 1 one child appears one unit up and one to the right of them.
		if (this.childsPerBirth > 0)
		{
			for (int i = 0; i < this.childsPerBirth; i++)
			{
				this.MakeChild(this.rememberedFemale);
			}
		}
		GameManager.Instance.AddMoney(100);
		this.moveAbility.RemoveDeactivator(this);
		// Activators are removed one at a time from index 0 until the list is empty.
		while (this.activators.Count > 0)
		{
			this.RemoveActivator(this.activators[0]);
		}
		this.effectCamera.SetActive(false);
		this.childsTimerBar.gameObject.SetActive(true);
		if (this.eggsObject)
		{
			UnityEngine.Object.Destroy(this.eggsObject);
		}
		Mission.Progress(TaskType.MakeAChild, 1);
	}

	public void LoadGrownsChilds()
	{
		int grownCount;
		if (MissionManager.Instance.missionMode)
		{
			grownCount = PlayerPrefs.GetInt("mission_grownChildsCount");
		}
		else
		{
			grownCount = PlayerPrefs.GetInt("grownChildsCount");
		}
		for (int i = 0; i < grownCount; i++)
		{
			string value;
			if (MissionManager.Instance.missionMode)
			{
				value = PlayerPrefs.GetString("mission_grownChild_" + i);
			}
			else
			{
				value = PlayerPrefs.GetString("grownChild_" + i);
			}
			// Every restored grown child is placed at the same offset from the player: one unit up
			// and two to the right.
			Vector3 position = Player.Instance.transform.position + Vector3.up + Vector3.right * 2f;
			ChildAbility childAbility = this.MakeChild(null);
			childAbility.ForceStart();
			childAbility.animal.transform.position = position;
			GrownChild item = new GrownChild(childAbility, position);
			this.grownChilds.Add(item);
			childAbility.GrowUp();
		}
	}

	/// <summary>
	/// The saved count is read before the addition and written back plus one; the position loop
	/// runs over that earlier count. The child also leaves childsCount, which is decremented and
	/// saved.
	/// </summary>
	public void AddGrownChild(ChildAbility grownChild)
	{
		int grownCount;
		if (MissionManager.Instance.missionMode)
		{
			grownCount = PlayerPrefs.GetInt("mission_grownChildsCount");
		}
		else
		{
			grownCount = PlayerPrefs.GetInt("grownChildsCount");
		}
		GrownChild item = new GrownChild(grownChild, grownChild.animal.transform.position);
		this.grownChilds.Add(item);
		if (MissionManager.Instance.missionMode)
		{
			PlayerPrefs.SetInt("mission_grownChildsCount", grownCount + 1);
		}
		else
		{
			PlayerPrefs.SetInt("grownChildsCount", grownCount + 1);
		}
		for (int i = 0; i < grownCount; i++)
		{
			if (MissionManager.Instance.missionMode)
			{
				PlayerPrefs.SetString("mission_grownChild_" + i, this.grownChilds[i].position.ToString());
			}
			else
			{
				PlayerPrefs.SetString("grownChild_" + i, this.grownChilds[i].position.ToString());
			}
		}
		this.childsCount--;
		if (MissionManager.Instance.missionMode)
		{
			PlayerPrefs.SetInt("mission_childsCount", this.childsCount);
		}
		else
		{
			PlayerPrefs.SetInt("childsCount", this.childsCount);
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Removes only the first entry holding this child, by reference. The saved count and position
	/// strings are then rewritten from the in-memory list, so the saved count follows the list size
	/// even when nothing matched.
	/// </summary>
	public void RemoveGrownChild(ChildAbility grownChild)
	{
		int grownCount;
		if (MissionManager.Instance.missionMode)
		{
			grownCount = PlayerPrefs.GetInt("mission_grownChildsCount");
		}
		else
		{
			grownCount = PlayerPrefs.GetInt("grownChildsCount");
		}
		for (int i = 0; i < this.grownChilds.Count; i++)
		{
			if (this.grownChilds[i].child == grownChild)
			{
				this.grownChilds.RemoveAt(i);
				break;
			}
		}
		if (MissionManager.Instance.missionMode)
		{
			PlayerPrefs.SetInt("mission_grownChildsCount", this.grownChilds.Count);
		}
		else
		{
			PlayerPrefs.SetInt("grownChildsCount", this.grownChilds.Count);
		}
		for (int j = 0; j < this.grownChilds.Count; j++)
		{
			if (MissionManager.Instance.missionMode)
			{
				PlayerPrefs.SetString("mission_grownChild_" + j, this.grownChilds[j].position.ToString());
			}
			else
			{
				PlayerPrefs.SetString("grownChild_" + j, this.grownChilds[j].position.ToString());
			}
		}
		PlayerPrefs.Save();
	}

	public void MakeEggs()
	{
		// The egg object sits 0.25 units above home, so home must already be set.
		this.eggsObject = UnityEngine.Object.Instantiate<GameObject>(GamePrefabs.Instance.TarantulaEgg, this.home.transform.position + Vector3.up * 0.25f, Quaternion.identity);
		this.eggsBornTime = Time.time;
		if (this.eggsTimerBar)
		{
			this.eggsTimerBar.gameObject.SetActive(true);
		}
		this.eggsState = EggsState.Spawned;
		// The egg's ChildAbility is tracked in eggs, so feedings reset its birth time as well.
		ChildAbility egg = this.eggsObject.GetComponent<Animal>().GetAbility<ChildAbility>();
		if (egg)
		{
			this.eggs.Add(egg);
			egg.home = this.home;
			egg.parent = this;
		}
	}

	/// <summary>
	/// Children spawn beside the eggs while an egg object exists, otherwise 0.1 units above the
	/// parent. The female becomes each child's parentFemale. Only children carrying ChildAbility are
	/// tracked; the return may be null.
	/// </summary>
	private ChildAbility MakeChild(AllyAbility female)
	{
		GameObject childObject;
		if (this.eggsObject != null)
		{
			childObject = UnityEngine.Object.Instantiate<GameObject>(GamePrefabs.Instance.childBot, this.eggsObject.transform.position + Vector3.up + Vector3.right, Quaternion.identity);
		}
		else
		{
			childObject = UnityEngine.Object.Instantiate<GameObject>(GamePrefabs.Instance.childBot, base.animal.transform.position + 0.1f * Vector3.up, Quaternion.identity);
		}
		ChildAbility child = childObject.GetComponent<Animal>().GetAbility<ChildAbility>();
		if (child != null)
		{
			this.childs.Add(child);
			child.home = this.home;
			child.parent = this;
			child.parentFemale = female;
		}
		return child;
	}

	/// <summary>
	/// Each feeding resets every child's and egg's birth time, which restarts their starvation
	/// timer. The default thresholds are 3 feedings for eggs and 5 for growth, so eggs hatch on the
	/// third feeding and one child grows on the fifth after hatching.
	/// </summary>
	public void Fed()
	{
		this.feedTimes++;
		foreach (ChildAbility childAbility in this.childs)
		{
			childAbility.childsBirthTime = Time.time;
		}
		foreach (ChildAbility egg in this.eggs)
		{
			egg.childsBirthTime = Time.time;
		}
		if (this.feedTimes >= this.TimesFeedNeedForEggsGrow && !this.eggsSpawned && this.eggsState == EggsState.Spawned)
		{
			this.eggsSpawned = true;
			base.StartCoroutine(this.EggsFinalState());
		}
		if (this.feedTimes >= this.TimesFeedNeedForGrow)
		{
			this.feedTimes = 0;
			this.AllGrowUp();
		}
	}

	public void AllGrowUp()
	{
		// Only the first child in the list grows up and is saved; every other child is killed,
		// destroyed and taken off the saved child count.
		bool grownOne = false;
		foreach (ChildAbility childAbility in this.childs)
		{
			if (!grownOne)
			{
				childAbility.GrowUp();
				this.AddGrownChild(childAbility);
				grownOne = true;
			}
			else
			{
				childAbility.animal.GetAbility<Health>().ApplyDamage(100000f, true, true);
				UnityEngine.Object.Destroy(childAbility.animal.mapMark);
				UnityEngine.Object.Destroy(childAbility.gameObject);
				this.childsCount--;
				// The key is picked inline by mode, matching the branches used elsewhere.
				PlayerPrefs.SetInt(MissionManager.Instance.missionMode ? "mission_childsCount" : "childsCount", this.childsCount);
				PlayerPrefs.Save();
			}
		}
		this.childs.Clear();
		Mission.Progress(TaskType.GrowAChild, 1);
		this.childsTimerBar.gameObject.SetActive(false);
	}

	/// <summary>
	/// At load LoadGrownsChilds has already added grown children to childs through MakeChild. The
	/// Exists check keeps them out of the allies list: with 1 saved child and 2 grown ones, childs
	/// holds 3 and only 1 becomes an ally.
	/// </summary>
	public void StartGrowUp()
	{
		foreach (ChildAbility childAbility in this.childs)
		{
			childAbility.GrowUp();
			AllyAbility ally = childAbility.GetAbility<AllyAbility>();
			if (ally != null)
			{
				ally.ForceStart();
				if (!this.grownChilds.Exists((GrownChild o) => o.child == childAbility))
				{
					ally.SetAlly(base.animal);
					this.getAllysAbility.allies.Add(ally);
				}
			}
		}
		this.childs.Clear();
		this.childsTimerBar.gameObject.SetActive(false);
	}

	public void AllDie()
	{
		// The female recorded on the first child is taken out of allies and destroyed with the
		// children.
		if (this.childs.Count > 0 && this.childs[0] != null && this.childs[0].parentFemale != null)
		{
			this.getAllysAbility.allies.Remove(this.childs[0].parentFemale.GetAbility<AllyAbility>());
			UnityEngine.Object.Destroy(this.childs[0].parentFemale.gameObject);
		}
		foreach (ChildAbility childAbility in this.childs)
		{
			if (childAbility != null)
			{
				// Damage of 100000 kills the child through Health before its map mark and object
				// are destroyed.
				childAbility.animal.GetAbility<Health>().ApplyDamage(100000f, true, true);
				UnityEngine.Object.Destroy(childAbility.animal.mapMark);
				UnityEngine.Object.Destroy(childAbility.gameObject);
			}
		}
		foreach (ChildAbility egg in this.eggs)
		{
			if (egg != null)
			{
				UnityEngine.Object.Destroy(egg.gameObject);
			}
		}
		// Only the child count is zeroed; saved grown children are left untouched.
		if (MissionManager.Instance.missionMode)
		{
			PlayerPrefs.SetInt("mission_childsCount", 0);
		}
		else
		{
			PlayerPrefs.SetInt("childsCount", 0);
		}
		this.childs.Clear();
		foreach (ChildAbility egg in this.eggs)
		{
			if (egg.gameObject != null)
			{
				UnityEngine.Object.Destroy(egg.gameObject, 5f);
			}
		}
		this.eggs.Clear();
		if (this.eggsObject)
		{
			UnityEngine.Object.Destroy(this.eggsObject);
		}
		this.eggsState = EggsState.NotSpawned;
		GameManager.Instance.ShowInfo("All your childs starved to death.", 3f);
		MissionManager.Instance.Reset();
		this.childsTimerBar.gameObject.SetActive(false);
		base.ClearActivators();
		PlayerPrefs.Save();
	}

	protected override void Update()
	{
		base.Update();
		if (this.eggsState == EggsState.Spawned)
		{
			if (this.eggsTimerBar)
			{
				// The bar drains from full to empty over timeForEggsBirth: with 60 seconds and 15
				// elapsed, fill is 1 - 15/60 = 0.75.
				this.eggsTimerBar.fillAmount = 1f - (Time.time - this.eggsBornTime) / this.timeForEggsBirth;
			}
			if (this.eggsSpawned && this.eggsBornTime + this.timeForEggsBirth < Time.time)
			{
				base.StartCoroutine(this.EggsFinalState());
				this.childsTimerBar.enabled = true;
			}
		}
	}

	/// <summary>
	/// Number of children each hatching produces and the value childsCount is set to.
	/// </summary>
	public int childsPerBirth = 1;

	[SerializeField]
	private int TimesFeedNeedForGrow = 5;

	private EggsState eggsState;

	public PlayerTriggerCollider triggerCollider;

	public GameObject effectCamera;

	public StatBar childsTimerBar;

	public StatBar eggsTimerBar;

	public bool eggsSpawned;

	public GameObject eggsObject;

	public float eggsBornTime;

	/// <summary>
	/// Must be above zero, since Update divides by it.
	/// </summary>
	public float timeForEggsBirth;

	private GetAllysAbility getAllysAbility;

	private MoveAbility moveAbility;

	private Transform home;

	private AgeAbility ageAbility;

	/// <summary>
	/// Feedings needed after laying before the eggs hatch.
	/// </summary>
	private int TimesFeedNeedForEggsGrow = 3;

	private List<ChildAbility> childs;

	private List<ChildAbility> eggs;

	private List<GrownChild> grownChilds;

	private int feedTimes;

	/// <summary>
	/// Mirrors the saved child count for the current mode and is written back whenever it changes.
	/// </summary>
	public int childsCount;

	private AllyAbility rememberedFemale;

	public ParticleSystem particle;

	public class GrownChild
	{
		public GrownChild(ChildAbility _child, Vector3 _position)
		{
			this.child = _child;
			this.position = _position;
		}

		public ChildAbility child;

		/// <summary>
		/// Position taken when the entry is created; it is what gets written to PlayerPrefs.
		/// </summary>
		public Vector3 position;
	}
}
