using UnityEngine;

/// <summary>
/// A random order of 0..n-1: this[p] is the rank of position p, and Invert(r) the position of rank r.
/// </summary>
public class RandomOrder {
	private int[] itsRank;
	private int[] itsPosition;
	
	public RandomOrder(int theSize) {
		itsRank = new int[theSize];
		itsPosition = new int[theSize];
		for (int i = 0; i < theSize; i ++) {
			itsRank[i] = i;
			itsPosition[i] = i;
		}
	}
	
	public void ShuffleOrder() {
		// Fisher–Yates over the positions, then the ranks are read back from them.
		for (int i = itsPosition.Length - 1; 0 < i; i --) {
			int j = Random.Range(0, i + 1);
			int theTemp = itsPosition[i];
			itsPosition[i] = itsPosition[j];
			itsPosition[j] = theTemp;
		}
		for (int i = 0; i < itsPosition.Length; i ++) {
			itsRank[itsPosition[i]] = i;
		}
	}
	
	public int Invert(int theRank) {
		return itsPosition[theRank];
	}
	
	public int this[int thePosition] {
		get { return itsRank[thePosition]; }
	}
}
