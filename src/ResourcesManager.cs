/*
 * Serves sprites from Resources. Enemy faces are loaded once into a name-keyed cache by Init,
 * while city and enemy sprites are loaded on each request.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResourcesManager : MonoBehaviour 
{
    private const string PATH_TO_ENEMY_FACES = "Enemies/Faces";
    private const string PATH_TO_ENEMIES = "Enemies/";
    private const string PATH_TO_CITIES = "Cities/";

    private Dictionary<string, Sprite> m_facePack;

    private static ResourcesManager m_instance;

    private int m_currentPackIndex;

    public static ResourcesManager Instance
    {
        get { return m_instance; }
    }

    void Awake()
    {
        if (m_instance != null)
        {
            Debug.LogError("Dublication of Singleton");
            Destroy(gameObject);
        }
        else
        {
            m_instance = this;
        }
    }

    public void Init()
    {
        // Must run before GetFaceSpriteByName, which reads the cache this creates.
        LoadFacePack();
    }

    private void LoadFacePack()
    {
        Resources.UnloadUnusedAssets();
        Sprite[] faceSprites = Resources.LoadAll<Sprite>(PATH_TO_ENEMY_FACES);

        m_facePack = new Dictionary<string, Sprite>();

        for(int i = 0; i < faceSprites.Length; i++)
        {
            // Sprite names are keys, so two faces with one name make Add throw.
            m_facePack.Add(faceSprites[i].name, faceSprites[i]);
        }
    }

    public Sprite GetFaceSpriteByName(string spriteName)
    {
        if (m_facePack.ContainsKey(spriteName))
            return m_facePack[spriteName];

        // Unknown names give null rather than an exception.
        return null;
    }

    public Sprite GetCitySpriteByName(string spriteName)
    {
        // Asks Unity to release assets that nothing references before each on-demand load.
        Resources.UnloadUnusedAssets();
        return Resources.Load<Sprite>(PATH_TO_CITIES + spriteName);
    }

    public Sprite GetEnemySpriteByName(string spriteName)
    {
        Resources.UnloadUnusedAssets();
        // Returns null when no sprite exists at that path, as Resources.Load does.
        return Resources.Load<Sprite>(PATH_TO_ENEMIES + spriteName);
    }
}
