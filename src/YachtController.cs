/*
 * Wraps a YachtModel and passes yacht and stage lookups on to it. LoadYachts creates that model
 * and must run before any other method, since each one reads it. IsThereAnyYachtByStage also
 * brings in the profile by passing the model the ids of the yachts the profile holds.
 */
using Syverix;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class YachtController : MonoBehaviour
{
    private static YachtController m_instance;
    private YachtModel m_yachtModel;

    public static YachtController Instance
    {
        get
        {
            return m_instance;
        }
    }

    public void Awake()
    {
        if (m_instance != null)
        {
            Debug.LogError("Dublication of Singleton");
            Destroy(this.gameObject);
        }
        else
        {
            m_instance = this;
        }
    }

    //Создание модели для дальнейшей работы с яхтами
    public void LoadYachts()
    {
        // Each call replaces the model with a new one, so earlier lookups are not kept.
        m_yachtModel = new YachtModel();
    }

    public Dictionary<int, Yacht> GetListOfYachts()
    {
        return m_yachtModel.GetListOfYachts();
    }

    public ListOfStages GetListOfStage()
    {
        return m_yachtModel.GetListOfStage();
    }

    public Yacht GetYachtById(int yachtId)
    {
        return m_yachtModel.GetYachtById(yachtId);
    }

    public Yacht GetRandomYachtByClass(YachtClass yachtClass)
    {
        return m_yachtModel.GetRandomYachtByClass(yachtClass);
    }

    public bool IsThereAnyYachtByStage(int stageNumber)
    {
        // The keys of the profile's yacht dictionary are copied to an array; the model decides
        // whether any of those ids belongs to the stage.
        int[] idList = ProfileController.Instance.YachtsList.Keys.ToArray();
        return m_yachtModel.IsThereAnyYachtByStage(idList, stageNumber);
    }

    public int GetEnemyCountByStageNumber(int stageNumber)
    {
        return m_yachtModel.GetEnemyCount(stageNumber);
    }
}
