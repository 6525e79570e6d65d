/*
 * Static queries over the objects and units returned by REGame's game instance. Name and type
 * lookups return the first match in list order or null, and list variants collect every match. The
 * nearest and random pickers return null on an empty list. Filter and sort helpers take a
 * caller-supplied list, skip null entries and return a new list, so their results can be chained.
 * Distances are compared squared, which keeps their order without a square root.
 */
using System.Collections.Generic;

public class RETargetingUtility
{
	/// <summary>
	/// Linear scan with ordinal string equality that returns the first object in GetAllObjects
	/// order whose InternalName matches, or null.
	/// </summary>
	public static REObject FindObjectWithName(string internalName) {
		List<REObject> list = REGame.GetGameInstanceObject().GetAllObjects();

		foreach (REObject testObject in list) {
			if (testObject.InternalName == internalName) {
				return testObject;
			}
		}
		return null;
	}

	/// <summary>
	/// Collects every match in list order and returns an empty list, not null, when nothing
	/// matches.
	/// </summary>
	public static List<REObject> FindAllObjectsWithName(string internalName) {
		List<REObject> foundList = new List<REObject>();

		List<REObject> list = REGame.GetGameInstanceObject().GetAllObjects();

		foreach (REObject testObject in list) {
			if (testObject.InternalName == internalName) {
				foundList.Add(testObject);
			}
		}
		return foundList;
	}

	/// <summary>
	/// Random.Range with int arguments excludes the upper bound, so the index runs from 0 to
	/// Count-1. An empty list yields null rather than an out-of-range index.
	/// </summary>
	public static REObject GetRandomObject() {
		List<REObject> list = REGame.GetGameInstanceObject().GetAllObjects();

		if (list.Count > 0) {
			return list[UnityEngine.Random.Range(0, list.Count)];
		}
		return null;
	}

	/// <summary>
	/// Seeds the best distance with the first object, which the loop then compares again. Because
	/// the test is &lt;=, ties go to the later object: two objects both 3 units away return the
	/// second.
	/// </summary>
	public static REObject GetNearestObject( UnityEngine.Vector3 source ) {
		REObject foundObject = null;
		List<REObject> list = REGame.GetGameInstanceObject().GetAllObjects();

		if (list.Count > 0) {
			foundObject = list[ 0 ];
			UnityEngine.Vector3 theVector = source - foundObject.CachedTransform.position;
			float distSqr = theVector.sqrMagnitude;
			float shortestDistSqr = distSqr;
			foreach (REObject testObj in list) {
				theVector = source - testObj.CachedTransform.position;
				distSqr = theVector.sqrMagnitude;
				if (distSqr <= shortestDistSqr) {
					shortestDistSqr = distSqr;
					foundObject = testObj;
				}
			}
		}

		return foundObject;
	}

	/// <summary>
	/// The threshold starts at WithinRange squared, so only objects at or inside that range can
	/// win, and it then shrinks to each closer hit. For example, range 5 gives 25, an object at
	/// distance 4 lowers it to 16, and null comes back if none qualify.
	/// </summary>
	public static REObject GetNearestObject(UnityEngine.Vector3 source, float WithinRange) {
		REObject foundObject = null;
		List<REObject> list = REGame.GetGameInstanceObject().GetAllObjects();

		if (list.Count > 0) {
		UnityEngine.Vector3 theVector =  new UnityEngine.Vector3();
		float distSqr = 0f;
			float shortestDistSqr = WithinRange * WithinRange;
			foreach (REObject testObj in list) {
				theVector = source - testObj.CachedTransform.position;
				distSqr = theVector.sqrMagnitude;
				if (distSqr <= shortestDistSqr) {
					shortestDistSqr = distSqr;
					foundObject = testObj;
				}
			}
		}

		return foundObject;
	}

	/// <summary>
	/// Returns the first unit from GetAllUnits whose InternalName matches, or null.
	/// </summary>
	public static REUnit FindUnitWithName(string internalName) {
		List<REUnit> list = REGame.GetGameInstanceObject().GetAllUnits();

		foreach (REUnit testUnit in list) {
			if (testUnit.InternalName == internalName) {
				return testUnit;
			}
		}
		return null;
	}

	/// <summary>
	/// Same first-match scan, but over the list GetAllUnits returns for ofFaction.
	/// </summary>
	public static REUnit FindUnitWithName(string internalName, string ofFaction) {
		List<REUnit> list = REGame.GetGameInstanceObject().GetAllUnits(ofFaction);

		foreach (REUnit testUnit in list) {
			if (testUnit.InternalName == internalName) {
				return testUnit;
			}
		}
		return null;
	}

