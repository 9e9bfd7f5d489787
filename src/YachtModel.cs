/*
 * Builds the game's yacht catalogue from the ListOfYachts resource and keeps the ListOfStages
 * resource alongside it. Each entry becomes a Yacht with one specification per SpecType value at
 * upgrade 0, a purchase price in both currencies, the upgrade prices for its class and a starting
 * style. The number of yachts in each class is counted so that random picks can size their arrays.
 * Stage numbers are matched against a yacht class's integer value.
 */
using UnityEngine;

using System.Collections.Generic;

public class YachtModel
{
    private Dictionary<int, Yacht> m_listOfYachts = new Dictionary<int, Yacht>();

    private ListOfStages m_listOfStages;
    private int[] m_countOfYachtsInClasses;

    public YachtModel()
    {
        LoadListOfYachts();
        m_listOfStages = Resources.Load("Data/ListOfStages") as ListOfStages;
    }

    private void LoadListOfYachts()
    {
        var yachts = Resources.Load("Data/ListOfYachts") as ListOfYachts;
        var countOfYachts = yachts.itemList.Count;
        // There are five slots, so yacht class values must lie between 0 and 4.
        m_countOfYachtsInClasses = new int[5];

        for (int i = 0; i < countOfYachts; i++)
        {
            var listOfSpecs = new Dictionary<int, Specification>();
            var yacht = yachts.itemList[i];
            var yachtId = yacht.yachtID;

            foreach (SpecType it in System.Enum.GetValues(typeof(SpecType)))
            {
                var upgradeNumber = 0;
                // The start value is read at the enum's integer value, so
                // startValuesOfSpecifications must cover every SpecType.
                listOfSpecs.Add((int)it, new Specification(it, yacht.startValuesOfSpecifications[(int)it], (int)yacht.yachtClass, upgradeNumber));
            }

            var style = new Style(yacht.startStylePoints, 0);
            var yachtClass = yacht.yachtClass;
            m_countOfYachtsInClasses[(int)yachtClass]++;

            var price = new Price(yacht.yachtClass, PriceType.Purchase,yacht.priceSoft,yacht.priceHard);


            // The key is the entry's position in the list, while yachtID is stored on the Yacht
            // itself.
            m_listOfYachts.Add(i, new Yacht(yachtId, yacht.name, listOfSpecs, price, yachtClass, StaticManager.pricesOfUpgrade[yachtClass], style));
        }
    }

    public Dictionary<int, Yacht> GetListOfYachts()
    {
        return m_listOfYachts;
    }

    public Yacht GetYachtById(int yachtId)
    {
        return m_listOfYachts[yachtId];
    }

    public Yacht GetRandomYachtByClass(YachtClass yachtClass)
    {
        var listOfYachtsByRandomClass = new Yacht[m_countOfYachtsInClasses[(int)yachtClass]];
        var count = 0;
        foreach (var yacht in m_listOfYachts.Values)
        {
            if (yacht.YachtClass == yachtClass)
            {
                listOfYachtsByRandomClass[count++] = yacht;
            }
        }
        // Random.Range with int arguments excludes the upper bound, so each yacht of the class is
        // equally likely to be picked.
        return listOfYachtsByRandomClass[Random.Range(0, listOfYachtsByRandomClass.Length)];
    }

    public bool IsThereAnyYachtByStage(int[] listOfYachtsId, int stageNumber)
    {
        foreach (var yachtId in listOfYachtsId)
        {
            // A yacht counts for a stage when its class value equals the stage number; for
            // example, class value 2 matches stage 2.
            if((int)m_listOfYachts[yachtId].YachtClass == stageNumber)
            {
                return true;
            }
        }
        return false;
    }

    public ListOfStages GetListOfStage()
    {
        return m_listOfStages;
    }

    public int GetEnemyCount(int stageNumber)
    {
        return m_listOfStages.itemList[stageNumber].opponentsYachtsID.Count;
    }


}
