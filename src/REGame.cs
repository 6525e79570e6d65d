using System.Collections.Generic;

/// <summary>
/// Registry of the live RE objects. Every REObject adds itself in Awake and leaves in OnDestroy;
/// destroyed entries (equal to null) are also dropped on each query, so an object whose own
/// OnDestroy hides the base one never lingers.
/// </summary>
public class REGame
{
	public static int CollisionLayer = 8;
	public static int StaticObjectsLayer = 9;

	static REGame instance;
	List<REObject> Objects = new List<REObject>();

	public static REGame GetGameInstanceObject()
	{
		if (instance == null) instance = new REGame();
		return instance;
	}

	public void AddObject(REObject obj)
	{
		if (!Objects.Contains(obj)) Objects.Add(obj);
	}

	public void RemoveObject(REObject obj)
	{
		Objects.Remove(obj);
	}

	public List<REObject> GetAllObjects()
	{
		Objects.RemoveAll(o => o == null);
		return new List<REObject>(Objects);
	}

	public List<REUnit> GetAllUnits()
	{
		List<REUnit> units = new List<REUnit>();
		foreach (REObject o in GetAllObjects())
		{
			REUnit u = o as REUnit;
			if (u != null) units.Add(u);
		}
		return units;
	}

	public List<REUnit> GetAllUnits(string ofFaction)
	{
		return RETargetingUtility.UnitsOfFaction(GetAllUnits(), ofFaction);
	}
}