	/// <summary>
	/// Every unit with the given InternalName, in list order; empty when none match.
	/// </summary>
	public static List<REUnit> FindAllUnitsWithName(string internalName) {
		List<REUnit> foundList = new List<REUnit>();
		List<REUnit> list = REGame.GetGameInstanceObject().GetAllUnits();

		foreach (REUnit testUnit in list) {
			if (testUnit.InternalName == internalName) {
				foundList.Add(testUnit);
			}
		}
		return foundList;
	}

	/// <summary>
	/// Faction-limited form of the collecting name search.
	/// </summary>
	public static List<REUnit> FindAllUnitsWithName(string internalName, string ofFaction) {
		List<REUnit> foundList = new List<REUnit>();
		List<REUnit> list = REGame.GetGameInstanceObject().GetAllUnits(ofFaction);

		foreach (REUnit testUnit in list) {
			if (testUnit.InternalName == internalName) {
				foundList.Add(testUnit);
			}
		}
		return foundList;
	}

	/// <summary>
	/// Matches on UnitType with ordinal string equality and stops at the first hit; null if there
	/// is none.
	/// </summary>
	public static REUnit FindUnitOfType(string theType) {
		List<REUnit> list = REGame.GetGameInstanceObject().GetAllUnits();

		foreach (REUnit testUnit in list) {
			if (testUnit.UnitType == theType) {
				return testUnit;
			}
		}
		return null;
	}

	/// <summary>
	/// Type lookup restricted to the units GetAllUnits returns for ofFaction.
	/// </summary>
	public static REUnit FindUnitOfType(string theType, string ofFaction) {
		List<REUnit> list = REGame.GetGameInstanceObject().GetAllUnits(ofFaction);

		foreach (REUnit testUnit in list) {
			if (testUnit.UnitType == theType) {
				return testUnit;
			}
		}
		return null;
	}

	/// <summary>
	/// Collects all units whose UnitType equals theType, keeping list order.
	/// </summary>
	public static List<REUnit> FindAllUnitsOfType(string theType) {
		List<REUnit> foundList = new List<REUnit>();
		List<REUnit> list = REGame.GetGameInstanceObject().GetAllUnits();

		foreach (REUnit testUnit in list) {
			if (testUnit.UnitType == theType) {
				foundList.Add(testUnit);
			}
		}
		return foundList;
	}

	/// <summary>
	/// Faction-limited collection by type; an empty faction list gives an empty result.
	/// </summary>
	public static List<REUnit> FindAllUnitsOfType(string theType, string ofFaction) {
		List<REUnit> foundList = new List<REUnit>();
		List<REUnit> list = REGame.GetGameInstanceObject().GetAllUnits(ofFaction);

		foreach (REUnit testUnit in list) {
			if (testUnit.UnitType == theType) {
				foundList.Add(testUnit);
			}
		}
		return foundList;
	}

	/// <summary>
	/// Uniform pick over all units; null when there are none.
	/// </summary>
	public static REUnit GetRandomUnit() {
		List<REUnit> list = REGame.GetGameInstanceObject().GetAllUnits();

		if (list.Count > 0) {
			return list[UnityEngine.Random.Range(0, list.Count)];
		}
		return null;
	}

	/// <summary>
	/// Uniform pick within one faction's units; null for an empty faction list.
	/// </summary>
	public static REUnit GetRandomUnit(string ofFaction) {
		List<REUnit> list = REGame.GetGameInstanceObject().GetAllUnits(ofFaction);

		if (list.Count > 0) {
			return list[UnityEngine.Random.Range(0, list.Count)];
		}
		return null;
	}

	/// <summary>
	/// Same search as the rangeless GetNearestObject: seeded with the first unit, with ties
	/// resolved to the later unit.
	/// </summary>
	public static REUnit GetNearestUnit( UnityEngine.Vector3 source ) {
		REUnit foundObject = null;
		List<REUnit> list = REGame.GetGameInstanceObject().GetAllUnits();

		if (list.Count > 0) {
			foundObject = list[ 0 ];
			UnityEngine.Vector3 theVector = source - foundObject.CachedTransform.position;
			float distSqr = theVector.sqrMagnitude;
			float shortestDistSqr = distSqr;
			foreach (REUnit testObj in list) {
				theVector = source - testObj.CachedTransform.position;
				distSqr = theVector.sqrMagnitude;
				if (distSqr <= shortestDistSqr) {
					shortestDistSqr = distSqr;
					foundObject = testObj;
				}
			}
		}

		return foundObject;
	}

