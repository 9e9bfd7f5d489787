/*
 * A ScriptableObject asset holds a list of yacht records; each record is a plain serializable
 * class whose copy constructor builds a new object with its own specification array, so changing
 * the copy's array leaves the source untouched.
 */
using System.Collections.Generic;
using UnityEngine;

public class ListOfYachts : ScriptableObject
{
    public List<AltaRix.Yacht> itemList;
}
namespace AltaRix
{
	[System.Serializable]
	public class Yacht
	{
		public int yachtID;
		public string name = "New Yacht";
		public int priceSoft;
		public int priceHard;
		public YachtClass yachtClass;
		public float[] startValuesOfSpecifications;
		public int styleIndex;
		public int startStylePoints;
		public int startPriceOfStyle;

		public Yacht(Yacht y)
		{
			yachtID = y.yachtID;
			name = y.name;
			priceSoft = y.priceSoft;
			priceHard = y.priceHard;
			yachtClass = y.yachtClass;
			// A fresh array is allocated before CopyTo so the two yachts share no array; a null
			// source array throws here.
			startValuesOfSpecifications = new float[y.startValuesOfSpecifications.Length];
			y.startValuesOfSpecifications.CopyTo(startValuesOfSpecifications, 0);
			styleIndex = y.styleIndex;
			startStylePoints = y.startStylePoints;
			startPriceOfStyle = y.startPriceOfStyle;
		}

		public Yacht()
		{
			yachtID = 0;
			name = "New Yacht Name";
			priceSoft = 0;
			priceHard = 0;
			yachtClass = YachtClass.E;
			startValuesOfSpecifications = new float[0];
			styleIndex = 0;
			startStylePoints = 0;
			startPriceOfStyle = 0;
		}
	}
}