	/// <summary>
	/// Nearest unit of one faction; returns null only when that faction's list is empty.
	/// </summary>
	public static REUnit GetNearestUnit(UnityEngine.Vector3 source, string ofFaction) {
		REUnit foundObject = null;
		List<REUnit> list = REGame.GetGameInstanceObject().GetAllUnits(ofFaction);

		if (list.Count > 0) {
			foundObject = list[ 0 ];
			UnityEngine.Vector3 theVector = source - foundObject.CachedTransform.position;
			float distSqr = theVector.sqrMagnitude;
			float shortestDistSqr = distSqr;
			foreach (REUnit testObj in list) {
				theVector = source - testObj.CachedTransform.position;
				distSqr = theVector.sqrMagnitude;
				if (distSqr <= shortestDistSqr) {
					shortestDistSqr = distSqr;
					foundObject = testObj;
				}
			}
		}

		return foundObject;
	}

	/// <summary>
	/// A unit exactly WithinRange away still qualifies, because the comparison is &lt;=.
	/// </summary>
	public static REUnit GetNearestUnit(UnityEngine.Vector3 source, float WithinRange) {
		REUnit foundObject = null;
		List<REUnit> list = REGame.GetGameInstanceObject().GetAllUnits();

		if (list.Count > 0) {
		UnityEngine.Vector3 theVector =  new UnityEngine.Vector3();
		float distSqr = 0f;
			float shortestDistSqr = WithinRange * WithinRange;
			foreach (REUnit testObj in list) {
				theVector = source - testObj.CachedTransform.position;
				distSqr = theVector.sqrMagnitude;
				if (distSqr <= shortestDistSqr) {
					shortestDistSqr = distSqr;
					foundObject = testObj;
				}
			}
		}

		return foundObject;
	}

	/// <summary>
	/// Combines the faction list with the squared-range threshold; null when no unit of that
	/// faction lies within range.
	/// </summary>
	public static REUnit GetNearestUnit(UnityEngine.Vector3 source, string ofFaction, float WithinRange) {
		REUnit foundObject = null;
		List<REUnit> list = REGame.GetGameInstanceObject().GetAllUnits(ofFaction);

		if (list.Count > 0) {
		UnityEngine.Vector3 theVector =  new UnityEngine.Vector3();
		float distSqr = 0f;
			float shortestDistSqr = WithinRange * WithinRange;
			foreach (REUnit testObj in list) {
				theVector = source - testObj.CachedTransform.position;
				distSqr = theVector.sqrMagnitude;
				if (distSqr <= shortestDistSqr) {
					shortestDistSqr = distSqr;
					foundObject = testObj;
				}
			}
		}

		return foundObject;
	}

	/// <summary>
	/// Keeps non-null units whose Faction equals theFaction, in input order, and only reads
	/// theList.
	/// </summary>
	public static List<REUnit> UnitsOfFaction(List<REUnit> theList, string theFaction) {
		List<REUnit> returnList = new List<REUnit>();
		foreach (REUnit testUnit in theList) {
			if (testUnit != null && testUnit.Faction == theFaction) {
				returnList.Add(testUnit);
			}
		}
		return returnList;
	}

	/// <summary>
	/// Complement of UnitsOfFaction, except that null entries are dropped from both results.
	/// </summary>
	public static List<REUnit> UnitsNotOfFaction(List<REUnit> theList, string theFaction) {
		List<REUnit> returnList = new List<REUnit>();
		foreach (REUnit testUnit in theList) {
			if (testUnit != null && testUnit.Faction != theFaction) {
				returnList.Add(testUnit);
			}
		}
		return returnList;
	}

	/// <summary>
	/// Uses strict &lt; on squared distance, so a unit exactly theRange away is left out; range 3
	/// compares against 9.
	/// </summary>
	public static List<REUnit> UnitsWithinRange(List<REUnit> theList, UnityEngine.Vector3 source, float theRange) {
		List<REUnit> returnList = new List<REUnit>();
		foreach (REUnit testUnit in theList) {
			if (testUnit != null) {
				if((source - testUnit.CachedTransform.position).sqrMagnitude < theRange*theRange ) {
					returnList.Add(testUnit);
				}
			}
		}
		return returnList;
	}

	/// <summary>
	/// Also strict, so a unit at exactly theRange lands in neither this list nor UnitsWithinRange.
	/// </summary>
	public static List<REUnit> UnitsBeyondRange(List<REUnit> theList, UnityEngine.Vector3 source, float theRange) {
		List<REUnit> returnList = new List<REUnit>();
		foreach (REUnit testUnit in theList) {
			if (testUnit != null) {
				if((source - testUnit.CachedTransform.position).sqrMagnitude > theRange*theRange ) {
					returnList.Add(testUnit);
				}
			}
		}
		return returnList;
	}

	/// <summary>
	/// Keeps units whose GetStat(theStat, "Current") value is below theAmount, compared exactly as
	/// returned.
	/// </summary>
	public static List<REUnit> UnitsWithStatLessThanPercent(List<REUnit> theList, string theStat, float theAmount) {
		List<REUnit> returnList = new List<REUnit>();
		foreach (REUnit testUnit in theList) {
			if (testUnit != null) {
				if(testUnit.GetStat(theStat, "Current") < theAmount ){
					returnList.Add(testUnit);
				}
			}
		}
		return returnList;
	}

	/// <summary>
	/// Strictly greater, so units equal to theAmount fall into neither this filter nor the
	/// less-than filter.
	/// </summary>
	public static List<REUnit> UnitsWithStatGreaterThanPercent(List<REUnit> theList, string theStat, float theAmount) {
		List<REUnit> returnList = new List<REUnit>();
		foreach (REUnit testUnit in theList) {
			if (testUnit != null) {
				if(testUnit.GetStat(theStat, "Current") > theAmount ){
					returnList.Add(testUnit);
				}
			}
		}
		return returnList;
	}

	/// <summary>
	/// Uses exact float ==, so a value off by any rounding error is not kept.
	/// </summary>
	public static List<REUnit> UnitsWithStatEqualToPercent(List<REUnit> theList, string theStat, float theAmount) {
		List<REUnit> returnList = new List<REUnit>();
		foreach (REUnit testUnit in theList) {
			if (testUnit != null) {
				if(testUnit.GetStat(theStat, "Current") == theAmount ){
					returnList.Add(testUnit);
				}
			}
		}
		return returnList;
	}

	/// <summary>
	/// Insertion sort into a new list, nearest first. Each unit goes before the first entry that is
	/// strictly farther away, so equal distances keep input order: distances 5, 2, 5, 1 give 1, 2,
	/// 5, 5 with the first 5 ahead.
	/// </summary>
	public static List<REUnit> SortByDistance(List<REUnit> theList, UnityEngine.Vector3 source) {
		List<REUnit> returnList = new List<REUnit>();
		foreach (REUnit sortingUnit in theList) {
			if (sortingUnit != null) {
				if (returnList.Count == 0) {
					returnList.Add(sortingUnit);
				}
				else {
					int i=0;
					for (i=0; i<returnList.Count; ++i) {
						if ((source - sortingUnit.CachedTransform.position).sqrMagnitude < (source - returnList[i].CachedTransform.position).sqrMagnitude) {
							returnList.Insert(i, sortingUnit);
							break;
						}
					}
					// i equals Count only when no break happened, meaning the unit is the farthest
					// so far. After an Insert the count has grown, so the unit is not appended
					// twice.
					if (i == returnList.Count) {
						returnList.Add(sortingUnit);
					}
				}

			}
		}
		return returnList;
	}

	/// <summary>
	/// Same stable insertion sort, ordered ascending by each unit's GetStat(theStat, "Current"),
	/// lowest first.
	/// </summary>
	public static List<REUnit> SortByStatValue(List<REUnit> theList, string theStat) {
		List<REUnit> returnList = new List<REUnit>();
		foreach (REUnit sortingUnit in theList) {
			if (sortingUnit != null) {
				if (returnList.Count == 0) {
					returnList.Add(sortingUnit);
				}
				else {
					int i=0;
					for (i=0; i<returnList.Count; ++i) {
						if (sortingUnit.GetStat(theStat, "Current") < returnList[i].GetStat(theStat, "Current")) {
							returnList.Insert(i, sortingUnit);
							break;
						}
					}
					// Appends units whose value is not lower than any entry already placed.
					if (i == returnList.Count) {
						returnList.Add(sortingUnit);
					}
				}
			}
		}
		return returnList;
	}
}
